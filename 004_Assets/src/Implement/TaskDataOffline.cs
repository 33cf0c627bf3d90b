/*
 * Offline task data holder with no loading and no event hooks, reached through a lazily created
 * Instance.
 */
using System;

namespace Implement
{
    public sealed class TaskDataOffline : AbsTaskData
    {
        /// <summary>
        /// ThreadStatic gives each thread its own lazily created instance.
        /// </summary>
        [ThreadStatic]
        private static TaskDataOffline m_Instance;
        static TaskDataOffline()
        {
        }

        private TaskDataOffline() { }

        public static TaskDataOffline Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new TaskDataOffline());
            }
        }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }
    }
}
