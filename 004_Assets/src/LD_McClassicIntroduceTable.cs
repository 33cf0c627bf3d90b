/*
 * Turns rows of the McClassicIntroduce local data text into records of two ints and five strings,
 * and turns a record back into an '='-joined line in column order. Init uses the class default
 * Resources path when given null, loads the TextAsset, has RyTxtUtility split lines into cells,
 * and adds one CreateEntity result per row. DeepCopy rebuilds a record from its serialized bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.LocalData;
using Rycommon.Utility;
using UnityEngine;


	[Serializable] 
	public class LD_McClassicIntroduceTable :IRyDeepCopyLocalData<LD_McClassicIntroduceTable> 
	{ 
		public int Id; //id
		public string McName; //Mc昵称
		public string Structure; //格子数
		public string ControlDesc; //操作说明
		public int Diffculty; //关卡难度
		public string ExtraDescChn; //额外说明中文
		public string ExtraDescEng; //额外说明英文
		static int _columnCount = 7; 
		public string ExcelFilePath{get{return localDataExcelFilePath;}set{localDataExcelFilePath = value;} }
		static string localDataExcelFilePath="C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McClassicIntroduce.xlsx";
		static string _txtFilePath = "localdataList/LD_McClassicIntroduceTable";
		public string TxtFilePath{get{return _txtFilePath;}}
		public LD_McClassicIntroduceTable CreateEntity(List<string> row)
		{
		 // Only cells 0 and 4 are numeric and go through Convert.ToInt32. Cells 1, 2, 3, 5 and 6
		 // are copied as strings, and a row with fewer than seven cells throws.
		 return new LD_McClassicIntroduceTable(){
       Id= Convert.ToInt32(row[0]),
       McName= row[1],
       Structure= row[2],
       ControlDesc= row[3],
       Diffculty= Convert.ToInt32(row[4]),
       ExtraDescChn= row[5],
       ExtraDescEng= row[6]
		 };
		}//CreateEntity

		public List<LD_McClassicIntroduceTable> Init(string txtFilePath = null)
		{
			if (txtFilePath == null)
			{
				txtFilePath = _txtFilePath;
			}
            string txt = (Resources.Load(txtFilePath) as TextAsset).text;
            // Splitting on each newline character separately can leave empty strings between
            // lines, and they are passed to ConvertLocalDataTxt as they are.
            List<string> allRows = txt.Split(Environment.NewLine.ToCharArray()).ToList();
            List<List<string>> allrowContents = RyTxtUtility.Instance.ConvertLocalDataTxt(allRows, true);
            List<LD_McClassicIntroduceTable> returnList = new List<LD_McClassicIntroduceTable> ();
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
			txt += McName+"=";
			txt += Structure+"=";
			txt += ControlDesc+"=";
			txt += Diffculty+"=";
			txt += ExtraDescChn+"=";
			txt += ExtraDescEng+"=";
			txt = txt.Remove(txt.Length - 1);
			return txt;
		}//ToTxt

    public LD_McClassicIntroduceTable DeepCopy()
    {
        byte[] buffer = RySerializeUtility.Instance.CSharp_Serialize(this);
        var t = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McClassicIntroduceTable>(buffer);
        return t;
    }//DeepCopy
}
