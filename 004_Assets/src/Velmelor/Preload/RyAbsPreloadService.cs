/*
 * Declares a module with no behaviour of its own: its constructor is empty and ResetServiceId
 * assigns no module id.
 */
using Com.Dorvilio.Model;
using Rycommon.Event;
using Rycommon.Frame;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;

namespace Velmelor.Preload
{
    public class RyAbsPreloadModule : RyAbsModule
    {

        public RyAbsPreloadModule()
        {

        }

        protected override void ResetServiceId()
        {
        }
    }
}
