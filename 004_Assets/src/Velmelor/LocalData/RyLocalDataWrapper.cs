/*
 * Caches each record type's table per thread: the first read calls new T().Init() and keeps the
 * result, and a null result is loaded again on the next read.
 */
using System;
using System.Collections.Generic;
using Rycommon.LocalData;

namespace Velmelor.LocalData
{
    /// <summary>
    /// 本地数据表缓存：第一次访问时通过Resources读取该表的全部记录
    /// </summary>
    public static class RyLocalDataWrapper<T> where T : IRyDeepCopyLocalData<T>, new()
    {
        [ThreadStatic]
        private static List<T> allData;

        public static List<T> AllData
        {
            get { return allData ?? (allData = new T().Init()); }
        }
    }
}
