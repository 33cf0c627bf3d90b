using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;


[System.Serializable]
public class LD_VrRoomDetailTable: IRyDeepCopyLocalData<LD_VrRoomDetailTable>
{

	#region 静态成员 
	/// <summary>
	/// Must equal the five fields read in CreateEntity and written in ToTxt.
	/// </summary>
	private static int _columnCount = 5; // 表格的元素个数
	private static string localDataExcelFilePath = @"C:/Users/devuser/Desktop/mc2/client/Assets/AssetMc/ExcelTable/LocalDataList/VrRoomDetail.xlsx"; // 对应的Excel表的路径
	private static string _txtFilePath = @"localdataList/LD_VrRoomDetailTable"; // 对应的Excel表的路径
	/// <summary>
	/// The setter writes the static field, so the path changes for all instances at once.
	/// </summary>
	public string ExcelFilePath { get { return localDataExcelFilePath; } set { localDataExcelFilePath = value; } }
	public string TxtFilePath { get { return _txtFilePath; } }
	/// <summary>
	/// Columns are id, McName, McNameCHN, Diffculty, Desc. Only id is parsed, and Diffculty keeps
	/// the raw table text.
	/// </summary>
	public LD_VrRoomDetailTable CreateEntity(List<string> row)
	{
		return new LD_VrRoomDetailTable
		{
			id = Convert.ToInt32(row[0]),
			McName = row[1],
			McNameCHN = row[2],
			Diffculty = row[3],
			Desc = row[4],
		};
	}

	public List<LD_VrRoomDetailTable> Init(string txtFilePath = null)
	{
		if (txtFilePath == null)
		{
			txtFilePath = _txtFilePath;
		}
		// The path is relative to a Resources folder and has no file extension. Resources.Load
		// returns null when no asset matches.
		var textAsset = (TextAsset) Resources.Load(txtFilePath);
		var str = textAsset.text;
		List<string> rows = str.Split(Environment.NewLine.ToCharArray()).ToList();
		List<List<string>> cols = RyTxtUtility.Instance.ConvertLocalDataTxt(rows, true);

		List<LD_VrRoomDetailTable> entities = new List<LD_VrRoomDetailTable>();
		for (int i = 0; i < cols.Count; i++)
		{
			entities.Add(CreateEntity(cols[i]));
		}
		return entities;
	}

	public string ToTxt()
	{
		string st = string.Empty;

		st = st + id + "=";
		st = st + McName + "=";
		st = st + McNameCHN + "=";
		st = st + Diffculty + "=";
		st = st + Desc + "=";
		// Drops the trailing separator. For example, id 2, McName "R", McNameCHN "C", Diffculty
		// "1", Desc "d" gives "2=R=C=1=d".
		st = st.Remove(st.Length - 1);
		return st;
	}
	#endregion


	#region 成员变量
	/// <summary>
	/// The unique ID of the table
	/// </summary>
	public int id;
	/// <summary>
	/// The name of the corresponding VR room
	/// </summary>
	public string McName;
	/// <summary>
	/// The Chinese name of the corresponding VR room
	/// </summary>
	public string McNameCHN;
	/// <summary>
	/// Two difficulty levels have been defined,： 1-easy 2-difficult
	/// </summary>
	public string Diffculty;
	/// <summary>
	/// Description of the corresponding VR room
	/// </summary>
	public string Desc;

	#endregion

	#region IRyDeepCopy<LD_VrRoomDetailTable>

	public LD_VrRoomDetailTable DeepCopy()
	{
		byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);

		LD_VrRoomDetailTable newLocalData = RySerializeUtility.Instance.CSharp_DeSerialize<LD_VrRoomDetailTable>(buffer);

		return newLocalData;
	}

	#endregion
}
