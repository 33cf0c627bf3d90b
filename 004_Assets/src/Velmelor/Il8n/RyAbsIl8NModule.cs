/*
 * Looks up localized text from a table loaded on the first lookup into two maps: index to the
 * row's language columns, and text to index. The column is chosen from the version kept in
 * U3dRunTimeConfiger, so SetCurrentVersion changes every later lookup; it also saves the config to
 * the sandbox and publishes App_Il8nChange. If the table is missing, the maps stay empty and
 * lookups return -1 or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Frame;
using Rycommon.Utility;
using Velmelor.Enum;
using Velmelor.Extend;
using UnityEngine;

namespace Velmelor.Il8n
{
    /// <summary>
    /// 本地化模块
    /// 文本来自本地数据表 localdataList/{RtConfig.Il8nTxtName}，每行：索引=中文=英文=...（列顺序同RyIl8nVersion）
    /// </summary>
    public abstract class RyAbsIl8NModule : RyAbsModule
    {
        private const string LocalDataFolder = "localdataList/";

        /// <summary>
        /// 索引 -> 各版本文本
        /// </summary>
        private Dictionary<int, List<string>> _textDictionary;

        /// <summary>
        /// 任一版本文本 -> 索引
        /// </summary>
        private Dictionary<string, int> _indexDictionary;

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Il8N;
        }

        /// <summary>
        /// 当前本地化版本（配置中最近一次的版本）
        /// </summary>
        public RyIl8nVersion CurrentVersion
        {
            get { return U3dRunTimeConfiger.Instance.CurrentIl8NVersion; }
        }

        /// <summary>
        /// 切换本地化版本，保存到沙箱配置并发布App_Il8nChange
        /// </summary>
        public void SetCurrentVersion(RyIl8nVersion version)
        {
            U3dRunTimeConfiger configer = U3dRunTimeConfiger.Instance;
            // The version is set before saving and before the event, so the sandbox file holds it
            // and listeners reading CurrentVersion already get the new one.
            configer.CurrentIl8NVersion = version;
            configer.SaveChangeToSanbox();
            this.ExIssueEvent(RyEventCode.App_Il8nChange, version);
        }

        /// <summary>
        /// 获取文本的索引，没有时返回-1
        /// </summary>
        public int GetDataIndex(string text)
        {
            LoadTexts();
            int index;
            // Null is checked first because Dictionary.TryGetValue throws on a null key.
            if (text == null || !_indexDictionary.TryGetValue(text, out index))
            {
                return -1;
            }
            return index;
        }

        /// <summary>
        /// 获取索引对应的当前版本文本，当前版本没有时取中文，索引不存在时返回null
        /// </summary>
        public string GetIl8NTxtByIndex(int index, object requester = null)
        {
            LoadTexts();
            List<string> texts;
            if (!_textDictionary.TryGetValue(index, out texts))
            {
                return null;
            }
            // The version's int value is the column: with texts A and B, value 1 gives B, while
            // value 2 (past the end) or an empty entry falls back to texts[0].
            int column = (int)CurrentVersion;
            return column < texts.Count && !string.IsNullOrEmpty(texts[column]) ? texts[column] : texts[0];
        }

        private void LoadTexts()
        {
            // A non-null map marks the table as loaded; the maps are created before loading, so a
            // missing table is not searched for again.
            if (_textDictionary != null)
            {
                return;
            }
            _textDictionary = new Dictionary<int, List<string>>();
            _indexDictionary = new Dictionary<string, int>();
            string txtName = U3dRunTimeConfiger.Instance.RtConfig.Il8nTxtName;
            TextAsset textAsset = Resources.Load(LocalDataFolder + txtName) as TextAsset;
            if (textAsset == null)
            {
                RyDebuger.LogWarning("没有找到本地化数据表" + txtName);
                return;
            }
            // Each character of Environment.NewLine splits on its own, so where the newline is two
            // characters every line break also yields an empty string.
            var rowStringList = textAsset.text.Split(Environment.NewLine.ToCharArray()).ToList();
            foreach (List<string> row in RyTxtUtility.Instance.ConvertLocalDataTxt(rowStringList, true))
            {
                // The first column must convert to an int or Convert.ToInt32 throws; the remaining
                // columns become texts, so column 0 is the first language.
                int index = Convert.ToInt32(row[0]);
                List<string> texts = row.Skip(1).ToList();
                // A repeated index replaces the earlier row here, but texts already in
                // _indexDictionary keep their first index, because only unseen, non-empty texts
                // are added.
                _textDictionary[index] = texts;
                foreach (string text in texts.Where(t => !string.IsNullOrEmpty(t) && !_indexDictionary.ContainsKey(t)))
                {
                    _indexDictionary.Add(text, index);
                }
            }
        }
    }
}
