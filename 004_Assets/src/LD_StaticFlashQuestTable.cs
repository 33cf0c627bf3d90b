 /*
  * Reads the StaticFlashQuest text table from Unity Resources into LD_StaticFlashQuestTable
  * objects, each holding an Id, two strings and four int award values. Init loads the text asset
  * and splits it into lines. RyTxtUtility converts those lines to per-row cell lists, and
  * CreateEntity maps each list by position. ToTxt rebuilds one '='-separated line from an object
  * in the same column order, and DeepCopy clones an object through RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-StaticFlashQuest表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_StaticFlashQuestTable : IRyDeepCopyLocalData<LD_StaticFlashQuestTable>
{
    /// <summary>
    /// Seven columns, matching indices 0 to 6 in CreateEntity.
    /// </summary>
    private static int _columnCount = 7;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/StaticFlashQuest.xlsx";

    private static string _txtFilePath = "localdataList/LD_StaticFlashQuestTable";


    public int Id;
    public string Desc; 
    public string EnumType; 
    public int ExpAward; 
    public int GoldAward; 
    public int IntellectAward; 
    public int StaminaAward; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Updates a static field, so the change is visible from every instance.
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
    /// Cells 0 and 3 to 6 are parsed with Convert.ToInt32: non-numeric text throws FormatException
    /// and values past the int range throw OverflowException.
    /// </summary>
    public LD_StaticFlashQuestTable CreateEntity(List<string> row)
    {
        return new LD_StaticFlashQuestTable
        {
			Id = Convert.ToInt32(row[0]),
			Desc = row[1],
			EnumType = row[2],
			ExpAward = Convert.ToInt32(row[3]),
			GoldAward = Convert.ToInt32(row[4]),
			IntellectAward = Convert.ToInt32(row[5]),
			StaminaAward = Convert.ToInt32(row[6]),
        };

    }
    /// <summary>
    /// A null argument selects the built-in resource path; the instance only supplies CreateEntity,
    /// which ignores its own fields.
    /// </summary>
    public List<LD_StaticFlashQuestTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // If the resource is missing, Resources.Load returns null and reading .text throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Splitting on each newline character leaves empty entries between CRLF rows when the
        // newline is two characters.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_StaticFlashQuestTable> entityList = new List<LD_StaticFlashQuestTable>();
        // One entity per converted row, in row order.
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
        temp += this.Id + "=";
        temp += this.Desc + "=";
        temp += this.EnumType + "=";
        temp += this.ExpAward + "=";
        temp += this.GoldAward + "=";
        temp += this.IntellectAward + "=";
        temp += this.StaminaAward + "=";
        // Cuts the trailing '=', e.g. Id 3, "d", "T", 10, 20, 1, 2 gives "3=d=T=10=20=1=2".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Returns a distinct instance recreated from serialized bytes.
    /// </summary>
    public LD_StaticFlashQuestTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_StaticFlashQuestTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_StaticFlashQuestTable>(bytes);
        return newClass;
    }
}
