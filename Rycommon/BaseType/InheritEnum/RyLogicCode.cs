/*
 * Base of the "RyLogicCode" ushort enum family; subclasses declare the actual codes, numbered as
 * described for RyUshortEnum.
 */
namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 协议逻辑码基类，具体的码由项目的子类声明
    /// </summary>
    public class RyLogicCode : RyUshortEnum
    {
        protected RyLogicCode(ushort index, string name, string instanceEnumExplain) : base(index, "RyLogicCode", name, instanceEnumExplain) { }

        protected RyLogicCode(string name, string instanceEnumExplain) : base("RyLogicCode", name, instanceEnumExplain) { }

        protected RyLogicCode() { }
    }
}
