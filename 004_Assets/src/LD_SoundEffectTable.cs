 /*
  * Maps one row of the SoundEffect local data table (Index, button name and sound effect name) to
  * an entity. Init reads the text asset from Resources, splits it into lines, turns them into rows
  * with RyTxtUtility and builds one entity per row with CreateEntity. ToTxt joins the fields with
  * = and DeepCopy clones an entity through serialization.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-SoundEffect表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_SoundEffectTable : IRyDeepCopyLocalData<LD_SoundEffectTable>
{
    private static int _columnCount = 3;
    /// <summary>
    /// Static, so the ExcelFilePath setter affects every instance.
    /// </summary>
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/NewMc2/client/Assets/AssetMc/ExcelTable/LocalDataList/SoundEffect.xlsx";

    private static string _txtFilePath = "localdataList/LD_SoundEffectTable";


    public int Index;
    public string ButtonName; 
    public string SoundEffectName; 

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
    /// Needs three cells per row, and a non-numeric first cell makes Convert.ToInt32 throw.
    /// </summary>
    public LD_SoundEffectTable CreateEntity(List<string> row)
    {
        return new LD_SoundEffectTable
        {
			Index = Convert.ToInt32(row[0]),
			ButtonName = row[1],
			SoundEffectName = row[2],
        };

    }
    public List<LD_SoundEffectTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // If no asset exists at this path, Resources.Load returns null and the cast throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // The split treats each newline character separately, so CR LF endings leave empty
        // entries.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_SoundEffectTable> entityList = new List<LD_SoundEffectTable>();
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
        temp += this.ButtonName + "=";
        temp += this.SoundEffectName + "=";
        // Drops the final =, e.g. 2, ok and click give 2=ok=click.
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    public LD_SoundEffectTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_SoundEffectTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_SoundEffectTable>(bytes);
        return newClass;
    }
}
