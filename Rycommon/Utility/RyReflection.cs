/*
 * Reflection helpers. One maps every concrete class in an assembly assignable to T by its full
 * name; the other invokes a non-public static method declared on the type itself.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Rycommon.Utility
{
    /// <summary>
    /// 反射工具
    /// </summary>
    public static class RyReflection
    {
        /// <summary>
        /// 取得程序集中所有可实例化的 T 的实现类（键为类型全名）
        /// </summary>
        public static Dictionary<string, Type> GetTypeDictionary<T>(this Assembly assembly)
        {
            var dictionary = new Dictionary<string, Type>();
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
            // load.
            foreach (var type in assembly.GetTypes())
            {
                // Leaves out interfaces, abstract classes and T itself.
                if (type.IsClass && !type.IsAbstract && type != typeof(T) && typeof(T).IsAssignableFrom(type))
                {
                    dictionary.Add(type.FullName, type);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 调用类型自身声明的私有静态方法，类型没有该方法时返回 null
        /// </summary>
        public static object CallPrivateStaticMethod(Type type, string methodName, object[] parameters = null)
        {
            // DeclaredOnly hides methods inherited from a base class. Several overloads with this
            // name make GetMethod throw AmbiguousMatchException, and parameters must match the
            // method's signature.
            MethodInfo method = type.GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly);
            return method == null ? null : method.Invoke(null, parameters);
        }
    }
}
