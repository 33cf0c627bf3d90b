/*
 * Renders one entry of the classic level list. GetElement caches the child widgets, and InitData
 * reads the entry's LD_ClassicLevelTable row and the orange tint. Draw then lays out the
 * connecting line, labels, target texture and lock state. The result depends on the entry's
 * position in ViewClassicLevelDetail's grid list and on its LevelId compared with the player's
 * highest reached level from SceneSelectLevel.
 */
using UnityEngine;
using Velmelor.View;
using System;
using Velmelor;
using Velmelor.Frame;


namespace Implement
{
    public sealed class ClassicLevelSolveIdeaCell : RyCell
    {
        private UILabel label_desc; //描述
        private UILabel label_level_num; //关卡数
        private UISprite sprite_tick; //奖杯牌
        private UISprite sprite_circle; //圆
        private UISprite sprite_current_level; //有关卡
        private UISprite sprite_line_background; //线、
        private UISprite sprite_line_background_top; //线-上到最右部
        private UISprite sprite_line_background_bot; //线-下到最左部
        /// <summary>
        /// Points at whichever of the three line sprites stays visible for this entry's position.
        /// Draw picks it before tinting it, so it only holds a valid sprite after the position
        /// branch has run.
        /// </summary>
        private UISprite sprite_real_line; //线(复数)
        private UISprite sprite_is_lock;//是否锁住
        private UITexture texture_target; //目标工程图
        private LD_ClassicLevelTable table;//个体数据
        private Color orange; //颜色


        /// <summary>
        /// 资源表
        /// </summary>
        private const string LOCK = "classic_level_close";
        private const string UNLOCK = "classic_level_open";

        /// <summary>
        /// Returns the level id of the bound row, so it is only usable after InitData has set
        /// table.
        /// </summary>
        public int LevelIndex
        {
            get { return table.LevelId; }
        }

        protected override void GetElement()
        {
            label_desc = base.transform.FindChild("label_desc").GetComponent<UILabel>();
            label_level_num = transform.FindChild("label_level_num").GetComponent<UILabel>();
            sprite_is_lock = transform.FindChild("sprite_is_lock").GetComponent<UISprite>();
            sprite_tick = transform.FindChild("sprite_tick").GetComponent<UISprite>();
            sprite_line_background = transform.FindChild("sprite_line_background").GetComponent<UISprite>();
            sprite_circle = transform.FindChild("sprite_circle").GetComponent<UISprite>();
            sprite_current_level = transform.FindChild("sprite_current_level").GetComponent<UISprite>();
            sprite_line_background_bot = transform.FindChild("sprite_line_background_bot").GetComponent<UISprite>();
            sprite_line_background_top = transform.FindChild("sprite_line_background_top").GetComponent<UISprite>();
            texture_target = transform.FindChild("texture_target").GetComponent<UITexture>();
        }

        protected override void InitData()
        {
            table = ItemBase.data as LD_ClassicLevelTable;
            // Shared tint for reached lines and circles and for the lock icon of the next
            // reachable level.
            orange = McUsing.HexStringToColor("FF8820FF"); //颜色初始化
        }

        protected override void Draw()
        {
            // The first entry keeps only the top line segment and the last keeps only the bottom
            // one, so the line does not run past either end of the list. A list with a single
            // entry takes this first branch.
            if (ItemBase.DataIndex == 0) //当为第一个条目
            {
                sprite_real_line = sprite_line_background_top;
                sprite_line_background_bot.gameObject.SetActive(false);
                sprite_line_background.gameObject.SetActive(false);
            }
            else if (ItemBase.DataIndex == ViewClassicLevelDetail.Instance.GridDataList.Count - 1)//当为最后一个条目
            {
                sprite_real_line = sprite_line_background_bot;
                sprite_line_background_top.gameObject.SetActive(false);
                sprite_line_background.gameObject.SetActive(false);
            }
            else //正常 
            {
                sprite_real_line = sprite_line_background;
                sprite_line_background_bot.gameObject.SetActive(false);
                sprite_line_background_top.gameObject.SetActive(false);
            }
            label_level_num.text = McUsing.GetIl8N("关卡：{0}",  table.LevelId.ToString());
            label_desc.text = McUsing.GetIl8N(table.Desc);
            // CheckIfMcPlay maps the asset name to a name, and the texture folder uses that name,
            // which is identical to AssetName when they match. The file inside is LevelTargetNum,
            // for example texture/level_target/<name>/3.
            string mcName = RyAbsFrame.GetRyManager<McSkinManager>().CheckIfMcPlay(table.AssetName);
            bool isSamePlay = mcName.Equals(table.AssetName);
            texture_target.mainTexture = Resources.Load<Texture>("texture/level_target/" + (isSamePlay ? table.AssetName : mcName) + "/" + table.LevelTargetNum); //字符串拼接格式注意
            int max = SceneSelectLevel.Instance.dtoMcLevel.Max;
            // With max 5, levels 1 to 4 get a tick and level 5 also shows the current marker.
            // Level 6 shows the open lock in orange, and level 7 onward shows the closed lock with
            // a gray target texture.
            if (table.LevelId <= max) //已解锁的
            {
                sprite_real_line.color = orange;
                sprite_circle.color = orange;
                sprite_tick.gameObject.SetActive(true);
                if (table.LevelId == max)
                {
                    sprite_current_level.gameObject.SetActive(true);
                    // Raises the middle line sprite's depth by one so it draws above its
                    // neighbours at the current level.
                    ++sprite_line_background.depth;
                }
                else
                {
                    sprite_current_level.gameObject.SetActive(false);
                }
                sprite_is_lock.gameObject.SetActive(false);
                sprite_is_lock.color = orange;
            }
            else //未解锁
            {
                sprite_tick.gameObject.SetActive(false);
                sprite_current_level.gameObject.SetActive(false);
                sprite_is_lock.gameObject.SetActive(true);
                sprite_is_lock.spriteName = table.LevelId == (max + 1) ? UNLOCK : LOCK;
                if (table.LevelId == (max + 1)) //未解锁但刚好可以解锁的
                {
                    sprite_is_lock.spriteName = UNLOCK;
                    sprite_is_lock.color = orange;
                }
                else
                {
                    sprite_is_lock.spriteName = LOCK;
                    texture_target.color = Color.gray;
                }
            }
        }
    }
}
