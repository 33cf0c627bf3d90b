/*
 * Two marker interfaces with no members, one for data handed to the framework and one for data
 * that changes at run time, plus the "RyDynamicDataId" ushort enum family whose ids projects
 * declare in subclasses.
 */
using Rycommon.BaseType.InheritEnum;

namespace Rycommon.Data
{
    /// <summary>
    /// 交给框架管理的数据
    /// </summary>
    public interface IRyData
    {
    }

    /// <summary>
    /// 运行时会变化的数据
    /// </summary>
    public interface IRyDynamicData
    {
    }

    /// <summary>
    /// 动态数据编号，具体的编号由项目的子类声明
    /// </summary>
    public class RyDynamicDataId : RyUshortEnum
    {
        /// <summary>
        /// With an explicit index the id takes that value; without one it gets the family's largest
        /// used value plus one.
        /// </summary>
        protected RyDynamicDataId(ushort index, string name, string instanceEnumExplain) : base(index, "RyDynamicDataId", name, instanceEnumExplain) { }

        protected RyDynamicDataId(string name, string instanceEnumExplain) : base("RyDynamicDataId", name, instanceEnumExplain) { }

        protected RyDynamicDataId() { }
    }
}
