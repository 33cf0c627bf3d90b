/*
 * Byte-valued enum base that subclasses can extend: each instance a subclass declares registers
 * itself in a per-family table through RyInheritEnumRegistry and takes the value the registry
 * returns. A family is identified by the typeName string that each subclass constructor passes,
 * and every byte family shares the two static dictionaries. Before registering, the constructor
 * forces the family root's static initialization, so the root's instances are numbered first and a
 * derived class's automatic values continue after them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 以 byte 为值、可被继承扩展的枚举基类（编号规则同 RyUshortEnum）
    /// </summary>
    public abstract class RyByteEnum
    {
        /// <summary>
        /// 枚举族名 -> 按值索引的实例表
        /// </summary>
        public static readonly Dictionary<string, List<RyByteEnum>> SonTypeInstanceListDictionary = new Dictionary<string, List<RyByteEnum>>();

        /// <summary>
        /// 枚举族名 -> 已用的最大值
        /// </summary>
        public static readonly Dictionary<string, int> SonTypeInstanceIndexDictionary = new Dictionary<string, int>();

        private readonly string typeName;

        public byte Value { get; private set; }

        public string Literals { get; private set; }

        public string EnumValueExplain { get; private set; }

        public virtual string TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// 空构造：子类的 StaticInit 借它触发自身的静态初始化
        /// </summary>
        protected RyByteEnum()
        {
            // Runs the static initializer of the actual runtime type so that its declared
            // instances get created and registered; the object built this way is not registered
            // itself, so its Value stays 0 and its texts stay null.
            RuntimeHelpers.RunClassConstructor(GetType().TypeHandle);
        }

        protected RyByteEnum(byte index, string typeName, string name, string instanceEnumExplain)
            : this(typeName, name, instanceEnumExplain, index)
        {
        }

        protected RyByteEnum(string typeName, string name, string instanceEnumExplain)
            : this(typeName, name, instanceEnumExplain, -1)
        {
        }

        private RyByteEnum(string typeName, string name, string instanceEnumExplain, int index)
        {
            // 先完成根类型的静态初始化，基类声明的实例编号在前
            RuntimeHelpers.RunClassConstructor(RyInheritEnumRegistry.GetFamilyType(GetType(), typeof(RyByteEnum)).TypeHandle);
            this.typeName = typeName;
            Literals = name;
            EnumValueExplain = instanceEnumExplain;
            // The registry returns the explicit index, or for -1 the family's largest used value
            // plus one; for example, the first automatically numbered RyModuleCode in an empty
            // family gets 1, because slot 0 is a placeholder.
            Value = (byte)RyInheritEnumRegistry.Register(SonTypeInstanceListDictionary, SonTypeInstanceIndexDictionary, typeName, index, this);
        }

        /// <summary>
        /// The conversion only reads Value; casting a null reference throws.
        /// </summary>
        public static explicit operator byte(RyByteEnum source)
        {
            return source.Value;
        }

        public override string ToString()
        {
            return Literals;
        }
    }
}
