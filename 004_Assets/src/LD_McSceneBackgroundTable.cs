 /*
  * Loads the McSceneBackground text table from Unity Resources into LD_McSceneBackgroundTable
  * objects. Each object holds two int ids, an asset name, three position floats, two scale floats
  * and a texture name. Init splits the text asset into lines and lets RyTxtUtility turn them into
  * cell lists. It then feeds each list to CreateEntity, so the cell order in the text must follow
  * the index order CreateEntity uses. ToTxt writes one object back as '='-separated text, and
  * DeepCopy clones it by serializing and deserializing.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-McSceneBackground表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_McSceneBackgroundTable : IRyDeepCopyLocalData<LD_McSceneBackgroundTable>
{
    /// <summary>
    /// Nine columns, read as indices 0 to 8 by CreateEntity.
    /// </summary>
    private static int _columnCount = 9;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/mc2/client/Assets/AssetMc/ExcelTable/LocalDataList/McSceneBackground.xlsx";

    private static string _txtFilePath = "localdataList/LD_McSceneBackgroundTable";


    public int id;
    public int SceneId; 
    public string AssetName; 
    public float pX; 
    public float pY; 
    public float pZ; 
    public float scaleX; 
    public float scaleY; 
    public string BackGroundTexture; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Writes a static field, so the new path is seen through every instance, not only this
        // one.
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
    /// Float cells are parsed with InvariantCulture, so "1.5" reads as 1.5 whatever the device
    /// locale is; the two int cells go through Convert.ToInt32 and throw FormatException on text
    /// like "2.0".
    /// </summary>
    public LD_McSceneBackgroundTable CreateEntity(List<string> row)
    {
        return new LD_McSceneBackgroundTable
        {
			id = Convert.ToInt32(row[0]),
			SceneId = Convert.ToInt32(row[1]),
			AssetName = row[2],
			pX = float.Parse(row[3].ToString(), System.Globalization.CultureInfo.InvariantCulture),
			pY = float.Parse(row[4].ToString(), System.Globalization.CultureInfo.InvariantCulture),
			pZ = float.Parse(row[5].ToString(), System.Globalization.CultureInfo.InvariantCulture),
			scaleX = float.Parse(row[6].ToString(), System.Globalization.CultureInfo.InvariantCulture),
			scaleY = float.Parse(row[7].ToString(), System.Globalization.CultureInfo.InvariantCulture),
			BackGroundTexture = row[8],
        };

    }
    /// <summary>
    /// The instance is only used to reach CreateEntity, which touches no fields, so a freshly
    /// constructed object serves as the loader; a null path means the default resource path.
    /// </summary>
    public List<LD_McSceneBackgroundTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Environment.NewLine is "\r\n" on Windows, and splitting on its characters one by one
        // leaves an empty entry between CRLF rows there; the converter receives those entries too.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_McSceneBackgroundTable> entityList = new List<LD_McSceneBackgroundTable>();
        // Builds one entity per converted row, in order, so list position follows row order in the
        // text.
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
        temp += this.SceneId + "=";
        temp += this.AssetName + "=";
        temp += this.pX + "=";
        temp += this.pY + "=";
        temp += this.pZ + "=";
        temp += this.scaleX + "=";
        temp += this.scaleY + "=";
        temp += this.BackGroundTexture + "=";
        // Example: id 1, SceneId 2, "bg", 0, 1, 2, 1, 1, "t" yields "1=2=bg=0=1=2=1=1=t" once the
        // final '=' is removed.
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Returns a new instance rebuilt from serialized bytes, so later changes to the copy's fields
    /// leave this object unchanged.
    /// </summary>
    public LD_McSceneBackgroundTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_McSceneBackgroundTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_McSceneBackgroundTable>(bytes);
        return newClass;
    }
}
