/*
 * Routes decoded socket messages to handler objects. Init fetches the socket module, creates one
 * ISocketResponser for each responder type found by reflection in the executing assembly, keys
 * them by Token, and subscribes MessageDispatch to the app Update event. On each update the socket
 * module's queue is drained and each message goes to the responder whose Token equals its
 * LogicCode. The module reference is fetched once in Init, so the socket module must be registered
 * before Init runs.
 */
using Dorvilio.Socket;
using Rycommon.Debug;
using Rycommon.Frame;
using Rycommon.Utility;
using System;
using System.Collections.Generic;
using System.Reflection;

public class SocketDispatcher
{
    private RyAbsSocketModule socketModule;


    private readonly Dictionary<int, ISocketResponser> socketResponserDictionary = new Dictionary<int, ISocketResponser>();

    public void Init()
    {
        socketModule = Velmelor.Frame.RyAbsFrame.GetRyModule<RyAbsSocketModule>();

        InitSocketResponser(Assembly.GetExecutingAssembly());

        Velmelor.Frame.RyAbsFrame.WatchAppEvent(RyAppEventType.Update, MessageDispatch);
    }

    private void MessageDispatch()
    {
        // Drains every queued message in one update, so a burst of messages is handled within the
        // same frame.
        while (socketModule.MessageStack.Count > 0)
        {

            SocketModel socketModel = socketModule.MessageStack.Dequeue();
            ProcessSocketMessage(socketModel);
        }
    }

    protected void InitSocketResponser(Assembly assembly)
    {
        Dictionary<string, Type> socketResponserTypeDictionary = RyReflection.GetTypeDictionary<ISocketResponser>(assembly);
        foreach (var kv in socketResponserTypeDictionary)
        {
            Type type = kv.Value;
            var socketResponser = Activator.CreateInstance(type) as ISocketResponser;
            if (socketResponser == null)
            {
                throw new ArgumentNullException("socketResponser");
            }
            // Dictionary.Add throws if two responder types report the same Token, which stops
            // Init.
            socketResponserDictionary.Add(socketResponser.Token, socketResponser);
        }
    }

    private void ProcessSocketMessage(SocketModel socketModel)
    {
        if (socketResponserDictionary.ContainsKey(socketModel.LogicCode))
        {
            ISocketResponser responser = socketResponserDictionary[socketModel.LogicCode];
            responser.ProcessMessage(socketModel);
        }
        else
        {
            // A message whose logic code has no responder is logged and dropped.
            RyDebuger.LogError(string.Format("逻辑码id为{0}的socket消息没有发现对应的响应器！", socketModel.LogicCode));
        }
    }



}
