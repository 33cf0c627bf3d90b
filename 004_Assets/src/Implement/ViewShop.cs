/*
 * Shows the shop as three tabbed grids of exchange records and turns a clicked record into a
 * confirmation dialog and then an exchange. InitData asks for the shop goods list and picks the
 * starting tab. RegisterFixedEvent wires the buttons, marks that tab's toggle as starting active,
 * listens for tab-change events and fills the grids. A cell click runs ParseExchangeType, which
 * stores the record, the balance to check and the currency name in fields. SendExchangeDialog then
 * opens a dialog whose confirm action is DoExchange, which reads those same fields. CloseClean
 * removes the tab-change listener added in RegisterFixedEvent.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Implement
{
    public sealed class ViewShop : RyViewBase
    {
        #region Fields

        #region Static Fileds

        /// <summary>
        /// Marked ThreadStatic, so each thread that reads Instance sees its own field and lazily
        /// gets its own view object.
        /// </summary>
        [ThreadStatic]
        private static ViewShop _instance;

        /// <summary>
        /// Shared by every Post call that passes no headers; a caller that passes headers replaces
        /// this dictionary entirely rather than adding to it.
        /// </summary>
        private static readonly Dictionary<string, string> defualtHeader = new Dictionary<string, string>() { { "Content-Type", "application/x-www-form-urlencoded" } };
        #endregion
        #region UI Fields

        private Rygrid rygrid_buy_gold;
        private Rygrid rygrid_buy_stamina;
        private Rygrid rygrid_buy_intellect;
 
        private RyUEButton button_buy_gold;
        private RyUEButton button_buy_stamina;
        private RyUEButton button_buy_intellect;
        private RyUEButton button_return;
        #endregion

        #region Private Fields

        /// <summary>
        /// Filled by the Data_GetShopGoods callback in InitData; SetRyGrid calls FindAll on it, so
        /// it has to be set before RegisterFixedEvent runs.
        /// </summary>
        private List<DtoExchangeRecord> shopData_list;
        private int intGoldValue;
        private int intStaminaValue;
        /// <summary>
        /// The record of the last clicked cell; DoExchange reads whatever record this holds when
        /// the dialog is confirmed.
        /// </summary>
        private DtoExchangeRecord exchangeRecord;
        /// <summary>
        /// Balance that DoExchange compares with the record's SourceCount; each of the four
        /// exchange-preparing methods fills it from the user's IntellectCount.
        /// </summary>
        private int targetCount;
        /// <summary>
        /// Currency name shown as the second dialog argument and put in front of the shortage
        /// message in DoExchange.
        /// </summary>
        private string currentCurrency;
        /// <summary>
        /// Tab chosen in InitData and applied as the starting toggle in RegisterFixedEvent;
        /// Intellect is used when the opener passes no tab.
        /// </summary>
        private CurrencyType ShowType = CurrencyType.Intellect;

        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// 获取单例实例
        /// </summary>
        public static ViewShop Instance
        {
            get
            {

                return _instance ?? (_instance = new ViewShop());
            }
        }

        #endregion

        #region Constructors

        private ViewShop() : base("view_shop", false, RyViewType.Normal, Implement.View.ImplViewId.ViewShop, ViewHasFixedType.Have, true, false, false)
        {
        }

        #endregion

        #region Listener
        /// <summary>
        /// 点击购买金币
        /// </summary>
        private void OnClickButtonBuyGold()
        {
        }

        /// <summary>
        /// 点击购买智力
        /// </summary>
        private void OnClickButtonBuyintellect()
        {
        }

        /// <summary>
        /// 点击购买体力
        /// </summary>
        private void OnClickButtonBuyStamina()
        {
        }
        #endregion

        #region Private methods
        /// <summary>
        /// 设置表格的状态量显示类型与数量信息
        /// </summary>
        private void SetRyGrid()
        {
            // The gold grid lists only IntellectToGold records; the match is made on the enum name
            // as a string because the record's ExchangeType is stored as text.
            var shopGoldDate = shopData_list.FindAll(be => be.ExchangeType == ExchangeType.IntellectToGold.ToString());
            rygrid_buy_gold.SetTemplate(shopGoldDate, "button_buy_gold_cell", "button_buy_gold_cell");
            // All three grids share OnClickCellItem, which picks the exchange by the record's type
            // rather than by which grid was clicked.
            rygrid_buy_gold.OnItemClick = OnClickCellItem;
            //注册每个格子的事件监听
            for (int i = 0; i < rygrid_buy_gold.transform.childCount; i++)
            {
                var cell_trans = rygrid_buy_gold.transform.GetChild(i);
                var shopCell = cell_trans.GetComponent<ShopCell>();
                // A ShopCell is added and initialised only on children that lack one, so running
                // SetRyGrid again leaves existing cells as they are.
                if (shopCell == null)
                {
                    shopCell = cell_trans.gameObject.AddComponent<ShopCell>();
                    shopCell.Init(ViewRoot.name);
                }
            }

            // The stamina grid combines two kinds of records: IntellectToStamina and RmbToStamina.
            var shopStaminaData = shopData_list.FindAll(be => be.ExchangeType == ExchangeType.IntellectToStamina.ToString()
            || be.ExchangeType == ExchangeType.RmbToStamina.ToString());
            rygrid_buy_stamina.SetTemplate(shopStaminaData, "button_buy_stamina_cell", "button_buy_stamina_cell");
            rygrid_buy_stamina.OnItemClick = OnClickCellItem;
            //注册每个格子的事件监听
            for (int i = 0; i < rygrid_buy_stamina.transform.childCount; i++)
            {
                var cell_trans = rygrid_buy_stamina.transform.GetChild(i);
                var shopCell = cell_trans.GetComponent<ShopCell>();
                if (shopCell == null)
                {
                    shopCell = cell_trans.gameObject.AddComponent<ShopCell>();
                    shopCell.Init(ViewRoot.name);
                }
            }

            // The intellect grid holds only RmbToIntellect records; a record whose type matches
            // none of the three filters appears in no grid.
            var shopintellectData = shopData_list.FindAll(be => be.ExchangeType == ExchangeType.RmbToIntellect.ToString());
            rygrid_buy_intellect.SetTemplate(shopintellectData, "button_buy_intellect_cell", "button_buy_intellect_cell");
            rygrid_buy_intellect.OnItemClick = OnClickCellItem;
            //注册每个格子的事件监听
            for (int i = 0; i < rygrid_buy_intellect.transform.childCount; i++)
            {
                var cell_trans = rygrid_buy_intellect.transform.GetChild(i);
                var shopCell = cell_trans.GetComponent<ShopCell>();
                if (shopCell == null)
                {
                    shopCell = cell_trans.gameObject.AddComponent<ShopCell>();
                    shopCell.Init(ViewRoot.name);
                }
            }
        }
        /// <summary>
        /// 点击每个表格元素
        /// </summary>
        /// <param name="gridItemBase"></param>
        private void OnClickCellItem(GridItemBase gridItemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            ParseExchangeType(gridItemBase);
        }
        /// <summary>
        /// 解析兑换方式
        /// </summary>
        /// <param name="gridItemBase"></param>
        private void ParseExchangeType(GridItemBase gridItemBase)
        {
            // A data object that is not a DtoExchangeRecord leaves exchangeRecord null, so none of
            // the branches runs and the click only plays the sound from OnClickCellItem.
            exchangeRecord = gridItemBase.data as DtoExchangeRecord;
            // Each branch sets targetCount and currentCurrency for its type before opening the
            // dialog; a record type that matches none of the four opens nothing.
            if (exchangeRecord != null && exchangeRecord.ExchangeType == ExchangeType.IntellectToGold.ToString()) //兑换金币
            {
                PrepareExchangeGold();
            }
            else
                if (exchangeRecord != null && exchangeRecord.ExchangeType == ExchangeType.RmbToIntellect.ToString()) //兑换智力
            {
                ParseExchangeIntellect();
            }
            else
                if (exchangeRecord != null && exchangeRecord.ExchangeType == ExchangeType.RmbToStamina.ToString()) //兑换体力
                {

                    ParseExchangeRmbToStamina();
                }
                else
                    if (exchangeRecord != null && exchangeRecord.ExchangeType == ExchangeType.IntellectToStamina.ToString())
                        ParseExchangeIntellectToStamina();
        }
        /// <summary>
        /// 准备兑换金币
        /// </summary>
        private void PrepareExchangeGold()
        {
            // Intellect is the currency spent here, so its count is the balance DoExchange checks.
            targetCount = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
            currentCurrency = "智力";
            SendExchangeDialog("将使用{0} {1}兑换{2} 金币，您确定要兑换吗？", "兑换金币");
        }

        private void SuccessSoundeffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_shop_exchange");
        }
        /// <summary>
        /// 请求域名中的链接
        /// </summary>
        /// <param name="data"></param>
        /// <param name="url"></param>
        /// <param name="callback"></param>
        /// <param name="headers"></param>
        /// <returns></returns>
        public static IEnumerator Post(byte[] data, string url, Action<string> callback = null, Dictionary<string, string> headers = null)
        {
            // Passing data makes this a POST with data as the body; without headers the
            // form-urlencoded default is sent.
            WWW www = new WWW(url, data, headers == null ? defualtHeader : headers);
            yield return www;
            if (www.error != null)
            {
                Debug.LogError(www.error);
                yield return null;
            }
            if (callback != null)
            {
                callback(www.text);
            }
        }
        /// <summary>
        /// 开始尝试执行操作
        /// </summary>
        private void DoExchange()
        {
            // The shortage check applies only to non-RMB types: for example, an IntellectToGold
            // record with SourceCount 50 and targetCount 30 shows "智力不足" and sends nothing, while
            // RMB records skip the check.
            if (exchangeRecord.SourceCount > targetCount && exchangeRecord.ExchangeType != ExchangeType.RmbToIntellect.ToString() && exchangeRecord.ExchangeType != ExchangeType.RmbToStamina.ToString())
            {
                this.CreateDialogView(currentCurrency + "不足");
            }
            else
            {
                // RMB records go to PayManager.RequestPay, except on the Editor platform or while
                // isIOSReviewingForTestServer is true; in those cases they take the same
                // Shop_Exchange protocol path as in-game exchanges.
                if ((exchangeRecord.ExchangeType.Equals(ExchangeType.RmbToStamina.ToString()) || exchangeRecord.ExchangeType.Equals(ExchangeType.RmbToIntellect.ToString()))
                   && PayManager.Instance.CurrentPlatform != Dto_PayPlatform.Editor && PayManager.Instance.isIOSReviewingForTestServer == false)
                {
                    PayManager.Instance.RequestPay(exchangeRecord);
                }
                else
                {
                    var id = exchangeRecord.Id;
                    DtoRequestExchange dto = new DtoRequestExchange();
                    dto.Id = id;
                    // Only the record id is sent; the reply is handled in the callback below.
                    McLogicCode.Shop_Exchange.Init(null).AppendData("id", id).SendProtocol((protocol) =>
                    {
                        //成功
                        if (protocol.ErrorCode == ((Rycommon.BaseType.InheritEnum.RyUshortEnum)Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success).Value)
                        {
                            this.CreateDialogView("兑换成功");
                            // The reply's DtoUserExtend replaces the stored one, which is where
                            // the next exchange reads IntellectCount from.
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = protocol.GetMessage<DtoUserExtend>();
                            SuccessSoundeffect();
                        }
                    });
                }

            }
        }
        /// <summary>
        /// 兑换智力
        /// </summary>
        private void ParseExchangeIntellect()
        {
            targetCount = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
            currentCurrency = "人民币";
            SendExchangeDialog("将使用{0} {1}兑换{2} 智力，您确定要兑换吗？", "兑换智力");
        }
        /// <summary>
        /// 发生兑换对话框
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        private void SendExchangeDialog(string message, string title)
        {
            // The record's type string is parsed back to the enum for IsUseRealityCoin; this is
            // reached only from the four branches that matched a known name.
            ExchangeType exchangeType = (ExchangeType)Enum.Parse(typeof(ExchangeType), exchangeRecord.ExchangeType);
            string coinCountShow = exchangeRecord.SourceCount.ToString();
            if (McUsing.IsUseRealityCoin(exchangeType))
            {
                // Real-money amounts are divided by 100 for display: SourceCount 600 becomes
                // "6.00" under a culture with two default decimal digits.
                coinCountShow = string.Format("{0:F}", exchangeRecord.SourceCount / 100.0);
                if (PayManager.Instance.isIOSReviewingForTestServer == true)
                {
                    // While isIOSReviewingForTestServer is true, the amount shown is forced to 0.
                    coinCountShow = "0";
                }
            }
            // Placeholders are {0} the amount, {1} currentCurrency and {2} the record's
            // TargetCount; for example SourceCount 50, 智力 and TargetCount 500 give "将使用50 智力兑换500
            // 金币，您确定要兑换吗？".
            Il8nString tip = new Il8nString(message,
            new string[]{coinCountShow
                    ,currentCurrency,
                    exchangeRecord.TargetCount.ToString()});
            Il8nString dialogTitle = new Il8nString(title);
            // DoExchange is passed as the confirm action, so it runs only after the user accepts,
            // and it reads the fields set just before.
            RyViewDialogInfo dialog = new RyViewDialogInfo(tip,
               dialogTitle,
                null,
                DoExchange);
            ExIssueEvent(RyEventCode.View_CreateDialog, dialog);
        }
        /// <summary>
        /// 兑换体力
        /// </summary>
        private void ParseExchangeRmbToStamina()
        {
            targetCount = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
            currentCurrency = "人民币";
            SendExchangeDialog("将使用{0} {1}兑换{2} 体力，您确定要兑换吗？", "兑换体力");
        }
        /// <summary>
        /// 兑换体力
        /// </summary>
        private void ParseExchangeIntellectToStamina()
        {
            targetCount = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
            currentCurrency = "智力";
            SendExchangeDialog("将使用{0} {1}兑换{2} 体力，您确定要兑换吗？", "兑换体力");
        }
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        private void OnClickButtonReturn()
        {
            CloseAndReturn();
        }

        private void ChangeTab(RyEventData eventData)
        {
            // The payload is cast directly, so it must be a boxed CurrencyType; a missing event or
            // payload falls back to the intellect tab and clears the other two toggles.
            if (eventData != null && eventData.Data != null)
            {
                // A CurrencyType not listed in the cases changes no toggle.
                switch ((CurrencyType)eventData.Data)
                {
                    case CurrencyType.Gold:
                        button_buy_gold.transform.GetComponent<UIToggle>().value = true;
                        break;
                    case CurrencyType.Intellect:
                        button_buy_intellect.GetComponent<UIToggle>().value = true;
                        break;
                    case CurrencyType.Stamina:
                        button_buy_stamina.transform.GetComponent<UIToggle>().value = true;
                        break;
                }
            }
            else
            {
                button_buy_gold.transform.GetComponent<UIToggle>().value = false;
                button_buy_intellect.GetComponent<UIToggle>().value = true;
                button_buy_stamina.transform.GetComponent<UIToggle>().value = false;
            }
        }

        private void SetAllIl8n()
        {
            SetRyLabelForIl8n("label_buy_gold", "购买金币");
            SetRyLabelForIl8n("label_buy_intellect", "购买智力");
            SetRyLabelForIl8n("label_buy_stamina", "购买体力");
            SetRyLabelForIl8n("label_shop_title", "商城");
        }
        #endregion

        #region Overrides

        #region If-Yes
        protected override void InitData()
        {
            // The goods list arrives through this event's callback as an object and is cast with
            // as, so a value of any other type leaves shopData_list null.
            RyAbsFrame.StaticIssueEvent(EventCode.Data_GetShopGoods, null, (d) =>
            {
                shopData_list = d as List<DtoExchangeRecord>;
            });
            var eventdata = this.Data as RyEventData;
            // The opener's event payload picks the starting tab and must be a CurrencyType when
            // present.
            if (eventdata != null && eventdata.Data != null)
            {
                ShowType = (CurrencyType)eventdata.Data;
            }
            else
            {
                ShowType = CurrencyType.Intellect;
            }

        }
        protected override void InitExternalUiElement()
        {
        }
        protected override void InitFixdeElement()
        {
            rygrid_buy_gold = GetElement<Rygrid>("rygrid_buy_gold");
            rygrid_buy_intellect = GetElement<Rygrid>("rygrid_buy_intellect");
            rygrid_buy_stamina = GetElement<Rygrid>("rygrid_buy_stamina");

            button_buy_gold = GetElement<RyUEButton>("button_buy_gold");
            button_buy_stamina = GetElement<RyUEButton>("button_buy_stamina");
            button_buy_intellect = GetElement<RyUEButton>("button_buy_intellect");
            button_return = GetElement<RyUEButton>("button_return");
        }
        protected override void InitDynamicElement()
        {
        }
        protected override void RegisterFixedEvent()
        {
            button_buy_gold.OnClicked = OnClickButtonBuyGold;
            button_buy_intellect.OnClicked = OnClickButtonBuyintellect;
            button_buy_stamina.OnClicked = OnClickButtonBuyStamina;

            button_return.OnClicked = OnClickButtonReturn;
            // startsActive marks which tab toggle opens selected; a ShowType not listed here falls
            // back to intellect.
            switch (ShowType)
            {
                case CurrencyType.Gold:
                    button_buy_gold.transform.GetComponent<UIToggle>().startsActive = true;
                    break;
                case CurrencyType.Stamina:
                    button_buy_stamina.GetComponent<UIToggle>().startsActive = true;
                    break;
                case CurrencyType.Intellect:
                    button_buy_intellect.GetComponent<UIToggle>().startsActive = true;
                    break;
                default:
                    button_buy_intellect.GetComponent<UIToggle>().startsActive = true;
                    break;
            }

            // Paired with the removal in CloseClean, which uses the same event code and handler.
            RyAbsFrame.StaticWatchEvent(EventCode.View_Shop_Change_Tab, ChangeTab);
            // Runs after the buttons are wired and needs shopData_list from InitData.
            SetRyGrid();
        }
        protected override void RegisterDynamicEvent()
        {
          
        }
        protected override void RegisterExternalEvent()
        {

        }
        protected override void DrawFixedView()
        {
            SetAllIl8n();
        }
        protected override void DrawDynamicView()
        {
        }

        #endregion
        /// <summary>
        /// 视图回收时必备动作
        /// </summary>
        protected override void CloseClean()
        {
            base.CloseClean();
            // The removal has to use the same event code and ChangeTab handler that
            // RegisterFixedEvent watched with, or the listener stays registered.
            RyAbsFrame.GetRyModule<Rycommon.Event.RyAbsEventModule>().RemoveEvent(EventCode.View_Shop_Change_Tab, ChangeTab);
        }
       
        #endregion
    }
}
