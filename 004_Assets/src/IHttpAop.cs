/*
 * Hooks that run before and after a protocol request, each receiving the protocol object.
 */
using Velmelor.Net;

public interface IHttpAop
{
    void AfterDo(RyAbsProtocol protocol);
    void BeforeDo(RyAbsProtocol protocol);
}
