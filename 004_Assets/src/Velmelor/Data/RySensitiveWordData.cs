/*
 * Checks words against the sensitive-word table loaded from local data. SetToFrame creates,
 * initialises and registers the per-thread instance, and isVaild needs that to have happened
 * first, since InitData is what fills the list it searches.
 */
using System.Collections.Generic;
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.LocalData;

namespace Velmelor.Data
{
    public class RySensitiveWordData : RyDataBase
    {
    	
        [System.ThreadStatic] private static RySensitiveWordData _instance;
        protected RySensitiveWordData()
        {
		}

        public bool IsExecuteLogin { get; protected set; }
        
        private List<LD_SensitiveWordTable> allSwordData;
        
        private static RySensitiveWordData Instance
        {
            get { return _instance ?? (_instance = new RySensitiveWordData()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetData<RySensitiveWordData>())
            {
                var instance = Instance;
                instance.Init();
                RyAbsFrame.SetRyData(instance);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
       

        protected override void InitData()
        {
			// Keeps the reference returned by AllData; lookups use it as is.
			allSwordData= RyLocalDataWrapper<LD_SensitiveWordTable>.AllData;
		}

        protected override void RegisterCareEvent()
        {
        }
        
	    public bool isVaild(string word)
        {
	    	// Exact, case-sensitive whole-string match found by a linear scan: with "abc" in the
	    	// table, "abc" returns false and "xabcx" returns true.
	    	LD_SensitiveWordTable all = allSwordData.Find(r => r.SensitiveWord == word);
            return all == null;
	    }
    }
}
