/*
 * Splits the lines of a local data txt into lists of fields; one instance per thread.
 */
using System;
using System.Collections.Generic;

namespace Rycommon.Utility
{
    /// <summary>
    /// 本地数据 txt 的解析：一行一条记录，字段以 '=' 分隔（与各表 ToTxt 的写法相同）
    /// </summary>
    public sealed class RyTxtUtility
    {
        [ThreadStatic]
        private static RyTxtUtility instance;

        public static RyTxtUtility Instance
        {
            get { return instance ?? (instance = new RyTxtUtility()); }
        }

        private RyTxtUtility()
        {
        }

        /// <summary>
        /// 把各行拆成字段
        /// </summary>
        /// <param name="rowStringList">txt 的各行</param>
        /// <param name="isRemoveEmptyRow">是否去掉空行（按 Environment.NewLine 的字符拆分时 "\r\n" 会拆出空行）</param>
        public List<List<string>> ConvertLocalDataTxt(List<string> rowStringList, bool isRemoveEmptyRow)
        {
            List<List<string>> table = new List<List<string>>();
            foreach (string rowString in rowStringList)
            {
                // Only trailing CR and LF are stripped, so "a=b\r" gives fields a and b; other
                // whitespace stays inside fields.
                string row = rowString.TrimEnd('\r', '\n');
                // A whitespace-only line counts as empty. When kept, an empty line gives one empty
                // field, and "a==b" gives a, an empty field, and b.
                if (isRemoveEmptyRow && row.Trim().Length == 0)
                {
                    continue;
                }
                table.Add(new List<string>(row.Split('=')));
            }
            return table;
        }
    }
}
