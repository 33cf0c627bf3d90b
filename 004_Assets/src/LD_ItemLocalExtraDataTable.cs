/*
 * Maps rows of the ItemLocalExtraData local data text, each an int item id and a free string, to
 * records, and maps records back to '='-joined lines. Init falls back to the class's Resources
 * path when none is given, splits the loaded text into lines, lets RyTxtUtility produce cell lists
 * and makes one record per list with CreateEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_ItemLocalExtraDataTable :IRyDeepCopyLocalData<LD_ItemLocalExtraDataTable> 
	{ 
		public int ItemID; //id
		public string LocalExtraData; //额外数据
		static int _columnCount = 2; 
		/// <summary>
		/// The backing field is static, so a value set through one instance is seen by every
		/// instance.
		/// </summary>
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/ItemLocalExtraData.xlsx";
		static string _txtFilePath = "localdataList/LD_ItemLocalExtraDataTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_ItemLocalExtraDataTable CreateEntity(List<string> row)
		{
		 // Convert.ToInt32 on cell 0 throws FormatException for non-numeric text. Cell 1 is kept
		 // exactly as read.
		 return new LD_ItemLocalExtraDataTable(){
       ItemID= Convert.ToInt32(row[0]),
       LocalExtraData= row[1]
		 };
		}//CreateEntity

		public List<LD_ItemLocalExtraDataTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_ItemLocalExtraDataTable> returnList = new List<LD_ItemLocalExtraDataTable> ();
            for (int i = 0; i < allrowContents.Count; i++)
            {
                returnList.Add(CreateEntity(allrowContents[i]));
            }
            return returnList;
		}

		public string ToTxt()
		{
			string txt = string.Empty;
			txt += ItemID+"=";
			txt += LocalExtraData+"=";
			// With ItemID 7 and extra data x, the line is 7=x once the trailing '=' is removed.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_ItemLocalExtraDataTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_ItemLocalExtraDataTable>(buffer);
        return t;
    }//DeepCopy
}
