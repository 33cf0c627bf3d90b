/*
 * An extensible enum of view ids built on RyUshortEnum. Each public static readonly field
 * registers one id with a literal name and an explanation. The name properties append fixed
 * suffixes to Literals to form the model, activator, animation and action names, and the explicit
 * int cast looks an id up by index in the base type's registry under the key RyViewId.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Attribute;

namespace Velmelor.View 
{
    /// <summary>
    /// 视图 ID
    /// <para>包含视图所在包名和视图模型所在命名空间的信息</para>
    /// <para>规定所有视图的ID</para>
    /// </summary>
    [RyEnumTypeName("RyViewId")]
    public class RyViewId : RyUshortEnum
    {
        protected RyViewId(string name, string instanceEnumExplain)
            : base("RyViewId", name, instanceEnumExplain)
        {
        }

        protected RyViewId(ushort index, string name, string instanceEnumExplain)
            : base(index,"RyViewId", name,instanceEnumExplain)
        {
        }

        /// <summary>
        /// Parameterless constructor, used by StaticInit.
        /// </summary>
        protected RyViewId()
        {
            
        }

        /// <summary>
        /// 静态构造方法 每个ID的创建方式
        /// </summary>
        private static void StaticInit()
        {
            // Constructing an instance makes the runtime run the type's static initializers first,
            // and those create every id field below.
            RyViewId viewId = new RyViewId();
        }

        public static readonly RyViewId view_dialog = new RyViewId("view_dialog", "会话视图");
        public static readonly RyViewId ViewFloatTip = new RyViewId("ViewFloatTip", "浮动文字视图");

        public static readonly RyViewId ViewOpsat = new RyViewId("ViewOpsat", "通讯视图");

        /// <summary>
        /// 加载视图
        /// </summary>
        public static readonly RyViewId view_loading = new RyViewId("tk_view_loading", "加载视图");

        /// <summary>
        /// 登陆视图
        /// </summary>
        public static readonly RyViewId view_login = new RyViewId("tk_view_login", "登录视图");
        /// <summary>
        /// 公告视图
        /// </summary>
        public static readonly RyViewId view_notice = new RyViewId("view_notice", "公告视图");

        /// <summary>
        /// 模型名称
        /// </summary>
        public string ModelName
        {
            // Appends _Model to Literals; if Literals is X, the result is X_Model. The three
            // properties below follow the same pattern with their own suffixes.
            get { return Literals + "_Model"; }
        }
        /// <summary>
        /// 激活器名称
        /// <para>用于拉起视图</para>
        /// </summary> 
        public string ActivetarName
        {
            get { return Literals + "_Activater"; }
        }
        /// <summary>
        /// 动画名称
        /// </summary>
        public string AnimationName
        {
            get { return Literals + "_Animation"; }
        }
        /// <summary>
        /// 响应器名称
        /// <para>响应器名称</para>
        /// </summary>
        public string ActionName
        {
            get { return Literals + "_Action"; }
        }

        /// <summary>
        /// 显式转换 名字
        /// </summary>
        /// <param name="sourceIndex"></param>
        /// <returns></returns>
        public static explicit operator RyViewId(int sourceIndex)
        {
            var index = sourceIndex;
            // count is the stored index plus one, and only an index above count returns null.
            // Example: with a stored value of 5, count is 6, so index 7 returns null while 6 still
            // reaches the list lookup.
            int count = SonTypeInstanceIndexDictionary["RyViewId"] + 1;
            if (index > count)
            {
                return null;
            }
            return SonTypeInstanceListDictionary["RyViewId"][index] as RyViewId;
        }

        /// <summary>
        /// Matches the key used by the base constructors and by both registry dictionaries.
        /// </summary>
        public override string TypeName
        {
            get { return "RyViewId"; }
        }
    }
}
