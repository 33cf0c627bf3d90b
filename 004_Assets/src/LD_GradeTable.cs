/*
 * Holds one row of the Grade local data: an int id, a string, a float and an int. Init builds the
 * full list from a Resources text asset through RyTxtUtility and CreateEntity, ToTxt writes a
 * record as an '='-joined line, and DeepCopy clones a record through a serialize and deserialize
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_GradeTable :IRyDeepCopyLocalData<LD_GradeTable> 
	{ 
		public int Id; //gradeid
		public string Grade; //test1评级
		public float ScaleRange; //占比
		public int DoorSill; //关卡门槛
		static int _columnCount = 4; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/mc2/client/Assets/AssetMc/ExcelTable/LocalDataList/Grade.xlsx";
		static string _txtFilePath = "localdataList/LD_GradeTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_GradeTable CreateEntity(List<string> row)
		{
		 // ScaleRange parses with the invariant culture, so the cell needs '.' as its decimal
		 // separator whatever the device locale is. A row that is too short throws
		 // ArgumentOutOfRangeException.
		 return new LD_GradeTable(){
       Id= Convert.ToInt32(row[0]),
       Grade= row[1],
       ScaleRange= float.Parse(row[2].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       DoorSill= Convert.ToInt32(row[3])
		 };
		}//CreateEntity

		public List<LD_GradeTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            // If no TextAsset exists at the path, the cast gives null and reading .text throws
            // NullReferenceException.
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_GradeTable> returnList = new List<LD_GradeTable> ();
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
			txt += Grade+"=";
			txt += ScaleRange+"=";
			txt += DoorSill+"=";
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_GradeTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_GradeTable>(buffer);
        return t;
    }//DeepCopy
}
