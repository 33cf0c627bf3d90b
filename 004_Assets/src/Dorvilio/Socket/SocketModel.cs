/*
 * Carries one socket message made of module, area, logic and state codes plus a payload byte
 * array. The three-argument constructor sets the state code to 0 and the payload to null, and
 * every property stays settable after construction.
 */
namespace Dorvilio.Socket
{
    /// <summary>
    /// socket消息
    /// </summary>
    public sealed class SocketModel
    {
        public SocketModel(ushort moduleCode, int area, ushort logicCode)
            : this(moduleCode, area, logicCode, 0, null)
        {
        }

        public SocketModel(ushort moduleCode, int area, ushort logicCode, ushort stateCode, byte[] messageBytes)
        {
            ModuleCode = moduleCode;
            Area = area;
            LogicCode = logicCode;
            StateCode = stateCode;
            MessageBytes = messageBytes;
        }

        public ushort ModuleCode { get; set; }

        public int Area { get; set; }

        public ushort LogicCode { get; set; }

        public ushort StateCode { get; set; }

        public byte[] MessageBytes { get; set; }
    }
}
