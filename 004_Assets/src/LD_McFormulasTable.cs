 /*
  * Loads the McFormulas text table from Unity Resources and turns each row into an
  * LD_McFormulasTable object with one int key and six string columns. Init reads the asset and
  * splits it into lines. RyTxtUtility then turns the lines into per-row cell lists, and
  * CreateEntity maps each list by position, so column order in the text must match the indices
  * CreateEntity reads. ToTxt goes the other way, joining one object's fields with '=' separators.
  * DeepCopy clones an object through RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-McFormulas表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_McFormulasTable : IRyDeepCopyLocalData<LD_McFormulasTable>
{
    /// <summary>
    /// Seven columns, matching the indices 0 to 6 that CreateEntity reads.
    /// </summary>
    private static int _columnCount = 7;
    private static string localDataExcelFilePath = "C:/Users/Administrator/Desktop/mcroot/Assets/AssetMc/ExcelTable/LocalDataList/McFormulas.xlsx";

    private static string _txtFilePath = "localdataList/LD_McFormulasTable";


    public int id;
    public string AssetsName; 
    public string Desc; 
    public string Synopsis; 
    public string Title; 
    public string SolvePath; 
    public string MaterialsChange; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // The backing field is static, so setting this on any instance changes the path that every
        // instance reports.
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
    /// Reads cells strictly by position: a row with fewer than seven cells throws
    /// ArgumentOutOfRangeException, and a non-numeric first cell makes Convert.ToInt32 throw
    /// FormatException.
    /// </summary>
    public LD_McFormulasTable CreateEntity(List<string> row)
    {
        return new LD_McFormulasTable
        {
			id = Convert.ToInt32(row[0]),
			AssetsName = row[1],
			Desc = row[2],
			Synopsis = row[3],
			Title = row[4],
			SolvePath = row[5],
			MaterialsChange = row[6],
        };

    }
    /// <summary>
    /// Works from any instance, because CreateEntity reads no instance state; a null argument falls
    /// back to the static resource path, which carries no file extension, as Resources.Load
    /// expects.
    /// </summary>
    public List<LD_McFormulasTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // Resources.Load returns null for a missing asset, and reading .text on that null then
        // throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_McFormulasTable> entityList = new List<LD_McFormulasTable>();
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
        temp += this.id + "=";
        temp += this.AssetsName + "=";
        temp += this.Desc + "=";
        temp += this.Synopsis + "=";
        temp += this.Title + "=";
        temp += this.SolvePath + "=";
        temp += this.MaterialsChange + "=";
        // Drops the trailing '=' left by the last field, e.g. id 5 with strings a to f gives
        // "5=a=b=c=d=e=f".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    public LD_McFormulasTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_McFormulasTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McFormulasTable>(bytes);
        return newClass;
    }
}
