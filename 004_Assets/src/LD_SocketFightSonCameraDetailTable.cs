 /*
  * Loads the SocketFightSonCameraDetail text table from Unity Resources into
  * LD_SocketFightSonCameraDetailTable objects with an int id, a name string and an int Zdistance.
  * Init reads and splits the text asset and passes the lines to RyTxtUtility for cell conversion.
  * It then maps each resulting row through CreateEntity by cell position. ToTxt joins the three
  * fields with '=', and DeepCopy clones an object via RySerializeUtility.
  */
 using System.Collections.Generic;
using System;
using System.Linq;
using Rycommon.Utility;
using Rycommon.LocalData;
using UnityEngine;
 //功能说明:本地数据读取的实体类—-SocketFightSonCameraDetail表
 //主要功能:生成对表中数据的操作的LocalData类
[Serializable]
public class LD_SocketFightSonCameraDetailTable : IRyDeepCopyLocalData<LD_SocketFightSonCameraDetailTable>
{
    /// <summary>
    /// Three columns, indices 0 to 2 in CreateEntity.
    /// </summary>
    private static int _columnCount = 3;
    private static string localDataExcelFilePath = "C:/Users/devuser/Desktop/mc2/client/Assets/AssetMc/ExcelTable/LocalDataList/SocketFightSonCameraDetail.xlsx";

    private static string _txtFilePath = "localdataList/LD_SocketFightSonCameraDetailTable";


    public int id;
    public string McName; 
    public int Zdistance; 

    public string ExcelFilePath
    {
        get
        { 
            return localDataExcelFilePath; 
        }
        // Static backing field: the value set here is what every instance returns.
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
    /// Both int cells use Convert.ToInt32, so a Zdistance written with a decimal point such as
    /// "2.5" throws FormatException instead of rounding.
    /// </summary>
    public LD_SocketFightSonCameraDetailTable CreateEntity(List<string> row)
    {
        return new LD_SocketFightSonCameraDetailTable
        {
			id = Convert.ToInt32(row[0]),
			McName = row[1],
			Zdistance = Convert.ToInt32(row[2]),
        };

    }
    /// <summary>
    /// Uses the default resource path when none is passed; any instance can act as the loader,
    /// since CreateEntity keeps no state.
    /// </summary>
    public List<LD_SocketFightSonCameraDetailTable> Init(string txtFilePath = null)
    {
        if (txtFilePath == null)
        {
            txtFilePath = _txtFilePath;
        }
        // With no asset at the path, Resources.Load returns null and the .text read throws.
        string locaDataTxt = ((TextAsset)Resources.Load(txtFilePath)).text;
        // Splits on "\r" and "\n" individually under a Windows newline, so a CRLF pair leaves an
        // empty entry between rows.
        var localDataRowStringList = locaDataTxt.Split(Environment.NewLine.ToCharArray()).ToList();
        var ConvertDataTable = RyTxtUtility.Instance.ConvertLocalDataTxt(localDataRowStringList, true);
        List<LD_SocketFightSonCameraDetailTable> entityList = new List<LD_SocketFightSonCameraDetailTable>();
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
        temp += this.McName + "=";
        temp += this.Zdistance + "=";
        // Removes the extra '=' after the last field, e.g. id 1, "cam", 10 gives "1=cam=10".
        temp=temp.Remove(temp.Length-1);
        return temp;
    }
    /// <summary>
    /// Builds the copy from serialized bytes, so it is a separate object with the same field
    /// values.
    /// </summary>
    public LD_SocketFightSonCameraDetailTable DeepCopy()
    {
        byte[] bytes = RySerializeUtility.Instance.CSharp_Serialize(this);
        LD_SocketFightSonCameraDetailTable newClass = RySerializeUtility.Instance.CSharp_DeSerialize<LD_SocketFightSonCameraDetailTable>(bytes);
        return newClass;
    }
}
