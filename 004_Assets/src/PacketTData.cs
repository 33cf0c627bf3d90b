/*
 * Stores values under string keys in a separate static dictionary for each type T. The same key
 * can therefore hold different values for different types, and every PacketTData instance shares
 * the same storage.
 */
using System.Collections.Generic;

/// <summary>
/// 泛型数据 添，取
/// </summary>
public class PacketTData
{
    private static class SafeDataWrapper<T>
    {
        private static readonly Dictionary<string, object> dictionary = new Dictionary<string, object>();

        public static void AddData<T>(string key, T t)
        {
            // Removing the key first lets a repeated key overwrite its value instead of making Add
            // throw.
            if (dictionary.ContainsKey(key))
                dictionary.Remove(key);
            dictionary.Add(key, t);
        }

        public static T GetData(string key)
        {
            if (dictionary.ContainsKey(key))
            {
                T t = (T)dictionary[key];
                return t;
            }
            return default(T);
        }
    }
    public PacketTData()
    {
    }
    public void AddData<T>(string key, T t)
    {
        SafeDataWrapper<T>.AddData<T>(key, t);
    }
    public T GetData<T>(string key)
    {
        return SafeDataWrapper<T>.GetData(key);
    }
}
