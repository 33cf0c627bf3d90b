 /*
  * Reads the McTitle text table from Unity Resources into LD_McTitleTable objects keyed by Index,
  * with a mix of int and string columns. Init loads the text asset and splits it into lines,
  * RyTxtUtility converts them into per-row cell lists, and CreateEntity maps each list by
  * position. ToTxt serializes one object back to an '='-joined line in the same column order, and
  * DeepCopy produces an independent clone via RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-McTitle表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_McTitleTable : IRyDeepCopyLocalData<LD_McTitleTable>
{
    /// <summary>
    /// Nine columns, matching indices 0 to 8 in CreateEntity and the nine fields ToTxt writes.
    /// </summary>
    private static int _columnCount = 9;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McTitle.xlsx";

    private static string _txtFilePath = "localdataList/LD_McTitleTable";


    public int Index;
    public string TitleName; 
    public int RequireExp; 
    public string McAwardCN; 
    public string McAwardENG; 
    public int Gold; 
    public int Intellect; 
    public int Stamina; 
    public string ExtraAward; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Changes the static path, so the new value holds for every instance.
        set
        {
            localDataExcelFilePath = value; 
        }
    }
    public string TxtFilePath
    {
        get
        {
            return _txtFilePath;
        }
    }
    /// <summary>
    /// Cells 0, 2, 5, 6 and 7 go through Convert.ToInt32, which throws FormatException on
    /// non-numeric text and OverflowException beyond the int range; the rest are kept as strings.
    /// </summary>
    public LD_McTitleTable CreateEntity(List<string> row)
    {
        return new LD_McTitleTable
        {
			Index = Convert.ToInt32(row[0]),
			TitleName = row[1],
			RequireExp = Convert.ToInt32(row[2]),
			McAwardCN = row[3],
			McAwardENG = row[4],
			Gold = Convert.ToInt32(row[5]),
			Intellect = Convert.ToInt32(row[6]),
			Stamina = Convert.ToInt32(row[7]),
			ExtraAward = row[8],
        };

    }
    /// <summary>
    /// A null argument selects the default resource path; CreateEntity uses no instance state, so
    /// any instance can load the whole table.
    /// </summary>
    public List<LD_McTitleTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Splits on each newline character separately; under a two-character newline a CRLF pair
        // yields an empty entry between rows.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_McTitleTable> entityList = new List<LD_McTitleTable>();
        // Builds one entity per converted row, keeping row order.
        for (int i = 0; i < ConvertDataTable.Count; i++)
        {
            var entity = this.CreateEntity(ConvertDataTable[i]);
            entityList.Add(entity);
        }
        return entityList;
    }

    public string ToTxt()
    {
        string temp = string.Empty;
        temp += this.Index + "=";
        temp += this.TitleName + "=";
        temp += this.RequireExp + "=";
        temp += this.McAwardCN + "=";
        temp += this.McAwardENG + "=";
        temp += this.Gold + "=";
        temp += this.Intellect + "=";
        temp += this.Stamina + "=";
        temp += this.ExtraAward + "=";
        // Strips the trailing '=', e.g. Index 1, "a", 100, "b", "c", 5, 6, 7, "d" gives
        // "1=a=100=b=c=5=6=7=d".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Round-trips through serialized bytes so the result is a distinct object with equal field
    /// values.
    /// </summary>
    public LD_McTitleTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_McTitleTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McTitleTable>(bytes);
        return newClass;
    }
}
