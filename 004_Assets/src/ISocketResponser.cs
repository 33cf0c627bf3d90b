using Dorvilio.Socket;
using System;

/// <summary>
/// <para>通知返回执行者的接口</para>
/// </summary>
public interface ISocketResponser
{
    void ProcessMessage(SocketModel socketModel);
    /// <summary>
    /// Token is read-only here, so each implementation supplies and fixes its own value.
    /// </summary>
    int Token { get; }

    /// <summary>
    /// 检查返回结果
    /// </summary>
    /// <returns></returns>
    bool CheckProcessResult();

    /// <summary>
    /// 发生错误
    /// </summary>
    /// <param name="ex">异常</param>
    void ProcessException(Exception ex);

    /// <summary>
    /// 初始化 通知对象
    /// </summary>
    void Init();
}
