/*
 * Builds one runtime configuration per thread on first use. The defaults text in Resources is
 * parsed first. If a sandbox copy exists, only the player fields (last login data, language,
 * volumes, tokens, login type) are copied over from it. The result sits in RtConfig. SetToFrame
 * hands the instance to RyAbsFrame once, SaveChangeToSanbox writes the whole config back, and
 * GetServerUrl picks an address by ServerType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rycommon.Frame;
using Rycommon.Utility;
using UnityEngine;
using Velmelor.Enum;
using Velmelor.Frame;

/// <summary>
/// 运行时配置器：从 Resources 的 LocalData/Txt/U3dRuntimeConfig.txt 读入配置，
/// 玩家改动过的项（上次登录、语言、音量）保存在沙箱 persistentDataPath/U3dRuntimeConfig.txt 并在启动时覆盖
/// </summary>
public sealed class U3dRunTimeConfiger : IRyConfiger
{
    private const string CONFIG_NAME = "U3dRuntimeConfig";

    /// <summary>
    /// [ThreadStatic] gives each thread its own field, so a thread reading Instance for the first
    /// time builds and keeps a separate configer.
    /// </summary>
    [ThreadStatic]
    private static U3dRunTimeConfiger _instance;

    public static U3dRunTimeConfiger Instance
    {
        get { return _instance ?? (_instance = new U3dRunTimeConfiger()); }
    }

    private U3dRunTimeConfiger()
    {
        U3dRuntimeConfig parser = new U3dRuntimeConfig();
        // Loads parser.TxtFilePath plus CONFIG_NAME from Resources; a missing text asset stops
        // construction with an exception, so Instance is never returned without a config.
        TextAsset textAsset = Resources.Load(parser.TxtFilePath + CONFIG_NAME) as TextAsset;
        if (textAsset == null)
        {
            throw new Exception(string.Format("找不到运行时配置 Resources/{0}{1}", parser.TxtFilePath, CONFIG_NAME));
        }
        RtConfig = Parse(textAsset.text);

        // Only the fields copied below come from the sandbox file; server addresses and all other
        // values always come from Resources, even though SaveChangeToSanbox writes them to the
        // sandbox too.
        if (File.Exists(SandboxPath))
        {
            U3dRuntimeConfig sandbox = Parse(File.ReadAllText(SandboxPath));
            RtConfig.LastUserName = sandbox.LastUserName;
            RtConfig.LastPassword = sandbox.LastPassword;
            RtConfig.LastIl8nVersion = sandbox.LastIl8nVersion;
            RtConfig.MusicVolume = sandbox.MusicVolume;
            RtConfig.SoundEffectVolume = sandbox.SoundEffectVolume;
            RtConfig.LastTempToken = sandbox.LastTempToken;
            RtConfig.LastLoginType = sandbox.LastLoginType;
            RtConfig.LastThridToken = sandbox.LastThridToken;
        }
    }

    /// <summary>
    /// 运行时配置
    /// </summary>
    public U3dRuntimeConfig RtConfig { get; private set; }

    /// <summary>
    /// 当前的多语言版本（即配置中的 LastIl8nVersion）
    /// </summary>
    public RyIl8nVersion CurrentIl8NVersion
    {
        // The stored int is cast without a range check; the setter changes memory only, so
        // SaveChangeToSanbox must follow for the value to survive a restart.
        get { return (RyIl8nVersion)RtConfig.LastIl8nVersion; }
        set { RtConfig.LastIl8nVersion = (int)value; }
    }

    private static string SandboxPath
    {
        get { return Path.Combine(Application.persistentDataPath, CONFIG_NAME + ".txt"); }
    }

    private static U3dRuntimeConfig Parse(string txt)
    {
        // Fewer than 55 parsed rows is taken as the older layout and converted through
        // McUsing.TempConfigOldToNew; otherwise the rows go straight to CreateConfigEntity.
        List<List<string>> rows = RyTxtUtility.Instance.ConvertLocalDataTxt(txt.Split('\n').ToList(), true);
        //旧版配置没有 LastLoginType 与 LastThridToken
        return rows.Count < 55 ? McUsing.TempConfigOldToNew(rows) : new U3dRuntimeConfig().CreateConfigEntity(rows);
    }

    public static void SetToFrame()
    {
        // An already registered U3dRunTimeConfiger is kept; reading Instance on the next line is
        // what builds the configer if it does not exist yet on this thread.
        if (!RyAbsFrame.IsSetConfiger<U3dRunTimeConfiger>())
        {
            RyAbsFrame.SetRyConfiger(Instance);
        }
    }

    /// <summary>
    /// 把当前配置写入沙箱
    /// </summary>
    public void SaveChangeToSanbox()
    {
        File.WriteAllLines(SandboxPath, RtConfig.ToTxt().ToArray());
    }

    /// <summary>
    /// 按服务器类型取服务器地址
    /// </summary>
    public string GetServerUrl()
    {
        // ServerType is cast to RyServerType; any value not matched below, including numbers
        // outside the enum, falls through to ServerUrl.
        switch ((RyServerType)RtConfig.ServerType)
        {
            case RyServerType.Intranet:
                return RtConfig.IntranetServer;
            case RyServerType.Local:
                return RtConfig.LocalServer;
            case RyServerType.Oray:
                return RtConfig.OrayServer;
            case RyServerType.Nat123:
                return RtConfig.InternetServer;
            default:
                return RtConfig.ServerUrl;
        }
    }
}
