/*
 * Shared numbering logic for RyByteEnum and RyUshortEnum: each family, keyed by name, owns a list
 * indexed by value and a record of its largest used value. The enum base constructors call
 * Register, which fills slots and computes automatic values. GetFamilyType finds the class whose
 * static initialization must run before an instance is numbered or looked up.
 */
using System;
using System.Collections.Generic;

namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 继承枚举的实例登记：每个枚举族一张按值索引的实例表
    /// </summary>
    internal static class RyInheritEnumRegistry
    {
        /// <summary>
        /// 枚举族的根类型（直接继承 baseType 的那一层，如 RyErrorCode）
        /// </summary>
        internal static Type GetFamilyType(Type type, Type baseType)
        {
            // Walks up the inheritance chain until the parent is baseType; for a subclass of
            // RyErrorCode with baseType RyUshortEnum, this returns RyErrorCode. The type must
            // derive from baseType, at least one level below it.
            while (type.BaseType != baseType)
            {
                type = type.BaseType;
            }
            return type;
        }

        /// <summary>
        /// 登记实例，返回它的值：index 小于 0 时取该族已用的最大值加 1
        /// </summary>
        internal static int Register<T>(Dictionary<string, List<T>> lists, Dictionary<string, int> indexes, string typeName, int index, T instance) where T : class
        {
            // Locking the lists dictionary serializes registrations from static initializers that
            // run on different threads.
            lock (lists)
            {
                List<T> list;
                if (!lists.TryGetValue(typeName, out list))
                {
                    // 填充一个 0 Index 的位置，自动编号从 1 开始
                    list = new List<T> { null };
                    lists.Add(typeName, list);
                    indexes.Add(typeName, 0);
                }
                // Example: RyErrorCode's explicit values 0 to 8 leave the family maximum at 8, so
                // the next automatic registration in that family gets 9.
                if (index < 0)
                {
                    index = indexes[typeName] + 1;
                }
                // Padding with nulls lets an explicit value skip ahead; the skipped slots stay
                // null until something fills them.
                while (list.Count <= index)
                {
                    list.Add(null);
                }
                list[index] = instance;
                // The maximum only grows, so a lower explicit value registered later never lowers
                // the next automatic value.
                if (index > indexes[typeName])
                {
                    indexes[typeName] = index;
                }
                return index;
            }
        }
    }
}
