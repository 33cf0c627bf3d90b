/*
 * Declares an abstract module that subclasses complete by returning the dynamic data object for a
 * given RyDynamicDataId.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Data;
using Rycommon.Debug;
using Rycommon.Frame;
using Velmelor.Data;
using Velmelor.DynamicData;

namespace Velmelor.DynamicData
{
    public abstract class RyTestAbsDynamicDataModule : RyTestAbsModule
    {
        protected RyTestAbsDynamicDataModule() : base()
        {
        }

        public abstract IRyDynamicData GetData(RyDynamicDataId dynamicDataId);
    }
}
