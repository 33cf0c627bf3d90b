/*
 * Loads the McAllParts local data into records of an int id, six strings and two ints, and writes
 * a record back as an '='-joined line in the same column order. Init reads a TextAsset from
 * Resources, passes its lines through RyTxtUtility and calls CreateEntity on each cell row.
 * DeepCopy makes a separate record by serializing and deserializing this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_McAllPartsTable :IRyDeepCopyLocalData<LD_McAllPartsTable> 
	{ 
		public int id; //id
		public string McName; //MC姓名
		public string DragRotatePart; //拖动部分，需要往内拉的格子（不用，整体该滚就滚）
		public string PositionPart; //位置固定区块
		public string OtherFacePart; //其他外表面区块
		public string SkinPart; //推动区块
		public string Core; //核心区块
		public int InitRotateSpeed; //是否旋转的值
		public int RotateSpeed; //转速等级
		static int _columnCount = 9; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McAllParts.xlsx";
		static string _txtFilePath = "localdataList/LD_McAllPartsTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_McAllPartsTable CreateEntity(List<string> row)
		{
		 // Needs at least nine cells. Cells 0, 7 and 8 are converted to int, throwing
		 // FormatException on non-numeric text, and cells 1 to 6 are taken as strings.
		 return new LD_McAllPartsTable(){
       id= Convert.ToInt32(row[0]),
       McName= row[1],
       DragRotatePart= row[2],
       PositionPart= row[3],
       OtherFacePart= row[4],
       SkinPart= row[5],
       Core= row[6],
       InitRotateSpeed= Convert.ToInt32(row[7]),
       RotateSpeed= Convert.ToInt32(row[8])
		 };
		}//CreateEntity

		public List<LD_McAllPartsTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            // A path with no TextAsset behind it makes the cast null, and reading .text then
            // throws NullReferenceException.
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_McAllPartsTable> returnList = new List<LD_McAllPartsTable> ();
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
			txt += McName+"=";
			txt += DragRotatePart+"=";
			txt += PositionPart+"=";
			txt += OtherFacePart+"=";
			txt += SkinPart+"=";
			txt += Core+"=";
			txt += InitRotateSpeed+"=";
			txt += RotateSpeed+"=";
			// Removing the last '=' leaves nine fields and eight separators, for example
			// 1=a=b=c=d=e=f=0=2.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_McAllPartsTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McAllPartsTable>(buffer);
        return t;
    }//DeepCopy
}
