/*
 * A fluent switch: Swith captures a key and an argument, and each Case compares its value to the
 * key. Only the first matching Case runs its action, with the captured argument. Default runs only
 * when no earlier Case matched, so it has to come last.
 */
using System;
using System.Collections.Generic;
using Rycommon.BaseType.InheritEnum;

namespace Rycommon
{
    public static class RySwitchExtend
    {
        /// <summary>
        /// 以 key 开始一个 switch：Case 中第一个相等的值执行其处理，都不相等时执行 Default 的处理，处理都以 arg 为参数
        /// </summary>
        public static RySwitch<TKey, TArg> Swith<TKey, TArg>(this TKey key, TArg arg)
        {
            return new RySwitch<TKey, TArg>(key, arg);
        }
    }

    public sealed class RySwitch<TKey, TArg>
    {
        private readonly TKey key;
        private readonly TArg arg;
        private bool isMatched;

        public RySwitch(TKey key, TArg arg)
        {
            this.key = key;
            this.arg = arg;
        }

        public RySwitch<TKey, TArg> Case(TKey value, Action<TArg> action)
        {
            // Once a case has matched, later equal cases are ignored, which keeps first-match
            // behavior.
            if (!isMatched && EqualityComparer<TKey>.Default.Equals(key, value))
            {
                isMatched = true;
                if (action != null)
                {
                    action(arg);
                }
            }
            return this;
        }

        /// <summary>
        /// 以继承枚举的值作为 case（如错误码）
        /// </summary>
        public RySwitch<TKey, TArg> Case(RyUshortEnum value, Action<TArg> action)
        {
            // The boxed ushort is unboxed to TKey, so this overload works only when TKey is
            // ushort; for any other TKey the cast throws.
            return Case((TKey)(object)value.Value, action);
        }

        public void Default(Action<TArg> action = null)
        {
            // Calling Default without an action just ends the chain.
            if (!isMatched && action != null)
            {
                action(arg);
            }
        }
    }
}
