/*
 * Holds one file's name, size and MD5 string; the second constructor fills them from a single
 * "name=size=md5" entry split on '='.
 */
using System;

public class AssetBundleDetailSingleForServer
{
    public int FileSize;
    public string Md5;

    public string FileName;

    public AssetBundleDetailSingleForServer()
    {

    }

    public AssetBundleDetailSingleForServer(string fullString)
    {
        string[] strArray = fullString.Split('=');
        FileName = strArray[0];
        // The size part must be an integer string, since Convert.ToInt32 throws on anything else.
        FileSize = Convert.ToInt32(strArray[1]);
        Md5 = strArray[2];
    }
}
