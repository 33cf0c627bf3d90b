/*
 * Loads the McDetail local data into records of four ints and four strings and writes each record
 * back as an '='-joined line. Init reads a TextAsset from Resources at the given or default path,
 * lets RyTxtUtility turn its lines into cell rows, and builds one record per row through
 * CreateEntity. DeepCopy returns a new record deserialized from this one's bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_McDetailTable :IRyDeepCopyLocalData<LD_McDetailTable> 
	{ 
		public int id; //id
		public string McAssestName; //mcAsset名字
		public string NameCHN; //昵称中文
		public int RotationgPreDrag; //创建时滚动角度列表
		public int RotationPreLevel; //该Mc生成上限
		public string AllowColor; //允许颜色
		public string AllowCorner; //允许角落
		public int OrderIndex; //排序
		static int _columnCount = 8; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McDetail.xlsx";
		static string _txtFilePath = "localdataList/LD_McDetailTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_McDetailTable CreateEntity(List<string> row)
		{
		 // Cells 0, 3, 4 and 7 go through Convert.ToInt32. It returns 0 for a null cell but throws
		 // FormatException for empty or non-numeric text.
		 return new LD_McDetailTable(){
       id= Convert.ToInt32(row[0]),
       McAssestName= row[1],
       NameCHN= row[2],
       RotationgPreDrag= Convert.ToInt32(row[3]),
       RotationPreLevel= Convert.ToInt32(row[4]),
       AllowColor= row[5],
       AllowCorner= row[6],
       OrderIndex= Convert.ToInt32(row[7])
		 };
		}//CreateEntity

		public List<LD_McDetailTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            // Throws NullReferenceException when no TextAsset exists at the path, since the cast
            // then yields null.
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_McDetailTable> returnList = new List<LD_McDetailTable> ();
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
			txt += McAssestName+"=";
			txt += NameCHN+"=";
			txt += RotationgPreDrag+"=";
			txt += RotationPreLevel+"=";
			txt += AllowColor+"=";
			txt += AllowCorner+"=";
			txt += OrderIndex+"=";
			// For id 3, names a and b, 90, 2, colors c, corners d and order 1, the result is
			// 3=a=b=90=2=c=d=1.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_McDetailTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McDetailTable>(buffer);
        return t;
    }//DeepCopy
}
