/*
 * Ushort-valued enum base that subclasses can extend; families such as error codes, event codes
 * and data ids build on it. Each instance a subclass declares registers itself through
 * RyInheritEnumRegistry under the family name its constructor passes, and the value it receives is
 * stored in Value. GetInstance goes the other way, from a value back to the instance, after making
 * sure the family's static fields exist. All ushort families share both static dictionaries.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 以 ushort 为值、可被继承扩展的枚举基类
    /// <para>子类以静态只读字段声明实例；未给出值的实例按声明顺序取该族已用最大值加 1</para>
    /// </summary>
    public abstract class RyUshortEnum
    {
        /// <summary>
        /// 枚举族名 -> 按值索引的实例表
        /// </summary>
        public static readonly Dictionary<string, List<RyUshortEnum>> SonTypeInstanceListDictionary = new Dictionary<string, List<RyUshortEnum>>();

        /// <summary>
        /// 枚举族名 -> 已用的最大值
        /// </summary>
        public static readonly Dictionary<string, int> SonTypeInstanceIndexDictionary = new Dictionary<string, int>();

        private readonly string typeName;

        public ushort Value { get; private set; }

        public string Literals { get; private set; }

        public string EnumValueExplain { get; private set; }

        public virtual string TypeName
        {
            get { return typeName; }
        }

        /// <summary>
        /// 空构造：子类的 StaticInit 借它触发自身的静态初始化
        /// </summary>
        protected RyUshortEnum()
        {
            // Forces the static initializer of the runtime type; the object built here is not
            // registered, so its Value is 0 and its texts are null.
            RuntimeHelpers.RunClassConstructor(GetType().TypeHandle);
        }

        protected RyUshortEnum(ushort index, string typeName, string name, string instanceEnumExplain)
            : this(typeName, name, instanceEnumExplain, index)
        {
        }

        protected RyUshortEnum(string typeName, string name, string instanceEnumExplain)
            : this(typeName, name, instanceEnumExplain, -1)
        {
        }

        private RyUshortEnum(string typeName, string name, string instanceEnumExplain, int index)
        {
            // 先完成根类型的静态初始化，基类声明的实例编号在前
            RuntimeHelpers.RunClassConstructor(RyInheritEnumRegistry.GetFamilyType(GetType(), typeof(RyUshortEnum)).TypeHandle);
            this.typeName = typeName;
            Literals = name;
            EnumValueExplain = instanceEnumExplain;
            // For example, the first RyEventCode, declared without a value, receives 1, because
            // slot 0 of a new family is a placeholder.
            Value = (ushort)RyInheritEnumRegistry.Register(SonTypeInstanceListDictionary, SonTypeInstanceIndexDictionary, typeName, index, this);
        }

        /// <summary>
        /// 按值取得枚举族 T 的实例
        /// </summary>
        public static T GetInstance<T>(ushort value) where T : RyUshortEnum
        {
            // The family root's static initializer runs first, so the table exists even if no
            // instance of that family has been touched yet.
            var family = RyInheritEnumRegistry.GetFamilyType(typeof(T), typeof(RyUshortEnum));
            RuntimeHelpers.RunClassConstructor(family.TypeHandle);
            // The table is keyed by the root class's Name, so a family's typeName string must
            // equal its root class name; a value past the end of the list makes the List indexer
            // throw, and an empty slot gives null.
            return SonTypeInstanceListDictionary[family.Name][value] as T;
        }

        public static explicit operator ushort(RyUshortEnum source)
        {
            return source.Value;
        }

        public override string ToString()
        {
            return Literals;
        }
    }
}
