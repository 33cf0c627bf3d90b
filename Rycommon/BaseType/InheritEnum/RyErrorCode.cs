/*
 * Error code family shared by projects: the static field initializers create nine codes with
 * explicit values 0 to 8 and register them under "RyErrorCode" in RyUshortEnum's tables. Project
 * subclasses add codes through the protected constructors. The base constructor first forces this
 * class's static initialization, so automatically numbered subclass codes start at 9. Converting a
 * ushort back to an instance goes through GetInstance, which looks the value up in that table.
 */
using Rycommon.Attribute;

namespace Rycommon.BaseType.InheritEnum
{
    /// <summary>
    /// 错误码（通讯返回码）基类，Common_* 为所有项目共用的错误码
    /// </summary>
    [RyEnumTypeName("RyErrorCode")]
    public class RyErrorCode : RyUshortEnum
    {
        /// <summary>
        /// Each explanation appears twice, once in the RyEnumExplain attribute and once as the
        /// constructor argument stored in EnumValueExplain; the two are separate copies, so editing
        /// one leaves the other unchanged.
        /// </summary>
        [RyEnumExplain("成功")]
        public static readonly RyErrorCode Common_Success = new RyErrorCode(0, "Common_Success", "成功");

        [RyEnumExplain("账号在其他地方登录")]
        public static readonly RyErrorCode Common_OtherLogin = new RyErrorCode(1, "Common_OtherLogin", "账号在其他地方登录");

        [RyEnumExplain("上传的数据为空")]
        public static readonly RyErrorCode Common_DtoNull = new RyErrorCode(2, "Common_DtoNull", "上传的数据为空");

        [RyEnumExplain("邮箱错误")]
        public static readonly RyErrorCode Common_EmailError = new RyErrorCode(3, "Common_EmailError", "邮箱错误");

        [RyEnumExplain("金币不足")]
        public static readonly RyErrorCode Common_GoldNotEnought = new RyErrorCode(4, "Common_GoldNotEnought", "金币不足");

        [RyEnumExplain("智力不足")]
        public static readonly RyErrorCode Common_IntellectNotEnought = new RyErrorCode(5, "Common_IntellectNotEnought", "智力不足");

        [RyEnumExplain("校验码错误")]
        public static readonly RyErrorCode Common_VerifyCodeError = new RyErrorCode(6, "Common_VerifyCodeError", "校验码错误");

        [RyEnumExplain("校验码已经过期")]
        public static readonly RyErrorCode Common_VerifyCodeExpired = new RyErrorCode(7, "Common_VerifyCodeExpired", "校验码已经过期");

        [RyEnumExplain("重置次数过多")]
        public static readonly RyErrorCode Common_ResetTooMuch = new RyErrorCode(8, "Common_ResetTooMuch", "重置次数过多");

        /// <summary>
        /// An explicit value goes into the given slot; reusing a value overwrites the earlier
        /// instance in the table.
        /// </summary>
        protected RyErrorCode(ushort index, string name, string instanceEnumExplain) : base(index, "RyErrorCode", name, instanceEnumExplain) { }

        protected RyErrorCode(string name, string instanceEnumExplain) : base("RyErrorCode", name, instanceEnumExplain) { }

        protected RyErrorCode() { }

        /// <summary>
        /// Creating an instance with the parameterless constructor forces this class's static
        /// initializer, so all the Common_* codes are registered.
        /// </summary>
        private static void StaticInit()
        {
            RyErrorCode temp = new RyErrorCode();
        }

        /// <summary>
        /// For example, (RyErrorCode)4 yields Common_GoldNotEnought; an unused value below the
        /// highest registered one yields null.
        /// </summary>
        public static explicit operator RyErrorCode(ushort sourceIndex)
        {
            return GetInstance<RyErrorCode>(sourceIndex);
        }
    }
}
