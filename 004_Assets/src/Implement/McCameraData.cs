/*
 * Holds this thread's list of cube camera records, read from local table data, and looks them up
 * by scene id together with cube asset name. GetSingla reads a record and SetMcCamera writes a new
 * position and rotation into the matching record of the same list, so later lookups return the
 * written values. ReLoad swaps the list for a freshly initialised one.
 */
using System;
using System.Collections.Generic;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.LocalData;

namespace Implement
{
    /// <summary>
    /// 魔方相机数据，主要用于存储地图魔方相机的信息
    /// </summary>
    public sealed class McCameraData : RyDataBase
    {
        #region 初始化单例

        /// <summary>
        /// ThreadStatic gives each thread its own lazily created instance, so another thread sees a
        /// separately initialised object.
        /// </summary>
        [ThreadStatic]
        private static McCameraData _instance;

        public static McCameraData Instance
        {
            get { return _instance ?? (_instance = new McCameraData()); }
        }

        private McCameraData()
        {
        }

        #endregion

        public List<LD_McCameraTable> AllCameraTables { get; private set; }

        protected override void InitData()
        {
            //从LocalData中读取本地相机数据
            AllCameraTables = RyLocalDataWrapper<LD_McCameraTable>.AllData;
        }

        protected override void RegisterCareEvent()
        {
            
        }

        /// <summary>
        /// 通过资源名和场景Id获取相机数据
        /// </summary>
        /// <param name="id">地图的Id</param>
        /// <param name="assetsName">魔方的资源名称</param>
        /// <returns></returns>
        public LD_McCameraTable GetSingla(int id, string assetsName)
        {
            // Both the asset name and the scene id must match; when several rows match, List.Find
            // returns the earliest one.
            var mcCamera = AllCameraTables.Find(
                a => a.McName == assetsName && a.SceneId == id);

            if (mcCamera != null)
            {
                return mcCamera;
            }
            else
            {
                Rycommon.Debug.RyDebuger.LogError(string.Format("找不到场景id为{0}，资源名为{1}的相机表记录", id, assetsName));
                return null;
            }
        }

        /// <summary>
        /// 通过场景Id，设置魔方特写摄像机，因为进MAP_RENDER场景的时候魔方特写相机会根据读表传值
        /// </summary>
        /// <param name="mcCameraTable"></param>
        public void SetMcCamera(LD_McCameraTable mcCameraTable)
        {
            // Uses the same key as GetSingla; the values are copied onto the stored object itself,
            // not onto a new record.
            var mcCamera = AllCameraTables.Find(
                a => a.McName == mcCameraTable.McName && a.SceneId == mcCameraTable.SceneId);

            mcCamera.pX = mcCameraTable.pX;
            mcCamera.pY = mcCameraTable.pY;
            mcCamera.pZ = mcCameraTable.pZ;
            mcCamera.rX = mcCameraTable.rX;
            mcCamera.rY = mcCameraTable.rY;
            mcCamera.rZ = mcCameraTable.rZ;
        }

        /// <summary>
        /// 在自定义地图中点击重置按钮，将相机调整重置
        /// </summary>
        public void ReLoad()
        {
            LD_McCameraTable table = new LD_McCameraTable();
            // AllCameraTables now points at whatever Init(null) returns on a new table object, and
            // every later lookup searches that list.
            AllCameraTables = table.Init(null);
        }
    }
}
