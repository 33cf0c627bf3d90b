/*
 * An AbsFriendData singleton whose InitData and RegisterCareEvent are empty, so it adds no state
 * and watches no events of its own; each thread gets its own instance.
 */
using System;

namespace Implement {
    public sealed class FriendDataOffline : AbsFriendData {
        #region 单例
        [ThreadStatic]
        private static FriendDataOffline _instance;
        private FriendDataOffline() { }
        public static  FriendDataOffline Instance {
            get { return _instance ?? (_instance = new FriendDataOffline()); }
        }
        #endregion
        protected override void InitData() {

        }
        protected override void RegisterCareEvent() {  
        }

    }
}
