using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.View;
using System;

/// <summary>
/// 存档槽的cell.
/// </summary>
public class McLoadSlotCell : RyCell
{
    #region 字段
    /// <summary>
    /// 购买槽子按钮
    /// </summary>
    UISprite sprite_buy_slot;

    /// <summary>
    /// 显示是创建时间的文本
    /// </summary>
    UILabel label_creat_time;

    /// <summary>
    /// 显示是第几个槽子档案的文本
    /// </summary>
    UILabel label_slot_index;

    /// <summary>
    /// 这个槽子花费的步数
    /// </summary>
    UILabel label_steps;

    /// <summary>
    /// 这个槽子花费的时间
    /// </summary>
    UILabel label_times;

    /// <summary>
    /// 这个槽子为空时的文本
    /// </summary>
    UILabel label_empty_slot;

    private bool IsInit;

    #endregion

    #region 部分方法的实现
    /// <summary>
    ///  获取组件
    /// </summary>
    protected override void GetElement()
    {
        if (!IsInit)
        {
            //sprite:
            sprite_buy_slot = transform.FindChild("sprite_buy_slot").GetComponent<UISprite>();

            //label:
            label_creat_time = transform.FindChild("widget_slot/label_creat_time").GetComponent<UILabel>();
            label_slot_index = transform.FindChild("widget_slot/label_slot_index").GetComponent<UILabel>();
            label_steps = transform.FindChild("widget_slot/label_steps").GetComponent<UILabel>();
            label_times = transform.FindChild("widget_slot/label_times").GetComponent<UILabel>();
            label_empty_slot = transform.FindChild("widget_slot/label_empty_slot").GetComponent<UILabel>();

            IsInit = true;
        }
    }
    LoadSlotCellData _cellData;

    /// <summary>
    /// 初始化数据
    /// </summary>
    protected override void InitData()
    {
        _cellData = ItemBase.data as LoadSlotCellData;
    }

    /// <summary>
    /// 画图
    /// </summary>
    protected override void Draw()
    {
        label_slot_index.text = (ItemBase.DataIndex + 1).ToString();
        if (_cellData.IsUnlock)
        {
            OnUnLock();
        }
        else
        {
            OnLock();
        }
    }
    #endregion

    #region 其他方法
    /// <summary>
    /// 当这个格子解锁时
    /// </summary>
    private void OnUnLock()
    {
        sprite_buy_slot.gameObject.SetActive(false);
        label_slot_index.gameObject.SetActive(true);
        bool isEmpty = _cellData.McArchive == null;
        label_empty_slot.gameObject.SetActive(isEmpty);
        label_creat_time.gameObject.SetActive(!isEmpty);
        label_steps.gameObject.SetActive(!isEmpty);
        label_times.gameObject.SetActive(!isEmpty);
        if (_cellData.McArchive == null)
        {
            label_empty_slot.text = McUsing.GetIl8N("空");
            return;
        }

        label_steps.text = _cellData.Step.ToString();
        label_creat_time.text = _cellData.SlotCreateTime.ToString("yyyy-MM-dd");
        label_times.text = McUsing.ChangeToStringTime(_cellData.Time);
    }

    /// <summary>
    ///  当这个格子锁住的时候
    /// </summary>
    private void OnLock()
    {
        label_empty_slot.gameObject.SetActive(false);
        label_creat_time.gameObject.SetActive(false);
        label_slot_index.gameObject.SetActive(false);
        label_steps.gameObject.SetActive(false);
        label_times.gameObject.SetActive(false);

        sprite_buy_slot.gameObject.SetActive(true);
    }

}
#endregion

// 此 LoadSlotCellData 与 Assets/Scripts/McView/McLoadSlot.cs 中的同名类重复，所有调用者用的是那一份，故此份不参与编译
#if LOADSLOT_CELLDATA_COPY
/// <summary>
/// 存档槽的数据
/// </summary>
public class LoadSlotCellData
{
    public int Step;
    public int Time;
    public DateTime SlotCreateTime;
    public int SlotIndex;
    public Dto_InventorySlot InventorySlot;
    public Com.Dorvilio.Model.McProtobufMessage.Dto_McArchive McArchive;
    public bool IsUnlock;
    public void SetIDInfo(int step, int time, DateTime creatTime)
    {

        Step = step;
        Time = time;
        SlotCreateTime = creatTime;
    }

    public LoadSlotCellData(int slotIndex, Dto_InventorySlot dtoInventorySlot, Dto_McArchive dtoMcArchive, bool isUnlock)
    {
        IsUnlock = isUnlock;
        SlotIndex = slotIndex;
        InventorySlot = dtoInventorySlot;
        McArchive = dtoMcArchive;
    }
}
#endif
