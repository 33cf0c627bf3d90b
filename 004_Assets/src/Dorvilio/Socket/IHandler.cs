/*
 * Callback contract for socket events: a client connecting, a client closing with an error text,
 * and an incoming message.
 */
namespace Dorvilio.Socket
{
    public interface IHandler
    {
        void ClientClose(UserToken token, string error);
        void ClientConnect(UserToken token);
        void MessageDispense(UserToken token, SocketModel socketModel);
    }
}
