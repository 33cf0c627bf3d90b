/*
 * Sets the module id to LocalData and serves whole tables through RyLocalDataWrapper, which
 * returns its cached list itself, so changes a caller makes to it are seen by later callers on
 * that thread.
 */
using System.Collections.Generic;
using Rycommon.LocalData;
using Rycommon.Frame;

namespace Velmelor.LocalData
{
    /// <summary>
    /// 本地数据模块：各LD表经RyTxtUtility从Resources读取，读取后缓存
    /// </summary>
    public abstract class RyAbsLocalDataModule : RyAbsModule
    {
        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.LocalData;
        }

        /// <summary>
        /// 获取某张表的全部记录
        /// </summary>
        public List<T> GetAllRecord<T>() where T : IRyDeepCopyLocalData<T>, new()
        {
            return RyLocalDataWrapper<T>.AllData;
        }
    }
}
