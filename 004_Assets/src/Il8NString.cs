/*
 * Holds a main string and its parameter strings, both fixed by the constructor and read-only from
 * outside.
 */
using Velmelor.Il8n;
using Log = Velmelor.Log;
using Rycommon.Event;
using Rycommon.Debug;
using ProtoBuf;
using Velmelor.Extend;
using UnityEngine;

public class Il8nString
{
    /// <summary>
    /// Because of params, callers can pass parameters inline; called with none, ParamsString is an
    /// empty array.
    /// </summary>
    public Il8nString(string mainString, params string[] paramsString)
    {
        MainString = mainString;
        ParamsString = paramsString;
    }

    public string MainString { get; private set; }

    public string[] ParamsString { get; private set; }
}
