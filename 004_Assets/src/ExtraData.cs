/*
 * Gives each thread one lazily created cache for passing values between callers by string key.
 * Storage lives in a static generic class, so there is one dictionary per value type T, and a
 * value saved under a key as int is not found when read as string. An entry can be marked
 * one-shot, so the first successful read removes it. Ordinary entries stay until they are
 * overwritten. SaveData must run before GetData or TryGetData for the same key and type.
 */
using System.Collections.Generic;
using Velmelor.Data;

/// <summary>
/// 额外的临时数据缓存
/// </summary>
public class ExtraData : RyDataBase
{
    /// <summary>
    /// Marked thread-static, so every thread gets its own instance through Instance. The
    /// dictionaries behind it are plain static and are shared by all threads.
    /// </summary>
    [System.ThreadStaticAttribute]
    private static ExtraData m_Instance; //线程静态变量（解决多线程问题）
    /// <summary>
    /// 缓存数据是否只能使用1次
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class ExtraTData<T>
    {
        public bool isOnce;
        public T t;
        public ExtraTData(T t, bool isonce)
        {
            this.t = t;
            isOnce = isonce;
        }
    }

    /// <summary>
    /// 缓存数据包装类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    static class ExtraDataModelWrapper<T>
    {
        /// <summary>
        /// 保存数据字典
        /// </summary>
        private static readonly Dictionary<string, ExtraTData<T>> dataDictionary = new Dictionary<string, ExtraTData<T>>();
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static T GetData(string key)
        {
            // A missing key yields default(T), which looks the same as a stored default value.
            // TryGetData tells the two cases apart.
            if (dataDictionary.ContainsKey(key))
            {
                if (!dataDictionary[key].isOnce)
                {
                    return dataDictionary[key].t;
                }
                else//如果只能获取1次，再获取1次后删除该数据
                {
                    T data = dataDictionary[key].t;
                    dataDictionary.Remove(key);
                    return data;
                }
            }
            return default(T);
        }
        /// <summary>
        /// 从缓存视图获取数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool TryGetData(string key,ref T t)
        {
            // Returns true and fills t whenever the key exists, and removes one-shot entries after
            // the read. On a miss, t is left as the caller passed it.
            if (dataDictionary.ContainsKey(key))
            {
                t = dataDictionary[key].t;
                if (dataDictionary[key].isOnce)
                {
                    dataDictionary.Remove(key);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="t"></param>
        /// <param name="isOnce"></param>
        public static void SetData(string key, T t, bool isOnce)
        {
            // Saving to an existing key replaces both the value and the flag, so re-saving a
            // one-shot entry with the default flag makes it persistent.
            if (dataDictionary.ContainsKey(key))
            {
                dataDictionary[key]=new ExtraTData<T>(t, isOnce);
            }
            else
            {
                ExtraTData<T> extra = new ExtraTData<T>(t, isOnce);
                dataDictionary.Add(key, extra);
            }
        }
    }
    public static ExtraData Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ExtraData();
            }
            return m_Instance;
        }
    }
    private ExtraData()
    {
    }
    /// <summary>
    /// 保存数据到ExtraData的缓存字典中
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="t"></param>
    /// <param name="isOnce"></param>
    public void SaveData<T>(string key,T t,bool isOnce=false)
    {
        ExtraDataModelWrapper<T>.SetData(key, t, isOnce);
    }
    /// <summary>
    /// 从缓存字典中获取数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    public T GetData<T>(string key)
    {
        T data = ExtraDataModelWrapper<T>.GetData(key);
        return data;
    }       
    /// <summary>
    /// 尝试得到缓存数据字典中得数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="t"></param>
    /// <returns></returns>
    public bool TryGetData<T>(string key, ref T t)
    {
        return  ExtraDataModelWrapper<T>.TryGetData(key, ref t);
    }

    protected override void InitData()
    {
    }

    protected override void RegisterCareEvent()
    {
    }
}
