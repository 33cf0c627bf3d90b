/*
 * Displays one puzzle entry on the detail page and picks its visual state from player and
 * catalogue data. InitData must run before Draw, because Draw and every status helper read
 * detailCellData. Draw fills the name, level and experience rows, then calls JudgeMcStatus.
 * JudgeMcStatus tries the states in a fixed priority: unlocked, then an active experience card,
 * then limit-free, and otherwise locked. The experience-card state registers a repeating timer
 * through the event bus. When the card expires, the timer is destroyed and the status is judged
 * again, and OnDestroy destroys the timer if it is still live.
 */
using Implement.View;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.Il8n;
using System;
using System.Collections.Generic;
using UnityEngine;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Enum;

namespace Implement
{
    /// <summary>
    /// 展示详细页中面魔方的cell
    /// </summary>
    public sealed class McDetailCell : RyCell
    {
        #region 控件
        /// <summary>
        /// Shown only for the "mc_skewb_cube" entry, and only while it is still locked.
        /// </summary>
        RyUEButton button_share_now;

        /// <summary>
        /// UnLockPrice按钥
        /// </summary>
        RyUEButton button_unlock;

        /// <summary>
        /// 经验标题y:的y文本
        /// </summary>
        UILabel label_exp_value;

        /// <summary>
        /// 有公式的标题
        /// </summary>
        UILabel label_has_formula;

        /// <summary>
        /// 可购买的智力次数的文本
        /// </summary>
        UILabel label_intellect_count;

        /// <summary>
        /// 等级标题x:的x文本
        /// </summary>
        UILabel label_level_value;

        /// <summary>
        /// 魔方名字的文本
        /// </summary>
        UILabel label_mc_name;

        /// <summary>
        /// Caption of the share button; its localized text is set in OnShareUnlockCondition.
        /// </summary>
        UILabel label_share_now;

        /// <summary>
        /// Shown only on the share-to-unlock entry, where it replaces the level and experience
        /// rows.
        /// </summary>
        UILabel label_unlock_condition;
        /// <summary>
        /// 限免的文本
        /// </summary>
        UILabel label_limit_free;
        /// <summary>
        /// Tag caption for the experience-card state.
        /// </summary>
        UILabel label_experience_card;
        /// <summary>
        /// Countdown text, rewritten on every timer tick by LabelUpdate.
        /// </summary>
        UILabel label_experience_card_tiem_leave;
        /// <summary>
        /// 经验标题
        /// </summary>
        UISprite sprite_exp_title;

        /// <summary>
        /// 等级标题
        /// </summary>
        UISprite sprite_level_title;

        /// <summary>
        /// 魔方背景的贴图
        /// </summary>
        UITexture texture_background;

        /// <summary>
        /// 魔方的贴图
        /// </summary>
        UITexture texture_mc;

        /// <summary>
        /// 限免的插件
        /// </summary>
        UIWidget widget_limit_free;
        /// <summary>
        /// Shown only when formulaData has a table whose AssetsName matches this puzzle.
        /// </summary>
        UIWidget widget_has_formula;
        /// <summary>
        /// Container of the experience-card tag and countdown; it is visible only while the
        /// experience-card state is active.
        /// </summary>
        UIWidget widget_experience_card;
        #endregion
        /// <summary>
        /// Makes GetElement do its FindChild lookups only once per instance.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Background used for the locked state.
        /// </summary>
        private const string GRAY_BACKGROUND_PATH = "texture/cell/mc_detail_cell_gray_rect";
        /// <summary>
        /// Background used for the unlocked, limit-free and experience-card states.
        /// </summary>
        private const string BLUE_BACKGROUND_PATH = "texture/cell/mc_detail_cell_blue_rect";
        /// <summary>
        /// Folder prefix; the asset name is appended to get the gray puzzle image.
        /// </summary>
        private const string GRAY_MC_PATH = "texture/mc_gray/";
        /// <summary>
        /// Set by InitData from ItemBase.data and read by every drawing and status method.
        /// </summary>
        private McDetailCellData detailCellData;
        /// <summary>
        /// Kept so that the same descriptor can be passed to Timer_Destroy.
        /// </summary>
        private RyCreateTimerInfo TimerInfo;
        /// <summary>
        /// Expiry of the experience card; JudgeIsExperienceCard sets it and LabelUpdate counts down
        /// to it.
        /// </summary>
        private DateTime itemOverTime;
        /// <summary>
        /// Catalogue data: the limit-free dictionary and the colored puzzle textures.
        /// </summary>
        private McDetailData staticDetailData = RyAbsFrame.GetRyData<McDetailData>();
        private McFormulaData formulaData = RyAbsFrame.GetRyData<McFormulaData>();
        /// <summary>
        /// Last state chosen by JudgeMcStatus; OnDestroy reads it to decide whether a timer may
        /// still be running.
        /// </summary>
        private McStatus CurrentStatus;
        private AbsUserData userData = RyAbsFrame.GetRyData<AbsUserData>();
        /// <summary>
        /// Reads detailCellData, so it is only meaningful after InitData has run.
        /// </summary>
        public string McName { get { return detailCellData.McAssestName; } }
        /// <summary>
        /// Set by DestroyTimer so that OnDestroy does not send a second Timer_Destroy after expiry.
        /// </summary>
        private bool isTimerDestroy;
        #region 重写的方法
        /// <summary>
        ///获取组件方法
        /// </summary>
        protected override void GetElement()
        {
            // Each FindChild path must match the prefab hierarchy, or the lookup and GetComponent
            // chain fails here.
            if (!isInit)
            {
                button_share_now = transform.FindChild("button_share_now").GetComponent<RyUEButton>();
                button_unlock = transform.FindChild("button_unlock").GetComponent<RyUEButton>();
                label_exp_value = transform.FindChild("label_exp_value").GetComponent<UILabel>();
                label_has_formula = transform.FindChild("widget_has_formula/label_has_formula").GetComponent<UILabel>();
                // The price label is a child of the unlock button, so it shows and hides with that
                // button.
                label_intellect_count = transform.FindChild("button_unlock/label_intellect_count").GetComponent<UILabel>();
                label_level_value = transform.FindChild("label_level_value").GetComponent<UILabel>();
                label_mc_name = transform.FindChild("label_mc_name").GetComponent<UILabel>();
                label_experience_card = transform.FindChild("widget_experience_card/label_experience_card").GetComponent<UILabel>();
                label_experience_card_tiem_leave = transform.FindChild("widget_experience_card/label_experience_card_tiem_leave").GetComponent<UILabel>();
                label_share_now = transform.FindChild("button_share_now/label_share_now").GetComponent<UILabel>();
                label_unlock_condition = transform.FindChild("label_unlock_condition").GetComponent<UILabel>();
                sprite_exp_title = transform.FindChild("sprite_exp_title").GetComponent<UISprite>();
                sprite_level_title = transform.FindChild("sprite_level_title").GetComponent<UISprite>();
                texture_background = transform.FindChild("texture_background").GetComponent<UITexture>();
                texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
                widget_has_formula = transform.FindChild("widget_has_formula").GetComponent<UIWidget>();
                widget_limit_free = transform.FindChild("widget_limit_free").GetComponent<UIWidget>();
                widget_experience_card = transform.FindChild("widget_experience_card").GetComponent<UIWidget>();
                label_limit_free = transform.FindChild("widget_limit_free/label_limit_free").GetComponent<UILabel>();
                isInit = true;
            }
        }
        /// <summary>
        /// 初始化数据方法
        /// </summary>
        protected override void InitData()
        {
            // The as cast gives null when ItemBase.data is not a McDetailCellData, and Draw
            // dereferences the result without a check.
            detailCellData = ItemBase.data as McDetailCellData;
        }
        /// <summary>
        /// 绘图方法
        /// </summary>
        protected override void Draw()
        {
            label_limit_free.text =McUsing.GetIl8N("限免");
            label_experience_card.text = McUsing.GetIl8N("体验");
            // A zero value hides both the value label and its title sprite. For example, LevelExp
            // 0 hides the row, while 35 shows ":35".
            if (detailCellData.LevelExp != 0)
            {
                label_exp_value.text = ":" + detailCellData.LevelExp;
            }
            else
            {
                label_exp_value.gameObject.SetActive(false);
                sprite_exp_title.gameObject.SetActive(false);
            }
            // Same rule for the level row: Levelindex 0 hides the label and its title.
            if (detailCellData.Levelindex != 0)
            {
                label_level_value.text = ":" + detailCellData.Levelindex;
            }
            else
            {
                label_level_value.gameObject.SetActive(false);
                sprite_level_title.gameObject.SetActive(false);
            }
            label_mc_name.text = McUsing.GetIl8N(detailCellData.McChn);
            // The limit-free tag is hidden first; OnLimitFree turns it back on only when that
            // state wins.
            widget_limit_free.gameObject.SetActive(false);
            // The status is applied before the share branch, so OnShareUnlockCondition can still
            // hide the level and experience rows afterwards.
            JudgeMcStatus();
            // Only this asset uses share-to-unlock; every other entry hides the share button.
            if (detailCellData.McAssestName.Equals("mc_skewb_cube"))
            {
                OnShareUnlockCondition(detailCellData.isUnLock);
            }
            else
            {
                button_share_now.gameObject.SetActive(false);
            }
            //已有公式显示提示
            LD_McFormulasTable table = formulaData.McFormulasTables.Find(ld => ld.AssetsName.Equals(detailCellData.McAssestName));
            // No formula table for this asset means no help tag.
            if (table == null)
            {
                widget_has_formula.gameObject.SetActive(false);
            }
            else
            {
                widget_has_formula.gameObject.SetActive(true);
                label_has_formula.text = McUsing.GetIl8N("帮助");
            }
        }
        #endregion

        #region 根据魔方状态配置信息

        /// <summary>
        /// Returns after the first matching state, so an unlocked puzzle never checks the
        /// experience cards or the limit-free list. Each branch records CurrentStatus before it
        /// applies visuals. Draw, ReDraw and card expiry call this method.
        /// </summary>
        private void JudgeMcStatus()
        {
            //如果是解除了当然是已解锁状态
            if (detailCellData.isUnLock)
            {
                CurrentStatus = McStatus.Unlock;
                OnUnlock();
                return;
            }
            //是体验卡魔方 并且再体验时间内
            if (JudgeIsExperienceCard())
            {
                // JudgeIsExperienceCard has just stored itemOverTime, which the countdown started
                // next depends on.
                CurrentStatus = McStatus.ExperienceCard;
                OnExperienceCard();
                return;
            }
            //如果是限免魔方，并且限免时间内
            if (JudgeIsLimitFree())
            {
                CurrentStatus = McStatus.LimitFree;
                OnLimitFree();
                return;
            }
            //都不匹配的情况下显示锁定状态
            CurrentStatus = McStatus.Lock;
            OnLock();
        }
        /// <summary>
        /// Uses the unlocked look plus the experience tag and countdown.
        /// </summary>
        private void OnExperienceCard()
        {
            widget_experience_card.gameObject.SetActive(true);
            OnUnlock();
            
            // The timer name is built from the GameObject name, so each cell registers its own
            // timer.
            string timerName = name + "Timer";
            // The create callback starts the timer and draws the label at once, so the countdown
            // does not wait for the first tick. Registration uses RyTimerType.REPEAT with a 1F
            // argument, and LabelUpdate runs as the tick callback.
            TimerInfo = new RyCreateTimerInfo(timerName, timer =>
            {
                timer.Start();
                LabelUpdate(timer);
            }, LabelUpdate, 1F, 0, RyTimerType.REPEAT, null, null);
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Create, TimerInfo, null, null);

        }
        /// <summary>
        /// TotalHours is cast to int, so spans longer than a day stay in hours. For example, 1 day
        /// 2 h 3 m 4 s shows as "26h:3m:4s".
        /// </summary>
        private void LabelUpdate(RyTimer timer)
        {
            TimeSpan tts = itemOverTime - DateTime.Now;//时间差
            label_experience_card_tiem_leave.text = string.Format("{0}h:{1}m:{2}s", (int)tts.TotalHours, tts.Minutes, tts.Seconds);
            // Expiry is checked after the text is written; once the current time passes
            // itemOverTime, the state is rebuilt.
            if (DateTime.Now > itemOverTime)
            {
                OnExperienceCardOverTime();
            }
        }
        /// <summary>
        /// The timer is destroyed first so that no further ticks run. The tag is hidden, and
        /// JudgeMcStatus then falls through to limit-free or locked unless a later card exists.
        /// </summary>
        private void OnExperienceCardOverTime()
        {
            DestroyTimer();
            widget_experience_card.gameObject.SetActive(false);
            JudgeMcStatus();
        }
        /// <summary>
        /// 判断魔方是否为体验卡魔方
        /// </summary>
        /// <returns></returns>
        private bool JudgeIsExperienceCard()
        {
            // Finds the player's ExperienceCard items whose AdditionalRemark equals this asset
            // name and keeps the one with the latest OverDate. It returns true and stores
            // itemOverTime only if that date is still in the future.
            AbsUserData userData = RyAbsFrame.GetRyData<AbsUserData>();
            List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> dtoUserItemList = userData.GetItemList("ExperienceCard");
            if (dtoUserItemList == null || dtoUserItemList.Count == 0)
            {
                return false;
            }
            // AdditionalRemark holds the asset name that a card applies to.
            List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> assetList = dtoUserItemList.FindAll(item => item.AdditionalRemark.Equals(detailCellData.McAssestName));
            if (assetList.Count == 0)
            {
                return false;
            }
            // Ascending sort by parsed OverDate; DateTime.Parse throws on an unparseable date
            // string.
            assetList.Sort((a, b) => JudgeTime(a.OverDate, b.OverDate));
            // The last element has the latest expiry. For example, cards ending 10:00 and 12:00
            // give 12:00.
            Com.Dorvilio.Model.McProtobufMessage.DtoUserItem dtoUserItem = assetList[assetList.Count - 1];
            DateTime itemTime = DateTime.Parse(dtoUserItem.OverDate);
            if (itemTime < DateTime.Now)
            {
                return false;
            }
            // Written only on success, so the countdown uses the card that was just chosen.
            itemOverTime = itemTime;
            return true;
        }
        /// <summary>
        /// Comparer for the sort: negative, zero or positive as date a is earlier than, equal to or
        /// later than date b.
        /// </summary>
        private int JudgeTime(string a, string b)
        {
            DateTime atime=DateTime.Parse(a);
            DateTime btime = DateTime.Parse(b);
            return atime.CompareTo(btime);
        }
        /// <summary>
        /// 判断是否为限免魔方
        /// </summary>
        /// <returns></returns>
        private bool JudgeIsLimitFree()
        {
            // LimitFreeMcDictionary is keyed by asset name; an entry counts only while its
            // OverDate is in the future.
            Dictionary<string, Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc> limitFreeMcDictionary = staticDetailData.LimitFreeMcDictionary;
            // Read before the empty check, so DtoUserExtend is dereferenced on every call.
            string country = userData.DtoUserExtend.Nationality;
            if (limitFreeMcDictionary == null || limitFreeMcDictionary.Count == 0)
            {
                return false;
            }
            //判断是否包含这个魔方
            if (limitFreeMcDictionary.ContainsKey(detailCellData.McAssestName))
            {
                if (DateTime.Parse(limitFreeMcDictionary[detailCellData.McAssestName].OverDate) > DateTime.Now)
                {
                    // The entry applies when its Country equals the user's Nationality or is the
                    // literal "All".
                    if (limitFreeMcDictionary[detailCellData.McAssestName].Country.Equals(country) || limitFreeMcDictionary[detailCellData.McAssestName].Country.Equals("All"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 当魔方为锁定时
        /// </summary>
        private void OnLock()
        {
            // These two assets never show an unlock button; every other locked puzzle shows its
            // price, for example Price 30 gives "x30".
            if (!detailCellData.McAssestName.Equals("mc_ghost_cube") && !detailCellData.McAssestName.Equals("mc_nautilus"))
            {
                button_unlock.gameObject.SetActive(true);
                // The handler is assigned again on every redraw, which replaces the previous
                // handler.
                button_unlock.OnClicked = OnClickUnlockNow;
                label_intellect_count.text = "x" + detailCellData.Price;
            }
            else
            {
                button_unlock.gameObject.SetActive(false);
            }
            // Gray background and gray puzzle image mark the locked state. For example, the image
            // path for "mc_skewb_cube" is "texture/mc_gray/mc_skewb_cube".
            texture_background.mainTexture = Resources.Load<Texture>(GRAY_BACKGROUND_PATH);

            //静态资源中默认不会寻找图片目录，所以使用全路径的方式寻找图片
            texture_mc.mainTexture = Resources.Load<Texture>(GRAY_MC_PATH + detailCellData.McAssestName);
        }
        /// <summary>
        /// 当魔方此时为限免状态时
        /// </summary>
        private void OnLimitFree()
        {
            // Limit-free shows its tag on top of the unlocked look.
            widget_limit_free.gameObject.SetActive(true);
            OnUnlock();
        }

        /// <summary>
        /// 当魔方已经解除锁定时
        /// </summary>
        private void OnUnlock()
        {
            // Shared look for the unlocked, limit-free and experience-card states: no unlock
            // button, blue background, and the colored texture from McDetailData.
            button_unlock.gameObject.SetActive(false);
            texture_background.mainTexture = Resources.Load<Texture>(BLUE_BACKGROUND_PATH);
            texture_mc.mainTexture = staticDetailData.GetMcTexture(detailCellData.McAssestName);
        }
        /// <summary>
        /// 点击立即解锁
        /// </summary>
        private void OnClickUnlockNow()
        {
        }
        #endregion
        /// <summary>
        /// 设置分享解锁条件
        /// </summary>
        /// <param name="isUnlock"></param>
        private void OnShareUnlockCondition(bool isUnlock)
        {
            // Hides the level and experience rows and shows the localized share condition instead.
            label_exp_value.gameObject.SetActive(false);
            label_level_value.gameObject.SetActive(false);
            sprite_exp_title.gameObject.SetActive(false);
            sprite_level_title.gameObject.SetActive(false);
            sprite_level_title.gameObject.SetActive(false);
            label_unlock_condition.gameObject.SetActive(true);
            label_unlock_condition.text = McUsing.GetIl8N("分享解锁");
            label_share_now.text =McUsing.GetIl8N("立即分享");
            // The button is visible only while the puzzle is locked, and its click handler is
            // attached only in that case.
            button_share_now.gameObject.SetActive(!isUnlock);
            if (!isUnlock)
            {
                button_share_now.OnClicked = OnClickShare;
            }
        }
        /// <summary>
        /// 分享
        /// </summary>
        private void OnClickShare()
        {
            // The share image is read from persistentDataPath/ThirdShare/Img/.
            string t = Application.persistentDataPath + "/ThirdShare/Img/";
            RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            // The Chinese language version shares 1_Chinese.jpg; every other version shares
            // 1_English.jpg.
            string imgPath = t + (version == RyIl8nVersion.Chinese ? "1_Chinese.jpg" : "1_English.jpg");
            // Init runs before Insatnce is used on each click.
            ShareSdkUtil.Init();
            ShareSdkUtil.Insatnce.ExecuteShare(imgPath);
        }

        /// <summary>
        /// Sends Timer_Destroy only when the experience-card state is current and the timer has not
        /// already been destroyed on expiry.
        /// </summary>
        private void OnDestroy()
        {
            if (CurrentStatus == McStatus.ExperienceCard && !isTimerDestroy)
            {
                DestroyTimer();
            }
        }
        /// <summary>
        /// Sends the same TimerInfo that was used for Timer_Create, then marks the timer as gone.
        /// </summary>
        private void DestroyTimer()
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, TimerInfo, null, null);
            isTimerDestroy = true;
        }
        /// <summary>
        /// Re-judges the status only; the labels that Draw set are left as they are.
        /// </summary>
        public void ReDraw()
        {
            JudgeMcStatus();
        }
    }
}
