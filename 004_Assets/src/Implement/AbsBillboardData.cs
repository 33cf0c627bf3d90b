/*
 * Abstract store for a world and a self billboard list, plus the current user's own entry taken
 * from each; subclasses decide how these get filled.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;

namespace Implement{
    public abstract class AbsBillboardData : RyDataBase
    {
        public List<DtoBillboard> world_Billboard_list;
        public List<DtoBillboard> self_Billboard_list;

        public DtoBillboard WorldBillboard_MyPos;
        public DtoBillboard FriendBillboard_MyPos;

    }

}
