 /*
  * Reads the McSkin text table from Unity Resources into LD_McSkinTable objects, each with one int
  * id and three string columns, and writes single objects back as text. Init loads and splits the
  * asset, RyTxtUtility converts the lines into per-row cell lists, and CreateEntity maps each list
  * by position. ToTxt joins the four fields with '=', and DeepCopy clones an object through
  * RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-McSkin表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_McSkinTable : IRyDeepCopyLocalData<LD_McSkinTable>
{
    /// <summary>
    /// Four columns, indices 0 to 3 in CreateEntity.
    /// </summary>
    private static int _columnCount = 4;
    private static string localDataExcelFilePath = "C:/Users/Administrator/Desktop/mcroot/Assets/AssetMc/ExcelTable/LocalDataList/McSkin.xlsx";

    private static string _txtFilePath = "localdataList/LD_McSkinTable";


    public int id;
    public string McAssets; 
    public string SkinName; 
    public string TextureList; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Static backing field: a set here applies to all instances.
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
    /// Only cell 0 is converted; cells 1 to 3 are stored unchanged, and a row shorter than four
    /// cells throws ArgumentOutOfRangeException.
    /// </summary>
    public LD_McSkinTable CreateEntity(List<string> row)
    {
        return new LD_McSkinTable
        {
			id = Convert.ToInt32(row[0]),
			McAssets = row[1],
			SkinName = row[2],
			TextureList = row[3],
        };

    }
    public List<LD_McSkinTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // A missing resource makes Resources.Load return null, so the .text access throws before
        // any rows are read.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_McSkinTable> entityList = new List<LD_McSkinTable>();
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
        temp += this.McAssets + "=";
        temp += this.SkinName + "=";
        temp += this.TextureList + "=";
        // Removes the extra '=' after the last field, e.g. id 2 with "m", "s", "t" gives
        // "2=m=s=t".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// The copy is a separate object; the static path fields are not per-instance and stay shared.
    /// </summary>
    public LD_McSkinTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_McSkinTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McSkinTable>(bytes);
        return newClass;
    }
}
