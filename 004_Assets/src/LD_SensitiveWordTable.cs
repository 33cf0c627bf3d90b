 /*
  * Maps one row of the SensitiveWord local data table, Index and the word, to an entity. Init
  * reads the text asset from Resources, splits it into lines, turns them into rows with
  * RyTxtUtility and builds one entity per row with CreateEntity. ToTxt joins the fields with = and
  * DeepCopy clones an entity by serializing and deserializing it.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-SensitiveWord表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_SensitiveWordTable : IRyDeepCopyLocalData<LD_SensitiveWordTable>
{
    private static int _columnCount = 2;
    /// <summary>
    /// Static, so setting ExcelFilePath on one instance changes it for all.
    /// </summary>
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/SensitiveWord.xlsx";

    private static string _txtFilePath = "localdataList/LD_SensitiveWordTable";


    public int Index;
    public string SensitiveWord; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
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
    /// Each row needs at least two cells, and a non-numeric first cell makes Convert.ToInt32 throw.
    /// </summary>
    public LD_SensitiveWordTable CreateEntity(List<string> row)
    {
        return new LD_SensitiveWordTable
        {
			Index = Convert.ToInt32(row[0]),
			SensitiveWord = row[1],
        };

    }
    public List<LD_SensitiveWordTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // Resources.Load returns null for a missing asset, and the cast then throws here.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Every character of Environment.NewLine is its own separator, so CR LF endings produce
        // empty entries between lines.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_SensitiveWordTable> entityList = new List<LD_SensitiveWordTable>();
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
        temp += this.SensitiveWord + "=";
        // Removes the last =, e.g. Index 3 and word abc give 3=abc.
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    public LD_SensitiveWordTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_SensitiveWordTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_SensitiveWordTable>(bytes);
        return newClass;
    }
}
