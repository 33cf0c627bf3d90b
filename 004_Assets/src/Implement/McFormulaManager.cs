/*
 * Tracks which formulas count as bought, keyed by ID. AddNewDic registers an ID as locked, and
 * RequestFormula runs the callback at once for non-local formulas or for local ones already marked
 * bought. Otherwise it records CurrentFormulaID and calls SendFormulaPro, which marks that ID
 * bought before running the callback. IsBoughtFormula and RequestFormula index the dictionary
 * directly, so an ID must be added with AddNewDic before it is queried.
 */
using System;
using System.Collections.Generic;
using Rycommon.Debug;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using DG.Tweening;
using UnityEngine;

namespace Implement
{
    /// <summary>
    /// 魔方公式入口，管理购买，显示等功能
    /// </summary>
    public sealed class McFormulaManager : RyAbsManager
    {
        #region 初始化单例
        /// <summary>
        /// ThreadStatic gives each thread its own _instance; the Instance getter is private, so
        /// outside code reaches the manager only through SetToFrame.
        /// </summary>
        [ThreadStatic]
        private static McFormulaManager _instance;
        static McFormulaManager() { }
        private McFormulaManager()
        {
        }
        private static McFormulaManager Instance
        {
            get
            {
                return _instance ?? (_instance = new McFormulaManager());
            }
        }
        #endregion

        #region 初始化

        /// <summary>
        /// 设置到框架中
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<McFormulaManager>())
            {
                var ta = Instance;
                ta.Init();
                RyAbsFrame.SetRyManager<McFormulaManager>(ta);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }

        }

        /// <summary>
        /// 将本地项目加入字典
        /// </summary>
        /// <param name="formulaID"></param>
        public void AddNewDic(int formulaID)
        {
            // Removing first lets the call repeat for the same ID without an exception, and it
            // always resets that entry to locked.
            if (isBuyFormulaDic.ContainsKey(formulaID))
            {
                isBuyFormulaDic.Remove(formulaID);
            }
            isBuyFormulaDic.Add(formulaID, false);//默认上锁
        }
        /// <summary>
        /// 清空字典
        /// </summary>
        public void CleanDic()
        {
            isBuyFormulaDic.Clear();
        }

        protected override void RegisterCareEvent()
        {

        }
        #endregion

        /// <summary>
        /// 所有的项目状态字典，当前只判断本地项目的状态
        /// </summary>
        private Dictionary<int, bool> isBuyFormulaDic = new Dictionary<int, bool>();

        /// <summary>
        /// Set by RequestFormula just before SendFormulaPro is called; SendFormulaPro uses it to
        /// decide which entry to unlock.
        /// </summary>
        private int CurrentFormulaID = -1;

        public void RequestFormula(bool isLocal, int formulaID, Action callback = null)
        {

            if (isLocal == false)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            CurrentFormulaID = formulaID;
            // An ID that was never added with AddNewDic throws KeyNotFoundException here.
            if (isBuyFormulaDic[formulaID] == true)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            else
            {
                SendFormulaPro(callback);
                return;
            }
        }

        private void SendFormulaPro(Action callBack)
        {
            // The entry is marked bought before the callback runs, so IsBoughtFormula already
            // returns true inside the callback.
            isBuyFormulaDic[CurrentFormulaID] = true;

            if (callBack != null)
            {
                callBack();
            }
            RyDebuger.Log("请求公式成功");
        }

        public bool IsBoughtFormula(int id)
        {
            // Returns false for an ID registered but not yet requested; an ID never added throws
            // KeyNotFoundException.
            return  isBuyFormulaDic[id];
        }
    }
}
