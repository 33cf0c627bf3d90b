 /*
  * Loads the StaticItem text table from Unity Resources into LD_StaticItemTable objects of ten
  * columns: three ints (ID, TimeLimitType, IsFreeUse) and seven strings. Init reads the text asset
  * and splits it into lines, RyTxtUtility converts them into per-row cell lists, and CreateEntity
  * builds one object per row by cell position. ToTxt writes an object back as an '='-joined line
  * in that same column order, and DeepCopy clones it through RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-StaticItem表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_StaticItemTable : IRyDeepCopyLocalData<LD_StaticItemTable>
{
    /// <summary>
    /// Ten columns, matching indices 0 to 9 in CreateEntity and the ten fields ToTxt writes.
    /// </summary>
    private static int _columnCount = 10;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/StaticItem.xlsx";

    private static string _txtFilePath = "localdataList/LD_StaticItemTable";


    public int ID;
    public string ItemType; 
    public string Name; 
    public string Desc; 
    public int TimeLimitType; 
    public string TimeLimit; 
    public string Mc; 
    public string ItemExtra; 
    public string Image; 
    public int IsFreeUse; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Static backing field: the assigned path is shared by all instances.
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
    /// Cells 0, 4 and 9 go through Convert.ToInt32 and throw FormatException on non-numeric text;
    /// the other seven, including TimeLimit, stay strings, and a row shorter than ten cells throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public LD_StaticItemTable CreateEntity(List<string> row)
    {
        return new LD_StaticItemTable
        {
			ID = Convert.ToInt32(row[0]),
			ItemType = row[1],
			Name = row[2],
			Desc = row[3],
			TimeLimitType = Convert.ToInt32(row[4]),
			TimeLimit = row[5],
			Mc = row[6],
			ItemExtra = row[7],
			Image = row[8],
			IsFreeUse = Convert.ToInt32(row[9]),
        };

    }
    /// <summary>
    /// Null falls back to the default resource path; the calling instance is only a route to
    /// CreateEntity, whose output never depends on that instance's fields.
    /// </summary>
    public List<LD_StaticItemTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // Resources.Load returns null for a path with no asset, so .text then throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Splits on each newline character, so a Windows CRLF pair leaves an empty entry between
        // rows.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_StaticItemTable> entityList = new List<LD_StaticItemTable>();
        // Produces one entity per converted row, in order.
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
        temp += this.ID + "=";
        temp += this.ItemType + "=";
        temp += this.Name + "=";
        temp += this.Desc + "=";
        temp += this.TimeLimitType + "=";
        temp += this.TimeLimit + "=";
        temp += this.Mc + "=";
        temp += this.ItemExtra + "=";
        temp += this.Image + "=";
        temp += this.IsFreeUse + "=";
        // Drops the trailing '=', e.g. ID 1, "t", "n", "d", 0, "", "m", "x", "i", 1 gives
        // "1=t=n=d=0==m=x=i=1", where the empty TimeLimit leaves two '=' side by side.
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Returns a separate object rebuilt from serialized bytes, so editing the copy leaves this
    /// entry unchanged.
    /// </summary>
    public LD_StaticItemTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_StaticItemTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_StaticItemTable>(bytes);
        return newClass;
    }
}
