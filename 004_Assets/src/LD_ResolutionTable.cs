 /*
  * Maps one row of the Resolution local data table, which has only an Index column, to an entity.
  * Init reads the text asset from Resources, splits it into lines, turns them into rows with
  * RyTxtUtility and builds one entity per row with CreateEntity. ToTxt writes an entity back as
  * text, and DeepCopy clones it by serializing and deserializing.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-Resolution表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_ResolutionTable : IRyDeepCopyLocalData<LD_ResolutionTable>
{
    private static int _columnCount = 1;
    /// <summary>
    /// Static, so the ExcelFilePath setter changes it for every instance.
    /// </summary>
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/Resolution.xlsx";

    private static string _txtFilePath = "localdataList/LD_ResolutionTable";


    public int Index;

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
    /// Convert.ToInt32 throws on a non-numeric Index cell.
    /// </summary>
    public LD_ResolutionTable CreateEntity(List<string> row)
    {
        return new LD_ResolutionTable
        {
			Index = Convert.ToInt32(row[0]),
        };

    }
    public List<LD_ResolutionTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // A missing asset makes Resources.Load return null, and this line then throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Each character of Environment.NewLine separates on its own, so a CR LF pair leaves an
        // empty entry between lines.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_ResolutionTable> entityList = new List<LD_ResolutionTable>();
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
        // Drops the trailing separator: Index 7 gives 7= and then 7.
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    public LD_ResolutionTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_ResolutionTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_ResolutionTable>(bytes);
        return newClass;
    }
}
