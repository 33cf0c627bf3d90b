 /*
  * Loads the McWrongControlTips text table from Unity Resources into LD_McWrongControlTipsTable
  * objects, each with an int Id and three strings. Init reads the text asset and breaks it into
  * lines, RyTxtUtility turns them into per-row cell lists, and CreateEntity builds one object per
  * row by cell position. ToTxt writes an object back as '='-separated fields in the same order,
  * and DeepCopy clones one through RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-McWrongControlTips表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_McWrongControlTipsTable : IRyDeepCopyLocalData<LD_McWrongControlTipsTable>
{
    /// <summary>
    /// Four columns, read as indices 0 to 3.
    /// </summary>
    private static int _columnCount = 4;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McWrongControlTips.xlsx";

    private static string _txtFilePath = "localdataList/LD_McWrongControlTipsTable";


    public int Id;
    public string Mc; 
    public string Key; 
    public string TipsDesc; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Assigns a static field, which is shared by all instances.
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
    /// Only Id is converted; a non-numeric first cell throws FormatException, and a row shorter
    /// than four cells throws ArgumentOutOfRangeException.
    /// </summary>
    public LD_McWrongControlTipsTable CreateEntity(List<string> row)
    {
        return new LD_McWrongControlTipsTable
        {
			Id = Convert.ToInt32(row[0]),
			Mc = row[1],
			Key = row[2],
			TipsDesc = row[3],
        };

    }
    /// <summary>
    /// Falls back to the static resource path when given null; CreateEntity reads no fields, so the
    /// calling instance's own values never affect the result.
    /// </summary>
    public List<LD_McWrongControlTipsTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // Resources.Load yields null when no asset exists at the path, and .text on that null
        // throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Each newline character is a separate separator, so "\r\n" produces an extra empty entry
        // between rows.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_McWrongControlTipsTable> entityList = new List<LD_McWrongControlTipsTable>();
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
        temp += this.Mc + "=";
        temp += this.Key + "=";
        temp += this.TipsDesc + "=";
        // Drops the last '=', e.g. Id 4 with "m", "k", "tip" gives "4=m=k=tip".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Returns a new object rebuilt from bytes; changing it does not touch this one.
    /// </summary>
    public LD_McWrongControlTipsTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_McWrongControlTipsTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McWrongControlTipsTable>(bytes);
        return newClass;
    }
}
