/*
 * Loads the CustomFormulaTranscribeCountPrice local data into records of four ints, one record per
 * row, and writes a record back as an '='-joined line. Init resolves the Resources path, splits
 * the text into lines, hands them to RyTxtUtility for cell parsing and calls CreateEntity on each
 * resulting row. DeepCopy returns a separate record rebuilt from serialized bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_CustomFormulaTranscribeCountPriceTable :IRyDeepCopyLocalData<LD_CustomFormulaTranscribeCountPriceTable> 
	{ 
		public int id; //id
		public int Count; //Count
		public int Gold; //金币
		public int Intellect; //智能块
		static int _columnCount = 4; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/CustomFormulaTranscribeCountPrice.xlsx";
		static string _txtFilePath = "localdataList/LD_CustomFormulaTranscribeCountPriceTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_CustomFormulaTranscribeCountPriceTable CreateEntity(List<string> row)
		{
		 // Every cell is converted with Convert.ToInt32. A non-numeric cell throws
		 // FormatException, and a value outside the int range throws OverflowException.
		 return new LD_CustomFormulaTranscribeCountPriceTable(){
       id= Convert.ToInt32(row[0]),
       Count= Convert.ToInt32(row[1]),
       Gold= Convert.ToInt32(row[2]),
       Intellect= Convert.ToInt32(row[3])
		 };
		}//CreateEntity

		public List<LD_CustomFormulaTranscribeCountPriceTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            // Each character of Environment.NewLine acts as a separate separator. Where NewLine is
            // \r\n, every CRLF therefore leaves an empty string between lines in allRows.
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_CustomFormulaTranscribeCountPriceTable> returnList = new List<LD_CustomFormulaTranscribeCountPriceTable> ();
            for (int i = 0; i < allrowContents.Count; i++)
            {
                returnList.Add(CreateEntity(allrowContents[i]));
            }
            return returnList;
		}

		public string ToTxt()
		{
			string txt = string.Empty;
			txt += id+"=";
			txt += Count+"=";
			txt += Gold+"=";
			txt += Intellect+"=";
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_CustomFormulaTranscribeCountPriceTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_CustomFormulaTranscribeCountPriceTable>(buffer);
        return t;
    }//DeepCopy
}
