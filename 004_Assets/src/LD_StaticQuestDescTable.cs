/*
 * Describes one row of the static quest description table and loads all rows from a text asset.
 * Init reads the asset under Resources and splits it into lines. RyTxtUtility turns those lines
 * into column lists, and CreateEntity maps each one by position. ToTxt writes a row back as
 * '='-separated fields, and DeepCopy clones a row by serializing it to bytes and reading them
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;


[System.Serializable]
public class LD_StaticQuestDescTable: IRyDeepCopyLocalData<LD_StaticQuestDescTable>
{

	#region 静态成员 
	private static int _columnCount = 4; // 表格的元素个数
	private static string localDataExcelFilePath = @"C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/StaticQuestDesc.xlsx"; // 对应的Excel表的路径
	private static string _txtFilePath = @"localdataList/LD_StaticQuestDescTable"; // 对应的Excel表的路径
	/// <summary>
	/// The setter writes a static field, so it changes the path for every instance.
	/// </summary>
	public string ExcelFilePath { get { return localDataExcelFilePath; } set { localDataExcelFilePath = value; } }
	public string TxtFilePath { get { return _txtFilePath; } }
	public LD_StaticQuestDescTable CreateEntity(List<string> row)
	{
		// Columns map by position: 0 is Id, 1 is EnumType, 2 is Desc and 3 is IsFormat. A
		// non-numeric Id or IsFormat makes Convert.ToInt32 throw.
		return new LD_StaticQuestDescTable
		{
			Id = Convert.ToInt32(row[0]),
			EnumType = row[1],
			Desc = row[2],
			IsFormat = Convert.ToInt32(row[3]),
		};
	}

	public List<LD_StaticQuestDescTable> Init(string txtFilePath = null)
	{
		if (txtFilePath == null)
		{
			txtFilePath = _txtFilePath;
		}
		var textAsset = (TextAsset) Resources.Load(txtFilePath);
		var str = textAsset.text;
		// Splits on each newline character separately, so where NewLine is "\r\n" every line break
		// also yields an empty entry.
		List<string> rows = str.Split(Environment.NewLine.ToCharArray()).ToList();
		List<List<string>> cols = RyTxtUtility.Instance.ConvertLocalDataTxt(rows, true);

		List<LD_StaticQuestDescTable> entities = new List<LD_StaticQuestDescTable>();
		for (int i = 0; i < cols.Count; i++)
		{
			entities.Add(CreateEntity(cols[i]));
		}
		return entities;
	}

	public string ToTxt()
	{
		string st = string.Empty;

		st = st + Id + "=";
		st = st + EnumType + "=";
		st = st + Desc + "=";
		st = st + IsFormat + "=";
		// Drops the trailing '='. For example, Id 7, EnumType "A", Desc "x" and IsFormat 1 give
		// "7=A=x=1".
		st = st.Remove(st.Length - 1);
		return st;
	}
	#endregion


	#region 成员变量
	/// <summary>
	/// 静态问题的编号
	/// </summary>
	public int Id;
	/// <summary>
	/// 枚举类型
	/// </summary>
	public string EnumType;
	/// <summary>
	/// 静态问题的描述
	/// </summary>
	public string Desc;
	/// <summary>
	/// 描述是否需要转为技术语言
	/// </summary>
	public int IsFormat;

	#endregion

	#region IRyDeepCopy<LD_StaticQuestDescTable>

	public LD_StaticQuestDescTable DeepCopy()
	{
		byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);

		LD_StaticQuestDescTable newLocalData = RySerializeUtility.Instance.CSharp_DeSerialize<LD_StaticQuestDescTable>(buffer);

		return newLocalData;
	}

	#endregion
}
