/*
 * A byte enum-like type naming four scene life-cycle moments: created, hidden, activated and
 * closed. Each is registered in the base class under "RySceneLifeEventType" with an explanation
 * string. RySceneBase uses these instances as keys for its life-event handlers.
 */
using Rycommon.BaseType.InheritEnum;

namespace Velmelor.Scene
{
    public class RySceneLifeEventType : RyByteEnum
    {
        /// <summary>
        /// The field is named Inited, but it is registered under the name "Created", so name-based
        /// lookups must use "Created".
        /// </summary>
        public static readonly RySceneLifeEventType Inited = new RySceneLifeEventType("Created", "场景被创建时");

        public static readonly RySceneLifeEventType Hide = new RySceneLifeEventType("Hide", "场景被隐藏时");

        public static readonly RySceneLifeEventType Active = new RySceneLifeEventType("Active", "场景被激活时");

        public static readonly RySceneLifeEventType Close = new RySceneLifeEventType("Close", "场景被关闭时");



        protected RySceneLifeEventType(byte index, string name, string instanceEnumExplain) : base(index, "RySceneLifeEventType", name, instanceEnumExplain) { }

        protected RySceneLifeEventType(string name, string instanceEnumExplain) : base("RySceneLifeEventType", name, instanceEnumExplain) { }

        protected RySceneLifeEventType()
        {
        }

        /// <summary>
        /// Creating an instance makes C# run the static field initializers first, which registers
        /// the four instances above.
        /// </summary>
        private static void StaticInit()
        {
            var tmp = new RySceneLifeEventType();
        }

        public override string TypeName
        {
            get { return "RySceneLifeEventType"; }
        }

        public static explicit operator RySceneLifeEventType(byte sourceIndex)
        {
            // Follows the same rule as the RySceneId cast: it returns null only when sourceIndex
            // is above the stored index plus one, and otherwise reads the registered list.
            int maxIndex = RyByteEnum.SonTypeInstanceIndexDictionary["RySceneLifeEventType"];
            byte maxIndexNum = (byte)(maxIndex + 1);
            if (sourceIndex > maxIndexNum)
            {
                return null;
            }
            return RyByteEnum.SonTypeInstanceListDictionary["RySceneLifeEventType"][sourceIndex] as RySceneLifeEventType;
        }
    }
}
