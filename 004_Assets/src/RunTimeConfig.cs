/*
 * Base for HTTP hooks run around a protocol call: subclasses keep the logic code given to the
 * constructor and implement BeforeDo and AfterDo.
 */
using UnityEngine;

using ProtoBuf;
using Velmelor.Data;
using Velmelor.Net;
using Rycommon.BaseType.InheritEnum;


public abstract class AbsHttpAop : IHttpAop
{
    protected RyLogicCode LogicCode;
    protected AbsHttpAop(RyLogicCode logicCode)
    {
        LogicCode = logicCode;
    }

    /// <summary>
    /// 调用后响应
    /// </summary>
    public abstract void AfterDo(RyAbsProtocol protocol);

    /// <summary>
    /// 调用前响应
    /// </summary>
    public abstract void BeforeDo(RyAbsProtocol protocol);
}
