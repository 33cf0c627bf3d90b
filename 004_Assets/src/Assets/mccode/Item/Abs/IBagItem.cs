/*
 * Contract for an item held in the bag. It is built from a raw object by Init, reports its type
 * and static id, and can be used, clicked in the bag or sold.
 */
using System;

namespace Assets.mccode.Item.Abs
{
    public interface IItem
    {
        string ItemType { get; }
        int StaticItemID { get; }

        IItem Init(object item);

        void UseItem();

        //obj用来传递界面跳转的参数
        void ClickInBag(Action onBuySuccess = null, Action onBuyCancel = null,
        Action onUseSuccess = null,
        Action onUseCancel = null, object obj = null);
        void Sell();
        bool isDtoItem { get; }
    }
}
