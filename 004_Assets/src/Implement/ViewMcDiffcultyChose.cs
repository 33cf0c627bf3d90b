/*
 * Singleton view that reads the selected puzzle's SceneClassicMcInfo from its event data and shows
 * a description chosen by asset name. InitData must run before DrawFixedView and CreatDtoPass,
 * because both read the stored info. CreatDtoPass builds a DtoPass message with the asset name,
 * the Classisc level type and a given level index.
 */
using Implement.View;
using Velmelor.View.Ngui;
using Rycommon.Event;

namespace Implement
{
    public sealed class ViewMcDiffcultyChose : RyViewBase
    {
        //******************* 私有字段 *********************** //
        [System.ThreadStatic]
        private static ViewMcDiffcultyChose _instance;                                // 静态实例

        /// <summary>
        /// Set in InitData and null until then.
        /// </summary>
        private SceneClassicMcInfo sceneClassicMcInfo;

        /// <summary>
        /// 私有构造方法
        /// </summary>
        private ViewMcDiffcultyChose()
            : base("view_mc_diffculty_chose", false, Velmelor.View.RyViewType.Normal, ImplViewId.ViewMcDiffcultyChose, ViewHasFixedType.Have, true, true)
        {
        }

        /// <summary>
        /// 单例
        /// </summary>
        public static ViewMcDiffcultyChose Instance
        {
            get { return _instance ?? (_instance = new ViewMcDiffcultyChose()); }
        }

        /// <summary>
        /// The difficulty goes straight into LevelIndex with no range check: 2 becomes LevelIndex 2
        /// for the current asset.
        /// </summary>
        private Com.Dorvilio.Model.McProtobufMessage.DtoPass CreatDtoPass(int DiffcultyIndex)
        {
            Com.Dorvilio.Model.McProtobufMessage.DtoPass msg = new Com.Dorvilio.Model.McProtobufMessage.DtoPass()
            {
                McName = sceneClassicMcInfo.AssetName,
                PassLevelType = Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc,
                LevelIndex = DiffcultyIndex
            };
            return msg;
        }

        /// <summary>
        /// 〖必须重写〗数据初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitData()
        {
            // Data must be an RyEventData; otherwise the as-cast yields null and the next call
            // throws.
            RyEventData eventData = this.Data as RyEventData;
            sceneClassicMcInfo = eventData.GetEventData<SceneClassicMcInfo>();
        }

        /// <summary>
        /// 〖必须重写〗通用元素初始化回调。此方法仅执行一次
        /// </summary>
        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定元素初始化回调。
        /// </summary>
        protected override void InitFixdeElement()
        {

        }

        /// <summary>
        /// 〖必须重写〗动态元素初始化回调。
        /// </summary>
        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定事件注册回调。
        /// </summary>
        protected override void RegisterFixedEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗动态事件注册回调。
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗通用事件监听注册回调。
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 〖必须重写〗固定方法。
        /// <para>此方法会阻断后续逻辑（后续逻辑将在动画结束后调用）</para>
        /// <para>如果无需此功能，请勿做任何操作或重写动画回调</para>
        /// </summary>
        protected override void DrawFixedView()
        {
            // Names are compared exactly and case-sensitively; any other asset name leaves
            // lebel_desc unset by this method.
            if (sceneClassicMcInfo.AssetName.Equals("mc_triple_triangle"))
            {
                SetRyLabelForIl8n("lebel_desc", "魔方三阶三角形");
            }
            else if (sceneClassicMcInfo.AssetName.Equals("mc_double_triangle"))
            {
                SetRyLabelForIl8n("lebel_desc", "魔方二阶三角形");
            }
        }

        /// <summary>
        /// 〖必须重写〗需要执行的动态方法，动态方法将在固定方法之后被调用。
        /// </summary>
        protected override void DrawDynamicView()
        {
        }
    }
}
