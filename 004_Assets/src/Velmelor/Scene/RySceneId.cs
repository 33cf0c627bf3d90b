/*
 * A ushort enum-like type for scene ids, registered in the base class under the type name
 * "RySceneId". It declares no instances of its own.
 */
using Rycommon.BaseType.InheritEnum;

namespace Velmelor.Scene
{
    public class RySceneId : RyUshortEnum
    {

        protected RySceneId(ushort index, string name, string instanceEnumExplain) : base(index, "RySceneId", name, instanceEnumExplain) { }

        protected RySceneId(string name, string instanceEnumExplain) : base("RySceneId", name, instanceEnumExplain) { }

        protected RySceneId()
        {
        }

        private static void StaticInit()
        {

        }

        public override string TypeName
        {
            get { return "RySceneId"; }
        }

        public static explicit operator RySceneId(ushort sourceIndex)
        {
            // Returns null only when sourceIndex is greater than the stored index value plus one.
            // Otherwise the instance is taken from the base class's list for this type.
            int maxIndex = RyUshortEnum.SonTypeInstanceIndexDictionary["RySceneId"];
            ushort maxIndexNum = (ushort)(maxIndex + 1);
            if (sourceIndex > maxIndexNum)
            {
                return null;
            }
            return RyUshortEnum.SonTypeInstanceListDictionary["RySceneId"][sourceIndex] as RySceneId;
        }

        /// <summary>
        /// Both names add a suffix to Literals. For example, "Main" gives "Main_Activater" and
        /// "Main_Model".
        /// </summary>
        public string ActivetarName { get { return Literals + "_Activater"; } }

        public string ModelName { get { return Literals + "_Model"; } }
    }
}
