/*
 * Per-thread singleton that exposes two fixed, read-only page address strings, User_Privacy and
 * Game_Help. Its init and event hooks are empty.
 */
using System;
using Velmelor.Data;

public class StaticUrlData : RyDataBase 
{
    [ThreadStaticAttribute]
    private static StaticUrlData instance;

    public readonly string User_Privacy = "http://www.studio.example/privacy.html";
    public readonly string Game_Help = "http://www.studio.example/games/PlayHelp.html";

    public static StaticUrlData Instance
    {
        get { return instance ?? (instance = new StaticUrlData()); }
    }

    private StaticUrlData()
    {
    }

    protected override void InitData()
    {
    }

    protected override void RegisterCareEvent()
    {
    }
}
