/*
 * Base of the "RyModuleCode" byte enum family; subclasses declare the codes, and automatic values
 * start at 1 unless a value is given explicitly.
 */
namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 协议模块码基类，具体的码由项目的子类声明
    /// </summary>
    public class RyModuleCode : RyByteEnum
    {
        protected RyModuleCode(byte index, string name, string instanceEnumExplain) : base(index, "RyModuleCode", name, instanceEnumExplain) { }

        protected RyModuleCode(string name, string instanceEnumExplain) : base("RyModuleCode", name, instanceEnumExplain) { }

        protected RyModuleCode() { }
    }
}
