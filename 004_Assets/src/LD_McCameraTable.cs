/*
 * Maps rows of the McCamera local data text to records of ints, a string and seven floats, and
 * maps records back to '='-joined lines. Init loads the text asset from Resources, splits it into
 * lines, gets cell rows from RyTxtUtility and turns each into a record with CreateEntity. ToTxt
 * writes fields in the order CreateEntity reads them, and DeepCopy clones a record via a serialize
 * and deserialize round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_McCameraTable :IRyDeepCopyLocalData<LD_McCameraTable> 
	{ 
		public int id; //id
		public int SceneId; //场景ID
		public string McName; //McName
		public float pX; //X
		public float pY; //Y
		public float pZ; //Z
		public float rX; //X
		public float rY; //Y
		public float rZ; //Z
		public float Size; //摄像机大小
		public int IsCameraOrthographic; //是正交还是投影
		static int _columnCount = 11; 
		/// <summary>
		/// The setter writes a static field shared by all instances of the class.
		/// </summary>
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/mc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McCamera.xlsx";
		static string _txtFilePath = "localdataList/LD_McCameraTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_McCameraTable CreateEntity(List<string> row)
		{
		 // Cells 3 to 9 parse as floats with the invariant culture, so 1.5 reads as 1.5 on any
		 // device locale. Cells 0, 1 and 10 use Convert.ToInt32, and cell 2 stays a string.
		 return new LD_McCameraTable(){
       id= Convert.ToInt32(row[0]),
       SceneId= Convert.ToInt32(row[1]),
       McName= row[2],
       pX= float.Parse(row[3].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       pY= float.Parse(row[4].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       pZ= float.Parse(row[5].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       rX= float.Parse(row[6].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       rY= float.Parse(row[7].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       rZ= float.Parse(row[8].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       Size= float.Parse(row[9].ToString(), System.Globalization.CultureInfo.InvariantCulture),
       IsCameraOrthographic= Convert.ToInt32(row[10])
		 };
		}//CreateEntity

		public List<LD_McCameraTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            // A path with no TextAsset behind it makes the cast null, so this line throws
            // NullReferenceException.
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_McCameraTable> returnList = new List<LD_McCameraTable> ();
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
			txt += SceneId+"=";
			txt += McName+"=";
			txt += pX+"=";
			txt += pY+"=";
			txt += pZ+"=";
			txt += rX+"=";
			txt += rY+"=";
			txt += rZ+"=";
			txt += Size+"=";
			txt += IsCameraOrthographic+"=";
			// Drops the trailing '=', so the line holds eleven fields and ends with
			// IsCameraOrthographic.
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_McCameraTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McCameraTable>(buffer);
        return t;
    }//DeepCopy
}
