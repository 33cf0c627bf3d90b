/*
 * Three attributes carry text metadata for the inherit-enum classes: an explanation for a field or
 * property, a name marking an implementing class, and a family type name for a class. Each one
 * only stores the string given to its constructor behind a read-only property.
 */
using System;

namespace Rycommon.Attribute
{
    /// <summary>
    /// 继承枚举实例的说明文字
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class RyEnumExplainAttribute : System.Attribute
    {
        public string Explain { get; private set; }

        public RyEnumExplainAttribute(string explain)
        {
            Explain = explain;
        }
    }

    /// <summary>
    /// 标记一个类为继承枚举的实现类
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RyIsEnumAttribute : System.Attribute
    {
        public string Name { get; private set; }

        public RyIsEnumAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// 继承枚举所属的枚举族类型名（实例索引表的键）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RyEnumTypeNameAttribute : System.Attribute
    {
        /// <summary>
        /// RyErrorCode carries this attribute with the same string it passes as typeName to its
        /// base constructor, which is also the key of its instance table.
        /// </summary>
        public string TypeName { get; private set; }

        public RyEnumTypeNameAttribute(string typeName)
        {
            TypeName = typeName;
        }
    }
}
