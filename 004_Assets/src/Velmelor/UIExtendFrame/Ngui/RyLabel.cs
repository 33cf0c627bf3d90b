/*
 * Wraps an NGUI UILabel so its text can be built from a localized body and placeholders and
 * rebuilt when the language changes. The placeholder constructor records the localization index of
 * the body and of each placeholder, resolves their current texts and subscribes to App_Il8nChange.
 * The label text itself is written only when Init runs, and each language change runs Init again.
 * Init formats BodyText with the placeholder list through UpateText. Destroy removes the
 * subscription again.
 */
using Velmelor.Extend;
using UnityEngine;
using Rycommon.Event;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Frame;
using Velmelor.Il8n;

namespace Velmelor.UIExtendFrame.Ngui
{
    /// <summary>
    /// 封装自装UILabel组件
    /// </summary>
    public sealed class RyLabel : IRyRecycle, IRyText
    {
        private readonly UILabel _uiLabel;
        /// <summary>
        /// Fetched once by the static constructor when the type is first used, and shared by every
        /// label.
        /// </summary>
        private static readonly RyAbsIl8NModule Il8NModule;
        private readonly int _bodyIndex;

        static RyLabel()
        {
            Il8NModule = RyAbsFrame.GetRyModule<RyAbsIl8NModule>();
        }

        /// <summary>
        /// Holds one localization index per placeholder, in the same order as PlaceholderArray, so
        /// position i in both lists refers to the same placeholder.
        /// </summary>
        private readonly List<int> _placeholderIndexList = new List<int>();

        /// <summary>
        /// 构造函数一，需要占位符
        /// </summary>
        /// <param name="uiLabel">UILabel组件</param>
        /// <param name="bodyText">文本主体</param>
        /// <param name="placeholderArray">占位符</param>
        public RyLabel(UILabel uiLabel, string bodyText, params string[] placeholderArray)
        {
            _uiLabel = uiLabel;
            BodyText = bodyText;
            // Copied into a list so localized replacements can be written into it by position
            // without changing the caller's array.
            PlaceholderArray = placeholderArray.ToList();
            _bodyIndex = Il8NModule.GetDataIndex(bodyText);
            foreach (var s in placeholderArray)
            {
                int placeHolderIndex = Il8NModule.GetDataIndex(s);
                _placeholderIndexList.Add(placeHolderIndex);
            }
            // Only resolves the localized strings; nothing is written to the label until Init is
            // called.
            UpdateIl8nCurrentVersion();
            this.ExWatchEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
        }

        /// <summary>
        ///构造函数二，不需要占位符
        /// </summary>
        /// <param name="uiLabel">UILabel组件</param>
        /// <param name="bodyText">文本主体</param>
        public RyLabel(UILabel uiLabel, string bodyText)
        {
            // A call with exactly a label and one string picks this overload over the params one,
            // because C# prefers a method that applies without expanding params. Such a label gets
            // its text once here and does not follow language changes.
            _uiLabel = uiLabel;
            Text = bodyText;
        }

        /// <summary>
        /// 文本主体
        /// </summary>
        private string BodyText { get; set; }

        /// <summary>
        /// 当前Text内部值
        /// </summary>
        public string Text
        {
            get { return _uiLabel.text; }
            set { _uiLabel.text = value; }
        }

        /// <summary>
        /// 输入的字符串
        /// </summary>
        private List<string> PlaceholderArray { get; set; }

        public bool ActiveSelf => _uiLabel.gameObject.activeSelf;

        /// <summary>
        /// 更新Text内容
        /// </summary>
        /// <param name="placeholderArray">输入的字符串</param>
        private void UpateText(string[] placeholderArray)
        {
            // Picks a formatter by count. With zero placeholders BodyText is used verbatim rather
            // than through string.Format, so braces in it stay as written. More than nine
            // placeholders only logs a warning and leaves the text unchanged.
            switch (placeholderArray.Length)
            {
                case 0:
                    Text = BodyText;
                    break;
                case 1:
                    UpdateTextBy1Placeholder(placeholderArray);
                    break;
                case 2:
                    UpdateTextBy2Placeholder(placeholderArray);
                    break;
                case 3:
                    UpdateTextBy3Placeholder(placeholderArray);
                    break;
                case 4:
                    UpdateTextBy4Placeholder(placeholderArray);
                    break;
                case 5:
                    UpdateTextBy5Placeholder(placeholderArray);
                    break;
                case 6:
                    UpdateTextBy6Placeholder(placeholderArray);
                    break;
                case 7:
                    UpdateTextBy7Placeholder(placeholderArray);
                    break;
                case 8:
                    UpdateTextBy8Placeholder(placeholderArray);
                    break;
                case 9:
                    UpdateTextBy9Placeholder(placeholderArray);
                    break;
                default:
                    Rycommon.Debug.RyDebuger.LogWarning("没有找到符合个数的处理函数");
                    break;
            }
        }

        /// <summary>
        /// 方式一
        /// </summary>
        private void UpdateTextBy1Placeholder(params string[] placeholderArray)
        {
            // Each {n} in BodyText must be below the placeholder count, or string.Format throws a
            // FormatException. For example, a BodyText of "Lv {0}" with placeholder "5" gives "Lv
            // 5".
            Text = string.Format(BodyText, placeholderArray[0]);
        }

        /// <summary>
        /// 方式二
        /// </summary>
        private void UpdateTextBy2Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1]);
        }

        /// <summary>
        /// 方式三
        /// </summary>
        private void UpdateTextBy3Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2]);
        }

        /// <summary>
        /// 方式四
        /// </summary>
        private void UpdateTextBy4Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3]);
        }

        private void UpdateTextBy5Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3], placeholderArray[4]);
        }

        private void UpdateTextBy6Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3], placeholderArray[4], placeholderArray[5]);
        }

        private void UpdateTextBy7Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3], placeholderArray[4], placeholderArray[5], placeholderArray[6]);
        }

        private void UpdateTextBy8Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3], placeholderArray[4], placeholderArray[5], placeholderArray[6], placeholderArray[7]);
        }

        private void UpdateTextBy9Placeholder(params string[] placeholderArray)
        {
            Text = string.Format(BodyText, placeholderArray[0], placeholderArray[1], placeholderArray[2],
                placeholderArray[3], placeholderArray[4], placeholderArray[5], placeholderArray[6], placeholderArray[7],
                placeholderArray[8]);
        }

        private void OnIl8nChange(RyEventData ryEventData)
        {
            // The new language's strings are fetched before Init so the rebuilt text uses them.
            UpdateIl8nCurrentVersion();
            Init();
        }

        private void UpdateIl8nCurrentVersion()
        {
            var nextBodyText = Il8NModule.GetIl8NTxtByIndex(_bodyIndex, this);
            // A null lookup keeps the previous text, so a missing entry leaves the old language
            // showing instead of blanking the label.
            if (nextBodyText != null)
            {
                BodyText = nextBodyText;
            }

            for (int i = 0, length = _placeholderIndexList.Count; i < length; i++)
            {
                var placeholderIndex = _placeholderIndexList[i];
                var nextText = Il8NModule.GetIl8NTxtByIndex(placeholderIndex, this);
                if (nextText != null)
                {
                    PlaceholderArray[i] = nextText;
                }
            }
        }

        public void Destroy()
        {
            // Removes the language-change handler added by the placeholder constructor, after
            // which the label no longer updates itself.
            this.ExRemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
        }

        public void Init()
        {
            UpateText(PlaceholderArray.ToArray());
        }

        /// <summary>
        /// Name of the wrapped GameObject with "_RyLabel" appended, so "Title" becomes
        /// "Title_RyLabel".
        /// </summary>
        public string InstanceName => _uiLabel.gameObject.name + "_RyLabel";

        public RyLabel SetActive(bool isActive)
        {
            _uiLabel.gameObject.SetActive(isActive);
            // Returns this so calls can be chained.
            return this;
        }
    }
}
