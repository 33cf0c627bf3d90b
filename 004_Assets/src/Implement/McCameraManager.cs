/*
 * Moves the main camera and its background quad as scenes are entered and left. RegisterCareEvent,
 * reached through SetToFrame, loads the camera tables, finds the quad under the main camera and
 * subscribes SceneIn, SceneOut and a reload flag to frame events. SceneIn looks up a camera row
 * for the entered asset and scene, applies it through SetCamera and then calls SetSceneBackground.
 * SceneOut writes the current camera pose to McCameraData under the same asset and scene id. An
 * orthographic SetCamera stores a background scale that SetSceneBackground reads afterwards, so
 * the two must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velmelor;
using Velmelor.Manager;
using Velmelor.Frame;
using Rycommon.Debug;
using DG.Tweening;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon;
using Manager;

namespace Implement
{
    /// <summary>
    /// Payload SceneIn expects as Scene_In event data; SceneID and AssetName together key the
    /// camera and background rows, and IsDynamic picks McCameraData's list over the original table.
    /// </summary>
    public class CameraSettingInfo
    {
        public int SceneID;
        public string AssetName;
        public bool IsDynamic;

        public CameraSettingInfo()
        {
        }

        /// <summary>
        /// isDynamic defaults to true, so a lookup uses McCameraData's list unless the caller
        /// passes false.
        /// </summary>
        public CameraSettingInfo(int sceneID, string assetName, bool isDynamic = true)
        {
            SceneID = sceneID;
            AssetName = assetName;
            IsDynamic = isDynamic;
        }
    }


    public sealed class McCameraManager : RyAbsManager
    {
        /// <summary>
        /// 背景类型（作为相机设置的场景编号）
        /// </summary>
        public enum BackGroundType
        {
            Plus,
        }

        /// <summary>
        /// ThreadStatic gives each thread its own lazily created instance, so Instance returns the
        /// registered manager only on the thread that ran SetToFrame.
        /// </summary>
        [ThreadStatic]
        static McCameraManager _instance;
        public static McCameraManager Instance
        {
            get
            {
                return _instance ?? (_instance = new McCameraManager());
            }
        }
        static McCameraManager()
        {
        }
        private McCameraManager()
        {
        }

        /// <summary>
        /// Snapshot used only by SaveNowCamera and ReadOriginalCamera, kept apart from the rows
        /// written to McCameraData.
        /// </summary>
        private Vector3 cameraPos = new Vector3();
        private Vector3 cameraRotate = new Vector3();
        private GameObject quad_scene_background;
        private List<LD_McSceneBackgroundTable> mcSceneBackground_list = new List<LD_McSceneBackgroundTable>();
        private List<LD_McCameraTable> mcCamera_list = new List<LD_McCameraTable>();
        /// <summary>
        /// Loaded once in RegisterCareEvent and used when IsDynamic is false; mcCamera_list is
        /// instead refreshed on every ReadData.
        /// </summary>
        private List<LD_McCameraTable> mcCameraListOriTable = new List<LD_McCameraTable>();
        private readonly string BACKGROUND_PATH = "texture/scene_background/";
        private string cameraAssestName = string.Empty;
        /// <summary>
        /// Set by App_ReturnInit; makes the next ReadData reload McCameraData first.
        /// </summary>
        private bool isNeedToReLoad;
        private int cameraSceneID;
        private string focusBuilding;
        /// <summary>
        /// Keyed first by whether the screen's world width exceeds the reference width, then by the
        /// same test on height; filled in RegisterCareEvent.
        /// </summary>
        private Dictionary<bool,Dictionary<bool,Func<Vector3,Vector3,Vector3>>> GetFixedBackgroundScaleDic = new Dictionary<bool, Dictionary<bool, Func<Vector3, Vector3, Vector3>>>();
        /// <summary>
        /// Written only by orthographic SetCamera calls, so it keeps the last orthographic result.
        /// </summary>
        private Vector3 CalculateBackgroundScale;
        private McVisualManager visualManager;

        /// <summary>
        /// Searches Camera.allCameras, which holds only enabled cameras, by name; returns null when
        /// none matches and builds a new list on each call.
        /// </summary>
        public Camera UICamera
        {
            get
            {
                var cameraList = Camera.allCameras.ToList();
                return cameraList.Find(c => c.name.Equals("ui_camera_root"));
            }
        }

        private void SceneIn(RyEventData eventData)
        {
            if(visualManager==null)
                visualManager = RyAbsFrame.GetRyManager<McVisualManager>();
            visualManager.RequestSetEmptyParentRotation(Vector3.zero);
            McSceneClickManager clickManger = RyAbsFrame.GetRyManager<McSceneClickManager>();
            // A payload of another type makes info null, and the next line throws.
            CameraSettingInfo info = eventData.Data as CameraSettingInfo;
            cameraAssestName = info.AssetName;
            cameraSceneID = info.SceneID;
            ReadData();
            // With no matching row the camera is left as it was and the background falls back to
            // the row's scale.
            LD_McCameraTable tableData = info.IsDynamic ? mcCamera_list.Find(m => m.McName == cameraAssestName && m.SceneId == cameraSceneID) : mcCameraListOriTable.Find(m => m.McName == cameraAssestName && m.SceneId == cameraSceneID);
            if (tableData != null)
            {
                SetCamera(tableData);
            }
            if(info.AssetName.Equals("scene_main"))
            {
                focusBuilding = clickManger.currentZoomBuilding;
                // The literal string "null" is treated like an empty name.
                if(!focusBuilding.IsNullOrEmpty() && !focusBuilding.Equals("null"))
                {
                    GameObject focus = GameObject.Find(focusBuilding);
                    if (focus != null)
                    {
                        // Shifting the root by the negated building position puts that building at
                        // the world origin.
                        SceneMain.Instance.Root.gameObject.transform.position = -focus.transform.position;
                    }
                    Camera.main.orthographicSize = 15;
                }
            }
            SetSceneBackground(tableData!=null?tableData.IsCameraOrthographic==1:false);
        }
        private void SceneOut(RyEventData eventData)
        {
            McSceneClickManager clickManger = RyAbsFrame.GetRyManager<McSceneClickManager>();
            LD_McCameraTable tableData = new LD_McCameraTable { pX = Camera.main.transform.position.x, pY = Camera.main.transform.position.y, pZ = Camera.main.transform.position.z, rX = Camera.main.transform.rotation.eulerAngles.x, rY = Camera.main.transform.rotation.eulerAngles.y, rZ = Camera.main.transform.rotation.eulerAngles.z, McName = cameraAssestName, SceneId = cameraSceneID };
            WriteCamera(tableData);
            Camera.main.orthographic = false;
            // The payload must be a comma-separated string with at least two fields, or indexing
            // [1] throws.
            if (((string)eventData.Data).Split(',')[1].Equals("scene_main") && clickManger.currentZoomBuilding != null)
            {
                focusBuilding = clickManger.currentZoomBuilding;
            }
        }
        public void SaveNowCamera()
        {
            RyDebuger.LogError("保存");
            cameraPos = Camera.main.transform.position;
            cameraRotate = Camera.main.transform.rotation.eulerAngles;
        }
        public void ReadOriginalCamera()
        {
            RyDebuger.LogError("读取");
            Camera.main.transform.position = cameraPos;
            Camera.main.transform.rotation = Quaternion.Euler(cameraRotate);
        }
        /// <summary>
        /// Orthographic rows use Size as orthographicSize and also measure the background scale;
        /// perspective rows use Size as fieldOfView.
        /// </summary>
        private void SetCamera(LD_McCameraTable mcCameraTable)
        {
            if (mcCameraTable.IsCameraOrthographic == 1)
            {
                Camera.main.orthographic = true;
                Camera.main.orthographicSize = mcCameraTable.Size;
                // The transform is zeroed so the screen-to-world measurements below are
                // axis-aligned; the row's pose is applied at the end.
                Camera.main.transform.rotation = Quaternion.Euler(Vector3.zero);
                Camera.main.transform.position = Vector3.zero;
                int width = Screen.width;
                int height = Screen.height;

                // The difference of the screen's top-right and bottom-left corners is the visible
                // width and height in world units; z is then set to 1 to serve as a scale.
                Vector3 wenvW = Camera.main.ScreenToWorldPoint(new Vector3(width, height, 0));
                Vector3 wenvZero = Camera.main.ScreenToWorldPoint(Vector3.zero);
                Vector3 wenvCalculateBackGround = wenvW - wenvZero;
                wenvCalculateBackGround.z = 1;

                // Same measurement for a fixed 1536 by 2048 pixel rectangle. Example: screen 1080
                // by 1920 with size 5 gives (5.625, 10) and the reference gives (8, 10.667).
                Vector3 wenvCalculateBackGround2 = Camera.main.ScreenToWorldPoint(new Vector3(1536, 2048, 0)) - wenvZero;
                wenvCalculateBackGround2.z = 1;
                CalculateBackgroundScale = McUsing.Vector3Equal(wenvCalculateBackGround, wenvCalculateBackGround2, 0.1f)?wenvCalculateBackGround2:GetFixedBackground(wenvCalculateBackGround,wenvCalculateBackGround2);
            }
            else if (mcCameraTable.IsCameraOrthographic == 0)
            {
                Camera.main.orthographic = false;
                Camera.main.fieldOfView = mcCameraTable.Size;
            }
            // Values of IsCameraOrthographic other than 0 or 1 change only this pose.
            Camera.main.transform.rotation = Quaternion.Euler(mcCameraTable.rX, mcCameraTable.rY, mcCameraTable.rZ);
            Camera.main.transform.position = new Vector3(mcCameraTable.pX, mcCameraTable.pY, mcCameraTable.pZ);
        }

        /// <summary>
        /// Chooses a function by comparing widths, then heights; equal values count as not larger.
        /// Needs RegisterCareEvent to have filled the dictionary.
        /// </summary>
        private Vector3 GetFixedBackground(Vector3 ori,Vector3 ipad)
        {
            Vector3 result = GetFixedBackgroundScaleDic[ori.x>ipad.x][ori.y>ipad.y](ori,ipad);
            return result;
        }

        private void WriteCamera(LD_McCameraTable mcCameraTable)
        {
            RyAbsFrame.GetRyData<McCameraData>().SetMcCamera(mcCameraTable);
        }
        /// <summary>
        /// Reloads McCameraData only when App_ReturnInit has set the flag, then refreshes both
        /// lists used by SceneIn and SetSceneBackground.
        /// </summary>
        private void ReadData()
        {
            if (isNeedToReLoad)
            {
                RyAbsFrame.GetRyData<McCameraData>().ReLoad();
                isNeedToReLoad = false;
            }
            mcCamera_list = RyAbsFrame.GetRyData<McCameraData>().AllCameraTables;
            mcSceneBackground_list = RyAbsFrame.LocalDataModule.GetAllRecord<LD_McSceneBackgroundTable>();
        }
        /// <summary>
        /// No row for the current asset and scene hides the quad.
        /// </summary>
        private void SetSceneBackground(bool isOrthographic = false)
        {
            McSceneClickManager clickManger = RyAbsFrame.GetRyManager<McSceneClickManager>();
            LD_McSceneBackgroundTable tableData = mcSceneBackground_list.Find(m => m.AssetName == cameraAssestName && m.SceneId == cameraSceneID);
            if (tableData == null)
            {
                quad_scene_background.SetActive(false);
                return;
            }
            quad_scene_background.gameObject.SetActive(true);
            string backGroundName = tableData.BackGroundTexture;
            bool isResourcesPath = false;
            // The marker "NULL" picks the texture from the selected level type instead of the row.
            if (tableData.BackGroundTexture.Equals("NULL"))
            {
                var levelType = clickManger.SelectLevelType;
                if (cameraSceneID == ScenePyraminx.Instance.SceneID && levelType == Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Fight)
                {
                    backGroundName = "Play_Fight";
                }
                else
                {
                    // The enum value formats as its name.
                    backGroundName = string.Format("LevelSelect_{0}", levelType);
                }
            }
            else if (tableData.BackGroundTexture.Contains("/"))
            {
                // A name containing "/" is used as a full Resources path instead of being put
                // under BACKGROUND_PATH.
                isResourcesPath = true;
            }
            SetBackground(backGroundName, isResourcesPath);
            // Position and scale are applied even if SetBackground has just hidden the quad for a
            // missing texture.
            quad_scene_background.transform.localPosition = new Vector3(tableData.pX, tableData.pY, tableData.pZ);
            if (isOrthographic)
            {
                quad_scene_background.transform.localScale = CalculateBackgroundScale;
            }
            else
            {
                quad_scene_background.transform.localScale = new Vector3(tableData.scaleX, tableData.scaleY, 1);
            }
        }

        /// <summary>
        /// Finds four lights by name, which throws if any is missing, and switches them all off and
        /// back on from the last to the first, so each ends enabled.
        /// </summary>
        public void InitLight()
        {
            RyDebuger.Log("初始化灯光");
            Light l1 = GameObject.Find("directional_light").GetComponent<Light>();
            Light l2 = GameObject.Find("directional_light (1)").GetComponent<Light>();
            Light l3 = GameObject.Find("directional_light (2)").GetComponent<Light>();
            Light l4 = GameObject.Find("directional_light (3)").GetComponent<Light>();
            l1.enabled = false;
            l2.enabled = false;
            l3.enabled = false;
            l4.enabled = false;
            l4.enabled = true;
            l3.enabled = true;
            l2.enabled = true;
            l1.enabled = true;

        }

        /// <summary>
        /// Accessing mr.material gives this renderer its own material instance before the texture
        /// is assigned.
        /// </summary>
        public void SetBackground(string textureName,bool isResourcesPath = false)
        {
            MeshRenderer mr = quad_scene_background.GetComponent<MeshRenderer>();
            if (mr.enabled == false)
                mr.enabled = true;
            string path = isResourcesPath?textureName:BACKGROUND_PATH + textureName;
            Texture t = Resources.Load(path) as Texture;
            if (t == null)
            {
                RyDebuger.LogError(string.Format("没有找到名为{0}的图片，请检查路径{1}", textureName, path));
                quad_scene_background.gameObject.SetActive(false);
            }
            else
            {
                mr.material.mainTexture = t;
            }
        }

        /// <summary>
        /// The IsSetManager check makes registration and event subscription happen only once.
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<McCameraManager>())
            {
                McCameraManager cc = Instance;
                RyAbsFrame.SetRyManager<McCameraManager>(cc);
                Instance.RegisterCareEvent();
            }
        }

        protected override void RegisterCareEvent()
        {
            mcCameraListOriTable = Velmelor.LocalData.RyLocalDataWrapper<LD_McCameraTable>.AllData;
            RyAbsFrame.StaticWatchEvent(EventCode.Scene_In, SceneIn);
            RyAbsFrame.StaticWatchEvent(EventCode.Scene_Out, SceneOut);
            RyAbsFrame.StaticWatchEvent(RyEventCode.App_ReturnInit, data => isNeedToReLoad = true);
            ReadData();
            // The quad must be a direct child of the main camera, found once here and reused by
            // SceneIn.
            quad_scene_background = Camera.main.transform.FindChild("quad_scene_background").gameObject;
            quad_scene_background.gameObject.SetActive(false);

            GetFixedBackgroundScaleDic.Add(true,new Dictionary<bool, Func<Vector3, Vector3, Vector3>>
            {
                {true,XBYB},
                {false,XBYS}
            });
            GetFixedBackgroundScaleDic.Add(false,new Dictionary<bool, Func<Vector3, Vector3, Vector3>>
            {
                {true,XSYB},
                {false,XSYS}
            });
        }

        /// <summary>
        /// Both extents exceed the reference. When the screen's ratio is wider, x is kept and y
        /// becomes ori.y scaled by ori.x / ipad.x; when narrower, y is kept and x is scaled by
        /// ori.y / ipad.y.
        /// </summary>
        private Vector3 XBYB(Vector3 ori,Vector3 ipad)//x大 y大
        {
            float oriRate = ori.x / ori.y;
            float ipadRate = ipad.x / ipad.y;
            if (oriRate > ipadRate)//截取y轴
            {
                float result = ori.x / ipad.x * ori.y;
                return new Vector3(ori.x, result, 1);                
            }
            else if (oriRate < ipadRate)
            {
                float result = ori.y / ipad.y * ori.x;
                return new Vector3(result,ori.y, 1);
            }
            else
            {
                return ori;
            }
        }

        /// <summary>
        /// x大y小
        /// </summary>
        private Vector3 XBYS(Vector3 ori, Vector3 ipad)
        {
            // Same formula as the wider case of XBYB.
            float result = ori.x / ipad.x * ori.y;
            return new Vector3(ori.x,result,1);
        }

        /// <summary>
        /// Same formula as the narrower case of XBYB.
        /// </summary>
        private Vector3 XSYB(Vector3 ori, Vector3 ipad)
        {
            float result = ori.y / ipad.y * ori.x;
            return new Vector3(result,ori.y, 1);
        }

        /// <summary>
        /// Both extents are within the reference, so the kept axis is stretched by the reference
        /// ratio. Example: ori (5.625, 10), ipad (8, 10.667); ratios 0.5625 and 0.75, so x becomes
        /// 10.667 / 10 × 5.625 = 6, giving (6, 10, 1).
        /// </summary>
        private Vector3 XSYS(Vector3 ori, Vector3 ipad)
        {
            float oriRate = ori.x / ori.y;
            float ipadRate = ipad.x / ipad.y;
            if (oriRate > ipadRate)//截取y轴
            {
                float result = ipad.x / ori.x * ori.y;
                return new Vector3(ori.x,result, 1);
            }
            else if(oriRate<ipadRate)
            {
                float result = ipad.y / ori.y * ori.x;
                return new Vector3(result,ori.y, 1);
            }
            else
            {
                return ori;
            }
        }
    }
}
