/*
 * Maps each row of the ClassicLevel local data text to a record of four ints and four strings. It
 * also writes a record back as an '='-joined line whose field order matches the cell order
 * CreateEntity reads. Init loads the text from Resources, using the given path or the class
 * default, lets RyTxtUtility turn it into cell rows, and builds a list with one record per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_ClassicLevelTable :IRyDeepCopyLocalData<LD_ClassicLevelTable> 
	{ 
		public int Id; //object id
		public int McId; //mc id
		public string AssetName; //asset名字
		public int LevelId; //为level准备
		public int LevelTargetNum; //level达成目标数目
		public string Desc; //右上角关卡真实描述
		public string Formulas; //预设公式
		public string ClassicPaint; //预设图案
		static int _columnCount = 8; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/ClassicLevel.xlsx";
		static string _txtFilePath = "localdataList/LD_ClassicLevelTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_ClassicLevelTable CreateEntity(List<string> row)
		{
		 // Cells 0, 1, 3 and 4 go through Convert.ToInt32, which throws FormatException on
		 // non-numeric text. The other cells are stored as they are.
		 return new LD_ClassicLevelTable(){
       Id= Convert.ToInt32(row[0]),
       McId= Convert.ToInt32(row[1]),
       AssetName= row[2],
       LevelId= Convert.ToInt32(row[3]),
       LevelTargetNum= Convert.ToInt32(row[4]),
       Desc= row[5],
       Formulas= row[6],
       ClassicPaint= row[7]
		 };
		}//CreateEntity

		public List<LD_ClassicLevelTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            // Reading .text throws if Resources.Load finds nothing at the path or the asset is not
            // a TextAsset, because the cast then yields null.
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_ClassicLevelTable> returnList = new List<LD_ClassicLevelTable> ();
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
			txt += McId+"=";
			txt += AssetName+"=";
			txt += LevelId+"=";
			txt += LevelTargetNum+"=";
			txt += Desc+"=";
			txt += Formulas+"=";
			txt += ClassicPaint+"=";
			// Empty strings keep their slots. Id 1, McId 2, AssetName a, LevelId 3, target 10 and
			// three empty strings give 1=2=a=3=10===.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_ClassicLevelTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_ClassicLevelTable>(buffer);
        return t;
    }//DeepCopy
}
