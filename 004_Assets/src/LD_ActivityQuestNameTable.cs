/*
 * Turns rows of the ActivityQuestName local data text into records of an int id and two strings,
 * and turns each record back into one '='-joined line. Init loads a TextAsset from Resources, has
 * RyTxtUtility break it into rows of cells, and builds one record per row through CreateEntity.
 * DeepCopy clones a record by serializing and deserializing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_ActivityQuestNameTable :IRyDeepCopyLocalData<LD_ActivityQuestNameTable> 
	{ 
		public int Id; //ID
		public string EnumName;
		public string ContentChn;
		static int _columnCount = 3; 
		/// <summary>
		/// The backing field is static, so setting this through any instance changes it for all of
		/// them.
		/// </summary>
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/ActivityQuestName.xlsx";
		static string _txtFilePath = "localdataList/LD_ActivityQuestNameTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		/// <summary>
		/// Reads cells by position: index 0 as an int, 1 and 2 as strings. A row with fewer than
		/// three cells throws ArgumentOutOfRangeException.
		/// </summary>
		public LD_ActivityQuestNameTable CreateEntity(List<string> row)
		{
		 return new LD_ActivityQuestNameTable(){
       Id= Convert.ToInt32(row[0]),
       EnumName= row[1],
       ContentChn= row[2]
		 };
		}//CreateEntity

		public List<LD_ActivityQuestNameTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_ActivityQuestNameTable> returnList = new List<LD_ActivityQuestNameTable> ();
            for (int i = 0; i < allrowContents.Count; i++)
            {
                returnList.Add(CreateEntity(allrowContents[i]));
            }
            return returnList;
		}

		public string ToTxt()
		{
			string txt = string.Empty;
			txt += Id+"=";
			txt += EnumName+"=";
			txt += ContentChn+"=";
			// Removes the trailing '=', so Id 5 with strings A and B gives 5=A=B.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_ActivityQuestNameTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_ActivityQuestNameTable>(buffer);
        return t;
    }//DeepCopy
}
