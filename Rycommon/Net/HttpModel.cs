/*
 * Defines the http request and response models that RyNetModelEncoder turns into bytes and back.
 * Both concrete classes are filled only by their constructors and are read-only afterwards.
 */
namespace Rycommon.Net
{
    /// <summary>
    /// 通讯模型
    /// </summary>
    public interface IRyNetModel
    {
    }

    /// <summary>
    /// http 请求：模块码、逻辑码、区号和消息体
    /// </summary>
    public interface IHttpReq : IRyNetModel
    {
        ushort ModuleCode { get; }

        ushort LogicCode { get; }

        /// <summary>
        /// May be null: the encoder writes a null body as length -1 and reads it back as null,
        /// unlike an empty array, which stays empty.
        /// </summary>
        byte[] MessageBytes { get; }

        int Area { get; }
    }

    /// <summary>
    /// http 响应：错误码（0 成功，1 账号在其他地方登录）、逻辑码和消息体
    /// </summary>
    public interface IHttpResp : IRyNetModel
    {
        ushort ErrorCode { get; }

        ushort LogicCode { get; }

        byte[] MessageBytes { get; }
    }

    public class HttpReq : IHttpReq
    {
        public HttpReq(ushort moduleCode, ushort logicCode, byte[] messageBytes, int area = 0)
        {
            ModuleCode = moduleCode;
            LogicCode = logicCode;
            MessageBytes = messageBytes;
            Area = area;
        }

        public ushort ModuleCode { get; private set; }

        public ushort LogicCode { get; private set; }

        /// <summary>
        /// The constructor stores the caller's array reference, so later changes to that array show
        /// through here.
        /// </summary>
        public byte[] MessageBytes { get; private set; }

        public int Area { get; private set; }
    }

    public class HttpResp : IHttpResp
    {
        public HttpResp(ushort errorCode, ushort logicCode, byte[] messageBytes)
        {
            ErrorCode = errorCode;
            LogicCode = logicCode;
            MessageBytes = messageBytes;
        }

        public ushort ErrorCode { get; private set; }

        public ushort LogicCode { get; private set; }

        public byte[] MessageBytes { get; private set; }
    }
}
