/*
 * Registers a data object of type T with the frame unless one is already registered, calling its
 * Init first.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Data;

namespace Velmelor.Data
{
    public sealed class RyDataLauncher<T> where T : RyDataBase
    {
        /// <summary>
        /// 设置数据到框架中
        /// </summary>
        /// <param name="onlineData">在线的逻辑</param>
		/// <param name="offlineData">离线逻辑</param>
        public static void SetToFrame(T onlineData, T offlineData)
        {
            // At most one branch runs: the config's IsOffLineTest flag picks the online or the
            // offline object, and once one is set the second check fails too. If T is already
            // registered, neither object is initialised and nothing is logged.
            if (!RyAbsFrame.IsSetData<T>() && !U3dRunTimeConfiger.Instance.RtConfig.IsOffLineTest)
            {
                onlineData.Init();
				RyAbsFrame.SetRyData<T>(onlineData);
            }

            if (!RyAbsFrame.IsSetData<T>() && U3dRunTimeConfiger.Instance.RtConfig.IsOffLineTest)
            {
                offlineData.Init();
                RyAbsFrame.SetRyData<T>(offlineData);
            }
        }
        
        /// 设置数据到框架中
        /// <param  name="t">数据</param>

        public static void SetToFrame(T t)
        {
            
            // Unlike the two-argument overload, a repeat call logs a warning.
            if (!RyAbsFrame.IsSetData<T>())
                {
                    t.Init();
                    RyAbsFrame.SetRyData<T>(t);
                }
                else
                {
                    RyDebuger.LogWarning(string.Format("Service {0} is inited,", t));
                }
        }
    }
}
