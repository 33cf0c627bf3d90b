/*
 * Receives a string message and logs it at error level.
 */
using Rycommon.Debug;
using UnityEngine;

public class Testrtvoicepart : MonoBehaviour{
    public void TestSendMessage(string test)
    {
        RyDebuger.LogError(string.Format("消息发送测试：{0}", test));
    }
}
