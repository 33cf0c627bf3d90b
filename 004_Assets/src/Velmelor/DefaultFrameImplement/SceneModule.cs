/*
 * Declares the scene module with a private constructor and a lazily created per-thread instance;
 * unlike the other modules here it has no SetToFrame.
 */
using Rycommon.Debug;
using Velmelor.Scene;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class SceneModule : RyAbsSceneModule
    {
        [System.ThreadStatic] private static SceneModule _instance;

        static SceneModule()
        {
        }

        private SceneModule()
        {
        }

        private static SceneModule Instance
        {
            get { return _instance ?? (_instance = new SceneModule()); }
        }
    }
}
