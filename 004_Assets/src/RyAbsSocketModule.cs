/*
 * Keeps one TCP client connection open, reads incoming bytes in a loop of asynchronous receives,
 * and turns them into SocketModel messages queued for other code to take. Connect opens the socket
 * and starts the first receive. Each ReceiveCallback appends the received bytes to _cacheData,
 * starts decoding unless decoding is already running, and then starts the next receive. The
 * constructor subscribes Close to the App_Quit event so the socket is shut when the app exits.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Dorvilio.Socket;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Frame;
using Velmelor.Frame;
using UnityEngine;

public abstract class RyAbsSocketModule : RyAbsModule
{
    private Socket _socket;

    private bool _isReading = false;

    private bool _isConnect = false;

    /// <summary>
    /// Fixed 1024-byte buffer: a single receive yields at most 1024 bytes, so a longer message
    /// arrives over several callbacks and is joined in _cacheData.
    /// </summary>
    private readonly byte[] _readBuff = new byte[1024];
    private List<byte> _cacheData = new List<byte>();

    private readonly Queue<SocketModel> messageStack = new Queue<SocketModel>();

    protected RyAbsSocketModule()
    {
        RyAbsFrame.StaticWatchEvent(RyEventCode.App_Quit, data =>
        {
            Close();
        });
    }

    public void Connect(string ip, int port)
    {
        // A second Connect while already connected only logs an error and does not open another
        // socket.
        if (_isConnect)
        {
            RyDebuger.LogError("当前socket已连接！");
            return;
        }
        try
        {
            _socket = new Socket
            (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            _socket.Connect(ip, port);

            _socket.BeginReceive(_readBuff, 0, 1024, 0, ReceiveCallback, _readBuff);

            // Set only after Connect and BeginReceive both succeed; if either throws, the flag
            // stays false and Close leaves the socket alone.
            _isConnect = true;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }

    }

    public void Close()
    {
        if (_isConnect)
        {
            _socket.Close();

            _isConnect = false;
        }

    }

    private void ReceiveCallback(IAsyncResult asyncResult)
    {
        try
        {
            int receiveCount = _socket.EndReceive(asyncResult);

            // A zero-byte read means the remote side closed the connection, so the loop ends here
            // without starting another receive.
            if (receiveCount == 0)
            {
                _socket.Close();
                _isConnect = false;
                return;
            }

            var bytes = new byte[receiveCount];

            Buffer.BlockCopy(_readBuff, 0, bytes, 0, receiveCount);

            _cacheData.AddRange(bytes);

            // _isReading stops OnDataReceive from being started again while an earlier call is
            // still draining the cache.
            if (!_isReading)
            {
                _isReading = true;
                OnDataReceive();
            }


            _socket.BeginReceive(_readBuff, 0, 1024, 0, ReceiveCallback, _readBuff);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);

            _socket.Close();

            _isConnect = false;
        }
    }

    public void Send(SocketModel socketModel)
    {
        byte[] message = SocketModelEncoder.Encode(socketModel);

        try
        {
            _socket.Send(message);
        }
        catch (Exception e)
        {
            Debug.Log("网络错误，请重新登录" + e.Message);
        }

    }

    /// <summary>
    /// Decodes one message from the cache, enqueues it, and calls itself until Decode returns null,
    /// then clears _isReading. For example, a cache holding two complete messages enqueues two and
    /// stops on the third call.
    /// </summary>
    private void OnDataReceive()
    {
        SocketModel socketModel = SocketModelEncoder.Decode(ref _cacheData);

        if (socketModel == null)
        {
            _isReading = false;
            return;
        }

        messageStack.Enqueue(socketModel);

        OnDataReceive();
    }

    /// <summary>
    /// Returns the live queue itself, and SocketDispatcher dequeues from it on every Update.
    /// </summary>
    public Queue<SocketModel> MessageStack
    {
        get { return messageStack; }
    }

    protected override void ResetServiceId()
    {
        RyModuleId = RyModuleId.Socket;
    }
}
