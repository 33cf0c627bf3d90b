/*
 * Pairs a scene id with an optional action, both set at construction and read-only afterwards.
 */
using System;

namespace Velmelor.Scene
{
    public class RySceneCreateInfo
    {
        public RySceneCreateInfo(RySceneId rySceneId, Action cacheAction = null)
        {
            RySceneId = rySceneId;
            CacheAction = cacheAction;
        }

        public RySceneId RySceneId { get; private set; }

        public Action CacheAction { get; private set; }
    }
}
