/*
 * Once the frame is initialized, finds the IRyManager types in the executing assembly by
 * reflection, creates one instance of each, stores it by type name and initializes it with the
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Rycommon.Frame;
using Rycommon.Utility;
using Velmelor.Frame;
using Rycommon.Debug;
using Velmelor.Extend;

namespace Velmelor.Manager
{

    public class Ryu3dManagerModule : RyAbsManagerModule
    {

        private Dictionary<string, Type> managerTypeDictionary;
        private Dictionary<string, IRyManager> managerDictionary = new Dictionary<string, IRyManager>();

        public Ryu3dManagerModule() { }

        public override RyModuleId ModuleId
        {
            get { return RyModuleId.Manager; }
        }

        

        protected override void onFrameInited()
        {
            base.onFrameInited();
            Assembly assembly = Assembly.GetExecutingAssembly();
            managerTypeDictionary = RyReflection.GetTypeDictionary<IRyManager>(assembly);
            LauncherAllManager();
        }

        private void LauncherAllManager()
        {
            foreach (Type type in managerTypeDictionary.Values)
            {
                // Activator.CreateInstance needs a parameterless constructor. A type that does not
                // cast to IRyManager stops the loop, so the remaining types are not launched.
                var manager = Activator.CreateInstance(type) as IRyManager;
                if (manager == null)
                {
                    RyDebuger.LogError(string.Format("目标管理器类型{0}创建失败！", type.Namespace));
                    return;
                }
                // Keys are short type names, so two types with the same name in different
                // namespaces would make Add throw.
                managerDictionary.Add(type.Name,manager);
                manager.Init(Frame);
            }
        }
        
    }

}
