/*
 * Shows one formula entry, which is either a local table row or a formula downloaded from the
 * server, and opens it when clicked. Draw chooses the display from whether data.Table is set. A
 * click needs at least one intellect point and asks McFormulaManager for the formula by table id
 * or by ExtraID. The reply goes through OnRequestFormula, which waits for McRotateManager to allow
 * a start. RequestFormulaCallBack then opens the local formula view, or for a downloaded formula
 * it may fetch a thumbnail under a loading view, then changes scene and opens the custom formula
 * view.
 */
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Extend;
using Velmelor.View;
using System;
using System.Collections;
using UnityEngine;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.View;

namespace Implement
{
    public class McFormulaCell : RyCell
    {
        #region 控件
        /// <summary>
        /// 公式按钮
        /// </summary>
        RyUEButton button_formula;
        /// <summary>
        /// 公式名字
        /// </summary>
        UILabel label_formula_title;
        /// <summary>
        /// 公式简介
        /// </summary>
        UILabel label_synopsis;
        /// <summary>
        /// 表明公式已查看
        /// </summary>
        UISprite sprite_has_bought;
        /// <summary>
        /// 下载公式的小图
        /// </summary>
        UITexture texture_little_img;
        #endregion
        /// <summary>
        /// Resolved once when the cell is constructed and used for start checks and for resetting
        /// the puzzle.
        /// </summary>
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        /// <summary>
        /// Exactly one of Table or Extra is set, depending on which McFormulaCellData constructor
        /// built it.
        /// </summary>
        McFormulaCellData data;
        #region 重写的方法
        /// <summary>
        ///获取组件方法
        /// </summary>
        protected override void GetElement()
        {
            button_formula = transform.FindChild("button_formula").GetComponent<RyUEButton>();
            label_formula_title = transform.FindChild("label_formula_title").GetComponent<UILabel>();
            label_synopsis = transform.FindChild("label_synopsis").GetComponent<UILabel>();
            sprite_has_bought = transform.FindChild("sprite_has_bought").GetComponent<UISprite>();
            texture_little_img = transform.FindChild("texture_little_img").GetComponent<UITexture>();
        }
        /// <summary>
        /// 初始化数据方法
        /// </summary>
        protected override void InitData()
        {
            // Null if ItemBase.data is not a McFormulaCellData; Draw reads it without a check.
            data = ItemBase.data as McFormulaCellData;
        }
        /// <summary>
        /// 绘图方法
        /// </summary>
        protected override void Draw()
        {
            // A null Table means the entry was built from a downloaded formula.
            if (data.Table == null)
            {
                OnDownLoadFormula();
            }
            else
            {
                OnLocalFormula();
            }
            // The viewed marker is always cleared on draw; RequestFormulaCallBack shows it after a
            // formula opens.
            sprite_has_bought.gameObject.SetActive(false);
            button_formula.OnClicked = OnClickFormula;
        }

        private void OnLocalFormula()
        {
            // Table strings are localization keys, while downloaded names in OnDownLoadFormula are
            // shown as they are.
            label_formula_title.text = McUsing.GetIl8N(data.Table.Title);
            label_synopsis.text = McUsing.GetIl8N(data.Table.Synopsis);



            // Local formulas never show a thumbnail.
            texture_little_img.gameObject.SetActive(false);
        }

        private void OnDownLoadFormula()
        {
            label_formula_title.text = data.Extra.FormulaName;
            label_synopsis.text = data.Extra.Synopsis;


            // The thumbnail is looked up by puzzle name and ExtraID; a null result hides the
            // image.
            Texture texture = RyAbsFrame.GetRyManager<FormulaImgManager>().GetClassicTexture(data.Extra.McName, data.ExtraID);
            if (texture == null)
            {
                texture_little_img.gameObject.SetActive(false);
            }
            else
            {
                texture_little_img.gameObject.SetActive(true);
                texture_little_img.mainTexture = texture;
            }

        }
        #endregion
        /// <summary>
        /// 点击公式
        /// </summary>
        private void OnClickFormula()
        {
            PlayClickSound();
            int intellectCount = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
            // With 0 intellect, for example, a tip is shown and no request is sent.
            if (intellectCount < 1)//如果智力不足
            {
                RyUnityExtend.CreateFloatTipView(this, "智力不足无法观看公式");
                return;
            }
            // Extra is null for table entries, which selects Table.id over ExtraID.
            bool isTableFormulaType = data.Extra == null;
            RyAbsFrame.GetRyManager<McFormulaManager>().RequestFormula(isTableFormulaType, isTableFormulaType ? data.Table.id : data.ExtraID, OnRequestFormula);
        }
        /// <summary>
        /// 打开一个公式
        /// </summary>
        private void OnRequestFormula()
        {
            //如果此时不允许开始
            if (!mcRotateManager.IsAllowStart)
            {
                RyDebuger.LogError("没有允许开始的时候不能进公式");
                // Asks McRotateManager to break its init and continues in RequestFormulaCallBack
                // once that finishes.
                mcRotateManager.RequestBreakInit(false, RequestFormulaCallBack);
            }
            else
            {
                RequestFormulaCallBack();
            }
        }
        #region 打开公式之后需要做的事情
        private void RequestFormulaCallBack()
        {
            // Marks on the play view that the scene is being left for a formula.
            ViewPlayTarget.Instance.isGoToFormula = true;
            sprite_has_bought.gameObject.SetActive(true);
            // The current camera is saved before the view or scene changes.
            RyAbsFrame.GetRyManager<McCameraManager>().SaveNowCamera();
            bool isTableRequest = data.Extra == null;
            if (isTableRequest)
            {
                OnRequestLoaclFormula();
            }
            else
            {
                // The loading view is closed either by GetDownLoadTexture after the download or
                // straight away in the else branch.
                this.ExIssueEvent(RyEventCode.View_CreateLoading, null, null);
                if (data.isNeedExtraLittleIMG)
                {
                    // Downloads the thumbnail before the formula opens; OnRequestDownLoadFormula
                    // runs as its finish callback.
                    RyAbsFrame.StaticStartCoroutine(GetDownLoadTexture(data.ExtraLittleTexturePath, OnRequestDownLoadFormula));
                }
                else
                {
                    this.ExIssueEvent(RyEventCode.View_Close, null, null);
                    OnRequestDownLoadFormula();
                }
            }
        }
        /// <summary>
        /// 打开数据库中的公式
        /// </summary>
        private void OnRequestLoaclFormula()
        {
            // Resets the puzzle to the table formula before the formula view opens.
            mcRotateManager.ResetNewMc(data.Table);
            this.ExIssueEvent(EventCode.View_OpenMcFormula, data.Table, null);
        }
        /// <summary>
        /// 寻找服务器公式
        /// </summary>
        private void OnRequestDownLoadFormula()
        {
            // Saves a flag in ExtraData marking that the formula was opened from the play scene.
            RyAbsFrame.GetRyData<ExtraData>().SaveData<bool>("IsFormulaFromPlayScene", true, true);
            mcRotateManager.ResetNewMc(data.Extra);
            RyAbsFrame.GetRyManager<McCustomFormulaManager>().SaveCurrentFormula(data.Extra, data.ExtraID);
            // The camera settings use the scene id and standard name of ScenePyraminx.
            CameraSettingInfo info = new CameraSettingInfo((int)ScenePyraminx.Instance.SceneID, ScenePyraminx.Instance.GetStandedName, false);
            this.ExIssueEvent(EventCode.Scene_In, info, null);
            McCustomFormulaManager manager = RyAbsFrame.GetRyManager<McCustomFormulaManager>();
            manager.SaveCurrentFormula(data.Extra, data.ExtraID);
            // The custom formula is initialised on the puzzle root that the next line passes to
            // the view.
            manager.InitByFormula(mcRotateManager.McRoot, true);
            this.ExIssueEvent(EventCode.View_OpenCustomFormula, mcRotateManager.McRoot, null);

        }
        /// <summary>
        /// Fetches ServerUrl + path with WWW and waits for it in a coroutine. It then stores the
        /// texture in ExtraData under "SystemFromulaIMG", closes the loading view and calls
        /// onFinish if it is given.
        /// </summary>
        private IEnumerator GetDownLoadTexture(string path, Action onFinish)
        {
            WWW www = new WWW(RyAppDataModel.ServerUrl + path);
            yield return www;
            if (www.isDone)
            {
                Texture temp = www.texture;
                RyAbsFrame.GetRyData<ExtraData>().SaveData<Texture>("SystemFromulaIMG", temp, true);
                this.ExIssueEvent(RyEventCode.View_Close, null, null);
                if (onFinish != null)
                {
                    onFinish();
                }
            }
        }
        #endregion
        /// <summary>
        /// Plays the click sound effect through McUsing.
        /// </summary>
        private void PlayClickSound()
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }
    }
}
