/*
 * Offline billboard store implemented as a lazily created per-thread singleton. Its initialisation
 * and event registration are empty, so the inherited lists stay unset unless other code assigns
 * them.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;


namespace Implement
{
    public sealed class BillboardDataOffline : AbsBillboardData
    {
        #region 常规属性

        #region 单例模式唯一实例
        /// <summary>
        /// ThreadStatic gives each thread its own field, so reading Instance on another thread
        /// builds a separate object.
        /// </summary>
        [ThreadStatic]
        private static BillboardDataOffline m_Instance;
        private BillboardDataOffline() { }
        public static BillboardDataOffline Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    //new一个自己的对象
                    m_Instance = new BillboardDataOffline();
                }
                return m_Instance;
            }
        }
        #endregion

        #endregion


        #region 事件成员

        #endregion

        #region 成员方法

        protected override void InitData()
        {

        }

        protected override void RegisterCareEvent()
        {

        }

        #endregion
    }
}
