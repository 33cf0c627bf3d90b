/*
 * Runs a leaderboard screen with four tabs: a world experience board, a friend board, per-mc time
 * boards and a level-score board. Each tab binds a row list to a Rygrid inside a scroll view and
 * fills a "my position" widget for the player. Rows come from AbsBillboardData and McDetailData
 * when the view opens, and from RyAbsProtocol requests on tab and toggle clicks. Each reply may
 * have the player's own row removed from the grid, is bound to cells that get their component
 * attached once, and then has its avatars fetched in one batch through RyCustomHeadManager. The mc
 * filters (isMcAverage, isMcNationality, CurrentMcName) are shared between the mc list, the
 * toggles and the request. Ranks are zero-based and drawn as Rank+1, with -1 shown as "50+".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Velmelor.View;
using Velmelor.View.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.Event;
using Implement.Manager;
using Implement.View.ViewCell;
using Rycommon;
using Velmelor.Manager;
using Velmelor.Net;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using View.ViewCell;

namespace Implement {
    /// <summary>
    /// Built only through Instance because the constructor is private. The protected overrides at
    /// the end are its RyViewBase lifecycle hooks, and RegisterFixedEvent wires every click handler
    /// to the methods above it.
    /// </summary>
    public sealed class ViewBillboard : RyViewBase {
        /// <summary>
        /// With ThreadStatic, each thread that reads Instance caches its own object, so a read from
        /// a different thread would build a second view.
        /// </summary>
        [System.ThreadStatic]
        private static ViewBillboard m_Instance;

        /// <summary>
        /// World experience rows. They start as AbsBillboardData.world_Billboard_list and are
        /// replaced by each reply handled in OnClickNationlityOfWorld.
        /// </summary>
        private List<DtoBillboard> billboard_world_list;
        /// <summary>
        /// Friend rows taken from AbsBillboardData.self_Billboard_list. OnClickSortByExp and
        /// OnClickSortByRank reorder this list in place.
        /// </summary>
        private List<DtoBillboard> billboard_self_list;
        #region 排行榜详情中的控件
        private Rygrid rygrid_billboard_world;
        private UIToggle toggle_is_nationality_world;
        private RyUEButton button_is_nationality_world;
        private RyUEButton button_world_position;
        private UIScrollView scroll_view_world_billboard;
        private RyLabel label_world_title;

        private Rygrid rygrid_billboard_self;
        private RyUEButton button_self_position;
        private UIScrollView scroll_view_self_billboard;
        private RyLabel label_self_no_billboard;
        private RyLabel label_self_title;
        private UIWidget widget_self_billboard;
        private RyUEButton button_sort_by_exp;
        private RyUEButton button_sort_by_rank;
        private UISprite sprite_sort_by_exp_choose;
        private UISprite sprite_sort_by_rank_choose;

        private UIScrollView scroll_view_mc_billboard;
        private UIScrollView scroll_view_mc_time_rank;
        private RyUEButton button_rank_billboard;
        private RyUEButton button_mc_position;
        private RyUEButton button_change_texture_mc;
        private RyUEButton button_is_nationality;
        private RyUEButton button_is_average;
        private Rygrid rygrid_billboard_mc;
        private List<LD_McDetailTable> allMcDetail;
        private UIWidget widget_mc_list;
        private UIWidget widget_mc_time_billboard;
        private Rygrid rygrid_mc_time_rank;
        private RyLabel label_mc_time_rank_no_data;
        private UILabel label_mc_title;
        private UITexture texture_mc;
        private UIToggle toggle_is_nationality;
        private UIToggle toggle_is_average;
        /// <summary>
        /// Filters for the mc time request. When true, RequestMcRankBillbaord sends the player's
        /// nationality instead of "ALL" and asks for average instead of single times. Both are set
        /// from their toggles and cleared by ResetMcToggleStatus and CloseClean.
        /// </summary>
        private bool isMcNationality = false;
        private bool isMcAverage = false;
        /// <summary>
        /// Name of the mc last clicked in the mc list. The average and region toggles resend the
        /// request with it, and it is null until an mc cell has been clicked.
        /// </summary>
        private string CurrentMcName;

        private UIScrollView scroll_view_rank_billboard;
        private Rygrid rygrid_rank_billboard;

        private List<UIWidget> ClickEffectWidgetList=new List<UIWidget>();
        #region 己方排名数据
        private UILabel label_player_rank_rank_my_pos;
        private UILabel label_rank_star_count_rank_my_pos;
        private UILabel label_player_time_mc_time_my_pos;
        private UILabel label_player_rank_mc_time_my_pos;

        private UILabel label_billboard_score_world_my_pos;
        private UILabel label_billboard_rank_world_my_pos;

        private UILabel label_billboard_score_friend_my_pos;
        private UILabel label_billboard_rank_friend_my_pos;
        private UILabel label_time_billboard_no_record_my_pos;

        private UILabel label_rank_type_my_pos;
        private UISprite sprite_rank_type_rank_my_pos;
        private UISprite sprite_rank_num_rank_my_pos;
        private UISprite sprite_rank_star_rank_my_pos;
        #endregion
        #region 特效集合
        private UISprite sprite_effect_world_billboard_my_pos;
        private UISprite sprite_effect_mc_time_billboard_my_pos;

        #endregion

        #region 自己排名的布局

        private UIWidget widget_world_billboard_my_pos;

        private UIWidget widget_friend_billboard_my_pos;

        private UIWidget widget_mc_time_billboard_my_pos;

        private UIWidget widget_rank_billbaord_my_pos;

        private UIToggle toggle_is_nationality_rank;
        private RyUEButton button_is_nationality_rank;
        #endregion
        #endregion
        private RyUEButton button_return;
        /// <summary>
        /// Player data, read for the id, nickname and nationality used to find the player's own
        /// rows and to build region requests.
        /// </summary>
        private AbsUserData UserData=RyAbsFrame.GetRyData<AbsUserData>();

        /// <summary>
        /// Passes the view name "view_billboard" and ImplViewId.ViewBillboard to RyViewBase. Being
        /// private, it runs only from Instance.
        /// </summary>
        private ViewBillboard()
            : base("view_billboard", false, RyViewType.Normal,
                  Implement.View.ImplViewId.ViewBillboard,
                  ViewHasFixedType.Have, true, false, false, null) {
        }

        /// <summary>
        /// Creates the view on the first read and returns the same object on later reads from that
        /// thread.
        /// </summary>
        public static ViewBillboard Instance {
            get {
                if(m_Instance == null) {
                    m_Instance = new ViewBillboard();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Queues an avatar request for every world row that has a PngMd5, going through
        /// McUsing.AddNoRepeat. It binds the world grid before starting the download, and
        /// OnThridHeadSuccess handles the reply.
        /// </summary>
        private void GetWorldThridHead() {
            //获取所有的头像MD5从玩家的角度获取
            List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist 
                = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            billboard_world_list.ForEach(b => {
                if(!string.IsNullOrEmpty(b.PngMd5))
                    McUsing.AddNoRepeat(Tlist, b.UserId, b.PngMd5);
            });
            SetWorldGrid();
            //从魔盒服务器获取头像文件,因为数量很大，一个使用一个请求进行请求会导致超时
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
        }

        /// <summary>
        /// Binds billboard_world_list to the world grid with the button_world_billboard_cell
        /// template, then walks the grid's children. A child with no BillboardCell gets one added
        /// and initialised with the view root's name. A child that already has one is left alone,
        /// so calling this again does not initialise a cell twice.
        /// </summary>
        private void SetWorldGrid() {
            rygrid_billboard_world.SetTemplate(billboard_world_list, "button_world_billboard_cell",
    "button_world_billboard_cell", scroll_view_world_billboard);
            rygrid_billboard_world.OnItemClick = OnCellItemClick;
            for(int a = 0;a < rygrid_billboard_world.transform.childCount;a++) {
                Transform trans = rygrid_billboard_world.transform.GetChild(a);
                BillboardCell cell = trans.GetComponent<BillboardCell>();
                if(cell == null) {
                    cell = trans.gameObject.AddComponent<BillboardCell>();
                    cell.Init(ViewRoot.name);
                }
            }
            // Redraws the player's world row from cached AbsBillboardData.
            // OnClickNationlityOfWorld overwrites this afterwards when its reply contains the
            // player.
            DrawWorldMyPos();
        }

        /// <summary>
        /// Opens the mc tab on the list of mcs, never on a time board. It rebuilds the list,
        /// scrolls it back, restores the list title and hides the time board together with its
        /// no-data label.
        /// </summary>
        private void OnClickMcBillboard() {
            SetMcRygrid();
            McUsing.ResetPos(scroll_view_mc_billboard);
            McUsing.SetIl8n(label_mc_title, "魔方排行");
            widget_mc_time_billboard.gameObject.SetActive(false);
            widget_mc_list.gameObject.SetActive(true);
            label_mc_time_rank_no_data.SetActive(false);
        }

        /// <summary>
        /// Click handler for the mc list. The cell data must be McCellData; otherwise only an error
        /// is logged and nothing is requested. It shows the mc's texture, stores the name for later
        /// toggle requests and asks for that mc's board, passing the display name so the title
        /// changes.
        /// </summary>
        private void OnClickMcItem(GridItemBase itemBase) {
            PlayClickSoundEffect();
            McCellData mcCell = itemBase.data as McCellData;
            if(mcCell != null) {
                RyDebuger.Log($" 排行榜魔方：{mcCell.McCHN}");
                texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().
                    GetMcTexture(mcCell.McName);
                CurrentMcName = mcCell.McName;
                RequestMcRankBillbaord(mcCell.McName, mcCell.McCHN);
            } else {
                RyDebuger.LogError("item的数据为空");
            }
        }

        /// <summary>
        /// Requests one mc's time board using the current average and region filters, where
        /// Nationality is the player's nationality or "ALL". Only the mc list passes mcCHN. The
        /// toggle handlers leave it null, so the title already shown stays. Only Common_Success is
        /// handled here, and any other code falls to Default().
        /// </summary>
        private void RequestMcRankBillbaord(string mcName, string mcCHN = null) {
            RyAbsProtocol.Init(McLogicCode.Billboard_McBillboardData)
            .AppendData("mcname", mcName)
            .AppendData("isAverageTime", isMcAverage)
            .AppendData("Nationality", isMcNationality ? UserData.DtoUserExtend.Nationality : "ALL")
            .SendProtocol(p => {
                p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s => {
                    // On success it switches from the mc list to the time board and records the
                    // viewed mc in FightManager.FightMcName.
                    widget_mc_time_billboard.gameObject.SetActive(true);
                    widget_mc_list.gameObject.SetActive(false);
                    if(mcCHN != null) {
                        McUsing.SetIl8n(label_mc_title, mcCHN);
                    }
                    RyAbsFrame.GetRyManager<FightManager>().FightMcName = mcName;

                    List<DtoMcBillboard> dtoMcBillboardList =s.GetMessage<List<DtoMcBillboard>>();
                    if(dtoMcBillboardList == null) {
                        RyDebuger.LogError("取得的数据为空");
                    } else {
                        // Finds the player's first row. FindIndex gives -1 when the player is
                        // absent, and then mcBillboard is null, so the my-position area shows the
                        // no-record label.
                        int index = dtoMcBillboardList.FindIndex(m => m.UserId == UserData.DtoUserExtend.Id);
                        DtoMcBillboard mcBillboard = index == -1 ? null : dtoMcBillboardList[index];
                        // First case: the player is present and the last row is the player's with
                        // a nonzero time. That last row becomes the player's record and is removed
                        // from the grid. With 51 rows and the player only at index 50, Count drops
                        // to 50 and index equals it, so index becomes -1 and "50+" is shown. If
                        // the player was also at index 3, index stays 3 and "4" is shown.
                        if(index!=-1&&dtoMcBillboardList[dtoMcBillboardList.Count-1].UserId==UserData.DtoUserExtend.Id&&dtoMcBillboardList[dtoMcBillboardList.Count-1].SpendTime!=0) {
                            //服务器把自己的一行接在最后：去掉它，榜内的自己留在原位
                            mcBillboard = dtoMcBillboardList[dtoMcBillboardList.Count-1];
                            dtoMcBillboardList.RemoveAt(dtoMcBillboardList.Count-1);
                            index = index == dtoMcBillboardList.Count ? -1 : index;
                        } else if(index==0&&dtoMcBillboardList[0].SpendTime==0) {
                            dtoMcBillboardList.RemoveAt(0);
                            mcBillboard = null;
                        }
                        DrawMcTimeMyPos(mcBillboard, index);
                    }

                    // Also reached with a null message. That path shows the no-data label instead
                    // of rows.
                    GetMcTimeRankThridHead(dtoMcBillboardList);
                    McUsing.ResetPos(scroll_view_mc_time_rank);
                }).Default();
            });
        }

        /// <summary>
        /// Builds the mc list from McDetailData.AfterSortCellDatas. It attaches McCell to new
        /// children the same way the other grids do, and wires clicks to OnClickMcItem.
        /// </summary>
        private void SetMcRygrid() {
            scroll_view_mc_billboard.ResetPosition();
            List<McCellData> MagDetailCellTexts =
                RyAbsFrame.GetRyData<McDetailData>().AfterSortCellDatas;
            rygrid_billboard_mc.SetTemplate(MagDetailCellTexts, "button_mc_cell",
                "button_mc_cell", scroll_view_mc_billboard);
            rygrid_billboard_mc.OnItemClick = OnClickMcItem;
            for(int a = 0;a < rygrid_billboard_mc.transform.childCount;a++) {
                Transform trans = rygrid_billboard_mc.transform.GetChild(a);
                McCell cell = trans.GetComponent<McCell>();
                if(cell == null) {
                    cell = trans.gameObject.AddComponent<McCell>();
                    cell.Init(ViewRoot.name);
                }
            }

        }

        /// <summary>
        /// A null or empty list shows the no-data label and still rebinds the grid with that list.
        /// Otherwise it scrolls back, queues avatar requests for rows with a PngHeadMd5, binds the
        /// grid and starts one batch download.
        /// </summary>
        private void GetMcTimeRankThridHead(List<DtoMcBillboard> mcBillboardList) {
            if(mcBillboardList == null || mcBillboardList.Count == 0) {
                label_mc_time_rank_no_data.SetActive(true);
                widget_mc_time_billboard.gameObject.SetActive(true);
                SetMcTimeGrid(mcBillboardList);
            } else {
                scroll_view_mc_time_rank.ResetPosition();
                label_mc_time_rank_no_data.SetActive(false);
                widget_mc_time_billboard.gameObject.SetActive(true);
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist
                    = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                mcBillboardList.ForEach(b => {
                    if(string.IsNullOrEmpty(b.PngHeadMd5) == false)
                        McUsing.AddNoRepeat(Tlist, b.UserId, b.PngHeadMd5);
                });
                SetMcTimeGrid(mcBillboardList);

                // Each cell is switched between average and single time display only after
                // SetMcTimeGrid, so cells added there also get the mode chosen by isMcAverage.
                rygrid_mc_time_rank.GetChildrensCell<McBillboardTimeCell>().ForEach(cell => {
                    if(isMcAverage) {
                        cell.SetToAverageTime();
                    } else {
                        cell.SetToSingleTime();
                    }
                });
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
            }


        }

        /// <summary>
        /// 播放点击时播放的音效
        /// </summary>
        private void PlayClickSoundEffect() {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }

        /// <summary>
        /// Binds the time rows with the button_mc_time_billboard_cell template. Clicking a row only
        /// plays the click sound, and cells get McBillboardTimeCell attached once as in the other
        /// grids.
        /// </summary>
        private void SetMcTimeGrid(List<DtoMcBillboard> mcBillboardList) {
            McUsing.ResetPos(scroll_view_mc_time_rank);

            rygrid_mc_time_rank.SetTemplate(mcBillboardList, "button_mc_time_billboard_cell",
                "button_mc_time_billboard_cell", scroll_view_mc_time_rank);
            rygrid_mc_time_rank.OnItemClick = (item) => {
                PlayClickSoundEffect();
            };
            int childCount = rygrid_mc_time_rank.transform.childCount;
            for(int a = 0;a < childCount;a++) {
                Transform trans = rygrid_mc_time_rank.transform.GetChild(a);
                McBillboardTimeCell cell = trans.GetComponent<McBillboardTimeCell>();
                if(cell == null) {
                    cell = trans.gameObject.AddComponent<McBillboardTimeCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }

        /// <summary>
        /// Clears FightManager.FightFrom and closes the view. After closing, if the main scene root
        /// is not active in the hierarchy, it raises Scene_EnterMain so the main scene is entered.
        /// </summary>
        private void OnClickReturn() {
            RyAbsFrame.GetRyManager<FightManager>().FightFrom = string.Empty;
            CloseAndReturn();
            if(!SceneMain.Instance.Root.activeInHierarchy) {
                this.ExIssueEvent(EventCode.Scene_EnterMain, null, null);
            }
        }

        /// <summary>
        /// Friend tab. The mc filters are reset first. An empty or null friend list shows the
        /// no-friends label and hides the scroll view. Otherwise it queues avatars for rows with a
        /// PngMd5, rebinds the grid, starts the download and scrolls back.
        /// </summary>
        private void OnClickSelfPosition() {
            ResetMcToggleStatus();
            widget_self_billboard.gameObject.SetActive(true);
            if(billboard_self_list == null || billboard_self_list.Count==0) {
                label_self_no_billboard.SetActive(true);
                scroll_view_self_billboard.gameObject.SetActive(false);
            }else {
                List<RyCustomHeadManager.Request_CustomHeadInfo> Tlist 
                    = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                billboard_self_list.ForEach(b => {
                    if(!string.IsNullOrEmpty(b.PngMd5))
                        McUsing.AddNoRepeat(Tlist, b.UserId, b.PngMd5);
                });
                SetSelfGrid();
                //从魔盒服务器获取头像文件,因为数量很大，一个使用一个请求进行请求会导致超时
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(Tlist, OnThridHeadSuccess);
                McUsing.ResetPos(scroll_view_self_billboard);
            }
        }

        /// <summary>
        /// Always shows the scroll view and hides the no-friends label. The empty-list check is
        /// done only in OnClickSelfPosition.
        /// </summary>
        private void SetSelfGrid() {
            label_self_no_billboard.SetActive(false);
            scroll_view_self_billboard.gameObject.SetActive(true);
            rygrid_billboard_self.SetTemplate(billboard_self_list, "button_self_billboard_cell",
    "button_self_billboard_cell", scroll_view_self_billboard);
            rygrid_billboard_self.OnItemClick = OnCellItemClick;
            for(int a = 0;a < rygrid_billboard_self.transform.childCount;a++) {
                Transform trans = rygrid_billboard_self.transform.GetChild(a);
                BillboardCell cell = trans.GetComponent<BillboardCell>();
                if(cell == null) {
                    cell = trans.gameObject.AddComponent<BillboardCell>();
                    cell.Init(ViewRoot.name);
                }
            }
            // Draws the player's friend row from AbsBillboardData.FriendBillboard_MyPos as Rank+1.
            // The sort handlers replace its rank text right after calling this.
            DrawFriendMyPos();
        }

        /// <summary>
        /// World tab. The grid was already bound when the view opened or by the region toggle, so
        /// this only scrolls back and resets the mc filters.
        /// </summary>
        private void OnClickWorldPosition() {
            McUsing.ResetPos(scroll_view_world_billboard);
            ResetMcToggleStatus();
        }

        /// <summary>
        /// Shared click handler for world and friend cells; it only plays the click sound.
        /// </summary>
        private void OnCellItemClick(GridItemBase itemBase) {
            PlayClickSoundEffect();
        }

        /// <summary>
        /// Level-score tab. The my-position widget is hidden before the request, so stale data
        /// stays hidden until a reply is drawn. No Nationality is sent, and the null passed on
        /// later makes DrawRankMyPos label the result as world scope.
        /// </summary>
        private void OnClickRank() {
            ResetMcToggleStatus();
            widget_rank_billbaord_my_pos.gameObject.SetActive(false);
            RyAbsProtocol.Init(McLogicCode.Billboard_UserLevelBillboardData).SendProtocol(protocol => {
                protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, s => {
                    List<DtoUserLevelBillboard> userLevelBillboardList
                        = s.GetMessage< List<DtoUserLevelBillboard>>();
                    // Logs either the row count or that the message was null. A null list is not
                    // passed on, so the grid keeps its previous rows and the widget stays hidden.
                    RyDebuger.LogError(userLevelBillboardList == null ? "这个是空的" :
                        $"数量为{userLevelBillboardList.Count}");
                    if(userLevelBillboardList != null)
                        OnGetUserLevelBillboardDataSuccess(userLevelBillboardList, null);
                }).Default();
            });
        }

        /// <summary>
        /// Stores the downloaded avatars in McThridHeadData, then raises Data_GetThridHeadSuccess
        /// so other code can react. Every grid in this view uses it as the batch callback.
        /// </summary>
        private void OnThridHeadSuccess(List<RyCustomHeadManager.Response_CustomHeadInfo> list) {
            RyAbsFrame.GetRyData<McThridHeadData>().SaveThridHead(list);
            RyAbsFrame.StaticIssueEvent(EventCode.Data_GetThridHeadSuccess, null, null, null);
        }

        /// <summary>
        /// Draws a level-score reply. A nationality that is null or "ALL" makes DrawRankMyPos label
        /// the result as world scope.
        /// </summary>
        private void OnGetUserLevelBillboardDataSuccess(List<DtoUserLevelBillboard> list
            , string nationality) {
            int index = list.FindIndex(item => item.UserId == UserData.DtoUserExtend.Id);
            DtoUserLevelBillboard scoreRankMyPos = index == -1 ? null : list[index];
            // If the player's row is first with Rank -1, it is removed from the grid.
            // scoreRankMyPos still holds it, so the my-position area shows "50+".
            if(index == 0 && scoreRankMyPos.Rank == -1) {
                list.RemoveAt(0);
            }
            // Avatar requests here go through List.Add directly rather than McUsing.AddNoRepeat,
            // for every row that has a PngMd5.
            List<RyCustomHeadManager.Request_CustomHeadInfo> TList =
                new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            list.ForEach(item => {
                if(!string.IsNullOrEmpty(item.PngMd5)) {
                    TList.Add(new RyCustomHeadManager.Request_CustomHeadInfo(item.UserId, item.PngMd5));
                }
            });

            SetRankGrid(list);
            if(scoreRankMyPos != null)
                DrawRankMyPos(scoreRankMyPos, nationality);
            // The scroll reset runs as a coroutine because ReSetScrollViewOffset waits for the end
            // of the frame.
            RyAbsFrame.StaticStartCoroutine(ReSetScrollViewOffset(scroll_view_rank_billboard));
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(TList, OnThridHeadSuccess);
        }

        /// <summary>
        /// An empty or null list returns early, so the grid keeps whatever it was bound to before.
        /// Otherwise it binds the button_rank_cell template and attaches BillboardRankCell to
        /// children that lack it.
        /// </summary>
        private void SetRankGrid(List<DtoUserLevelBillboard> list) {
            if(list == null || list.Count == 0) {
                return;
            }
            rygrid_rank_billboard.SetTemplate(list, "button_rank_cell",
    "button_rank_cell", scroll_view_rank_billboard);
            for(int a = 0;a < rygrid_rank_billboard.transform.childCount;a++) {
                Transform trans = rygrid_rank_billboard.GetChild(a);
                BillboardRankCell cell = trans.GetComponent<BillboardRankCell>();
                if(cell == null) {
                    cell = trans.gameObject.AddComponent<BillboardRankCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }

        /// <summary>
        /// Rank is zero-based. Ranks 0 to 2 show the sprite "billboard_effect_1" to "_3", use a red
        /// label effect and lift the label 15 units above the sprite. Any other rank uses green,
        /// hides the sprite and puts the label on the sprite's position. For -1 the label reads
        /// "50+", and although rank+1 is 0, which passes the first test, the rank != -1 check sends
        /// it to the green branch.
        /// </summary>
        private void SetMyRankEffect(UISprite sprite, UILabel label, int rank) {
            label.text = rank == -1 ? "50+" : (rank + 1).ToString();
            if(rank + 1 <= 3 && rank != -1) {
                sprite.gameObject.SetActive(true);
                sprite.spriteName = "billboard_effect_" + (rank + 1);
                label.effectColor = Color.red;
                label.transform.localPosition
                    = (sprite.transform.localPosition + new Vector3(0, 15, 0));
            } else {
                label.effectColor = Color.green;
                label.transform.localPosition = (sprite.transform.localPosition);
                sprite.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the world my-position widget first. With no cached row it hides the effect sprite,
        /// writes the no-data text and returns with the widget still hidden.
        /// </summary>
        private void DrawWorldMyPos() {
            widget_world_billboard_my_pos.gameObject.SetActive(false);
            DtoBillboard worldMyPos = RyAbsFrame.GetRyData<AbsBillboardData>().WorldBillboard_MyPos;
            if(worldMyPos == null) {
                sprite_effect_world_billboard_my_pos.gameObject.SetActive(false);
                label_billboard_score_world_my_pos.text
                    = McUsing.GetIl8N("没有数据");
                return;
            }
            // For example, Rank 0 shows "1", Rank 9 shows "10" and Rank -1 shows "50+".
            label_billboard_rank_world_my_pos.text = worldMyPos.Rank == -1 ? "50+" : (worldMyPos.Rank + 1).ToString();
            label_billboard_score_world_my_pos.text
                = McUsing.GetIl8N("我的经验: {0}  {1}", worldMyPos.Exp.ToString(), "世界排行");
            widget_world_billboard_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same hide, fill, show order as the world version, using the cached friend row's Rank+1
        /// and Exp.
        /// </summary>
        private void DrawFriendMyPos() {
            widget_friend_billboard_my_pos.gameObject.SetActive(false);

            DtoBillboard dtoBillboard = RyAbsFrame.GetRyData<AbsBillboardData>().FriendBillboard_MyPos;

            label_billboard_rank_friend_my_pos.text = (dtoBillboard.Rank + 1).ToString();
            label_billboard_score_friend_my_pos.text
                = McUsing.GetIl8N("我的经验: {0}  {1}", dtoBillboard.Exp.ToString(), "好友排名");
            widget_friend_billboard_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// The widget is hidden while its children are switched and shown again at the end. With no
        /// row it shows only the no-record label; otherwise it shows the time, the rank and the
        /// effect sprite.
        /// </summary>
        private void DrawMcTimeMyPos(DtoMcBillboard mcBillboard, int index) {
            widget_mc_time_billboard_my_pos.gameObject.SetActive(false);
            if(mcBillboard == null) {
                label_player_time_mc_time_my_pos.gameObject.SetActive(false);
                label_player_rank_mc_time_my_pos.gameObject.SetActive(false);
                sprite_effect_mc_time_billboard_my_pos.gameObject.SetActive(false);
                label_time_billboard_no_record_my_pos.gameObject.SetActive(true);
            } else {
                label_player_time_mc_time_my_pos.gameObject.SetActive(true);
                label_time_billboard_no_record_my_pos.gameObject.SetActive(false);
                label_player_rank_mc_time_my_pos.gameObject.SetActive(true);
                sprite_effect_mc_time_billboard_my_pos.gameObject.SetActive(true);

                // Here the rank comes from the row's index in the trimmed list and not from a Rank
                // field, so index 0 shows "1" and -1 shows "50+".
                label_player_rank_mc_time_my_pos.text = index == -1 ? "50+" : (index + 1).ToString();
                // The text key depends on isMcAverage (average or single record) and the scope key
                // on isMcNationality (region or world), which gives four combinations. The time is
                // the row's SpendTime formatted by McUsing.ChangeToStringTime.
                label_player_time_mc_time_my_pos.text = isMcNationality ? McUsing.GetIl8N(isMcAverage ? "我的平均记录: {0}  {1}" : "我的单次记录: {0}  {1}",
                    McUsing.ChangeToStringTime(mcBillboard.SpendTime), "地区排行") : McUsing.GetIl8N(isMcAverage ? "我的平均记录: {0}  {1}" : "我的单次记录: {0}  {1}",
                    McUsing.ChangeToStringTime(mcBillboard.SpendTime), "世界排行");
            }
            widget_mc_time_billboard_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// Region scope is used only for a non-empty nationality other than "ALL". So null from
        /// OnClickRank and "ALL" both give world scope, while the player's own nationality gives
        /// region scope.
        /// </summary>
        private void DrawRankMyPos(DtoUserLevelBillboard userLevelBillboard, string nationality = null) {
            bool isNationality = !string.IsNullOrEmpty(nationality) && !nationality.Equals("ALL");
            widget_rank_billbaord_my_pos.gameObject.SetActive(false);
            // The grade sprite is set from UserLevelScore before the table lookup. It is set again
            // below if a grade row exists.
            McUsing.SetGradeDescForCell(sprite_rank_type_rank_my_pos, userLevelBillboard.UserLevelScore);
            label_player_rank_rank_my_pos.text
                    = userLevelBillboard.Rank == -1 ? "50+" : (userLevelBillboard.Rank + 1).ToString();

            LD_GradeTable gradeTable = RyAbsFrame.GetRyData<StaticGradeData>().
                GetSingle(userLevelBillboard.UserLevelScore);
            // If StaticGradeData has no row for this score, only the star label is hidden. The
            // rank-type text and the number and star sprites keep whatever they last showed.
            if(gradeTable == null) {
                label_rank_star_count_rank_my_pos.gameObject.SetActive(false);
            } else {
                label_rank_star_count_rank_my_pos.gameObject.SetActive(true);
                GradeDesc gradeDesc = McUsing.GetGradeDesc(gradeTable);
                label_rank_type_my_pos.text = McUsing.GetIl8N("我的段位: {0}",gradeDesc.GradeLevel);
                sprite_rank_type_rank_my_pos.spriteName = gradeDesc.GetGradeLevel();
                sprite_rank_num_rank_my_pos.spriteName = gradeDesc.GradeNum.ToString();
                // With no stars the label shows only the scope text and the star sprite is hidden.
                // With StarsNum 3 the label reads "x3 " followed by the scope text.
                if(gradeDesc.StarsNum == 0) {
                    label_rank_star_count_rank_my_pos.text = " " +
                        McUsing.GetIl8N(isNationality ? "地区排行" : "世界排行");
                    sprite_rank_star_rank_my_pos.gameObject.SetActive(false);
                } else {
                    label_rank_star_count_rank_my_pos.text = "x" + gradeDesc.StarsNum + " " +
                    McUsing.GetIl8N(isNationality ? "地区排行" : "世界排行");
                }
            }
            widget_rank_billbaord_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// Returns from a time board to the mc list without rebinding it, unlike
        /// OnClickMcBillboard. It is wired to the mc picture.
        /// </summary>
        private void OnClickChangeMc() {
            McUsing.ResetPos(scroll_view_mc_billboard);
            widget_mc_time_billboard.gameObject.SetActive(false);
            widget_mc_list.gameObject.SetActive(true);
            label_mc_time_rank_no_data.SetActive(false);
        }

        /// <summary>
        /// Re-sorts the friend list by experience, highest first. The sort indicator is moved, each
        /// cell is redrawn in experience mode, and the player's rank is read back from the cells.
        /// </summary>
        private void OnClickSortByExp() {
            string myNickName = UserData.DtoUserExtend.NickName;
            sprite_sort_by_exp_choose.gameObject.SetActive(true);
            sprite_sort_by_rank_choose.gameObject.SetActive(false);
            // Negating CompareTo gives descending order. List.Sort is not stable, so friends with
            // equal Exp may swap places between sorts.
            billboard_self_list.Sort((a, b) => {
                return -a.Exp.CompareTo(b.Exp);
            });
            // Rebinding makes the grid follow the new order. The rank text that SetSelfGrid draws
            // through DrawFriendMyPos is replaced a few steps below.
            SetSelfGrid();
            scroll_view_self_billboard.DisableSpring();
            List<BillboardCell> dcList 
                = rygrid_billboard_self.GetChildrensCell<BillboardCell>();
            dcList.ForEach(cell => {
                cell.DrawToExp();
            });
            // The rank is taken from the last cell whose isMySelf matches the player's nickname,
            // and it stays 0 if no cell matches. It is shown exactly as GetCurrentRank returns it,
            // with no +1.
            int myRank = 0;
            foreach (var item in dcList.Select(item => new { item, isMySelf = item.isMySelf(myNickName) })
                            .Where(a => a.isMySelf).Select(a => a.item)) {
                myRank = item.GetCurrentRank();
            }
            widget_friend_billboard_my_pos.gameObject.SetActive(false);

            DtoBillboard dtoBillboard = RyAbsFrame.GetRyData<AbsBillboardData>().FriendBillboard_MyPos;
            label_billboard_rank_friend_my_pos.text = myRank.ToString();
            label_billboard_score_friend_my_pos.text
                = McUsing.GetIl8N("我的经验: {0}  {1}", dtoBillboard.Exp.ToString(), "好友排名");
            widget_friend_billboard_my_pos.gameObject.SetActive(true);
            RyAbsFrame.StaticStartCoroutine(ReSetScrollViewOffset(scroll_view_self_billboard));
        }

        /// <summary>
        /// Same steps as OnClickSortByExp, but it sorts by LevelScore, highest first, draws cells
        /// in rank mode and shows the player's level score.
        /// </summary>
        private void OnClickSortByRank() {
            string myNickName = UserData.DtoUserExtend.NickName;
            sprite_sort_by_rank_choose.gameObject.SetActive(true);
            sprite_sort_by_exp_choose.gameObject.SetActive(false);
            billboard_self_list.Sort((a, b) => {
                return -a.LevelScore.CompareTo(b.LevelScore);
            });
            SetSelfGrid();
            scroll_view_self_billboard.DisableSpring();
            List<BillboardCell> dcList
                = rygrid_billboard_self.GetChildrensCell<BillboardCell>();
            dcList.ForEach(cell => {
                cell.DrawToRank();
            });
            int myRank = 0;
            foreach (var item in dcList.Select(item => new { item, isMySelf = item.isMySelf(myNickName) })
                .Where(a => a.isMySelf).Select(a => a.item)) {
                myRank = item.GetCurrentRank();
            }
            widget_friend_billboard_my_pos.gameObject.SetActive(false);

            DtoBillboard dtoBillboard = RyAbsFrame.GetRyData<AbsBillboardData>().FriendBillboard_MyPos;
            label_billboard_rank_friend_my_pos.text = myRank.ToString();
            label_billboard_score_friend_my_pos.text
                = McUsing.GetIl8N("我的段位分: {0}  {1}", dtoBillboard.LevelScore.ToString(), "好友排名");
            widget_friend_billboard_my_pos.gameObject.SetActive(true);
            RyAbsFrame.StaticStartCoroutine(ReSetScrollViewOffset(scroll_view_self_billboard));
        }

        /// <summary>
        /// Region toggle on the world tab. It sends the player's nationality or "ALL" under the key
        /// "Nationailty". Only Common_Success is handled, and any other reply leaves the tab as it
        /// was.
        /// </summary>
        private void OnClickNationlityOfWorld() {
            bool isNationlity = toggle_is_nationality_world.value;
            string par = isNationlity ? UserData.DtoUserExtend.Nationality : "ALL";
            RyAbsProtocol.Init(McLogicCode.Billboard_WorldBillboardData)
                .AppendData("Nationailty", par)
                .SendProtocol(protocol => {
                    if(protocol.ErrorCode == RyErrorCode.Common_Success.Value) {
                        List<DtoBillboard> list = protocol.GetMessage<List<DtoBillboard>>();
                        int index = list.FindIndex(item =>
                            item.UserId == RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.Id);
                        DtoBillboard worldMyPos = index == -1 ? null : list[index];
                        // A player row first with Rank -1 is dropped from the grid but kept in
                        // worldMyPos for the my-position area.
                        if(index == 0 && worldMyPos.Rank == -1) {
                            list.RemoveAt(0);
                        }
                        // The reply replaces the stored list before GetWorldThridHead rebinds the
                        // grid and draws the cached my-position.
                        billboard_world_list = list;
                        GetWorldThridHead();
                        // These calls come after GetWorldThridHead so that the row from this reply
                        // overwrites the cached one drawn by DrawWorldMyPos. When the player is
                        // absent from the reply, the cached row stays on screen.
                        if(worldMyPos != null && isNationlity) {
                            DrawWorldWithNationlity(worldMyPos);
                        } else if(worldMyPos != null) {
                            DrawWorldNoNationlity(worldMyPos);
                        }
                        RyAbsFrame.StaticStartCoroutine(ReSetScrollViewOffset(scroll_view_world_billboard));
                    }
                });
        }

        /// <summary>
        /// Waits for the end of the current frame, then sets the panel's clip offset and the scroll
        /// view's local position to zero, which puts a just-rebuilt grid back at its start.
        /// </summary>
        private System.Collections.IEnumerator ReSetScrollViewOffset(UIScrollView scrollView) {
            yield return new WaitForEndOfFrame();
            scrollView.panel.clipOffset = new Vector2(0, 0);
            scrollView.transform.localPosition = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Region toggle on the level-score tab. It sends the player's nationality or "ALL" and
        /// passes the same value on, so the my-position text names the matching scope.
        /// </summary>
        private void OnClickNationalityRank() {
            bool isNationlity = toggle_is_nationality_rank.value;
            string nationality= isNationlity ? UserData.DtoUserExtend.Nationality : "ALL";
            RyAbsProtocol.Init(McLogicCode.Billboard_UserLevelBillboardData)
                .AppendData("Nationality", nationality)
                .SendProtocol(protocol => {
                    if(protocol.ErrorCode == RyErrorCode.Common_Success.Value) {
                        List<DtoUserLevelBillboard> userLevelBillboardList = protocol.GetMessage<List<DtoUserLevelBillboard>>();
                        OnGetUserLevelBillboardDataSuccess(userLevelBillboardList, nationality);
                    }
                });
        }

        /// <summary>
        /// Writes the world row with region scope and maps Rank -1 to "50+".
        /// </summary>
        private void DrawWorldWithNationlity(DtoBillboard worldMyPos) {
            widget_world_billboard_my_pos.gameObject.SetActive(false);
            label_billboard_rank_world_my_pos.text
                     = worldMyPos.Rank == -1 ? "50+" : (worldMyPos.Rank + 1).ToString();
            label_billboard_score_world_my_pos.text
                    = McUsing.GetIl8N("我的经验: {0}  {1}", worldMyPos.Exp.ToString(), "地区排行");
            widget_world_billboard_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// Writes the world row with world scope and shows Rank+1.
        /// </summary>
        private void DrawWorldNoNationlity(DtoBillboard worldMyPos) {
            widget_world_billboard_my_pos.gameObject.SetActive(false);
            label_billboard_rank_world_my_pos.text = (worldMyPos.Rank + 1).ToString();
            label_billboard_score_world_my_pos.text
                     = McUsing.GetIl8N("我的经验: {0}  {1}", worldMyPos.Exp.ToString(), "世界排行");
            widget_world_billboard_my_pos.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clears both the toggle widgets and the flags so they agree. Otherwise the next mc
        /// request could use a filter the toggles no longer show.
        /// </summary>
        private void ResetMcToggleStatus() {
            toggle_is_average.value = false;
            isMcAverage = false;
            toggle_is_nationality.value = false;
            isMcNationality = false;
        }

        /// <summary>
        /// Runs when the view is drawn. It queues avatars for world and friend rows whose HeadImage
        /// is empty, which is a different test from the PngMd5 checks elsewhere. It then binds both
        /// grids and downloads everything in one request.
        /// </summary>
        private void ComposeThridHeadList() {
            List<RyCustomHeadManager.Request_CustomHeadInfo> tList =
                 new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            billboard_world_list.ForEach(item => {
                if(string.IsNullOrEmpty(item.HeadImage)) {
                    McUsing.AddNoRepeat(tList, item.UserId, item.PngMd5);
                }
            });

            billboard_self_list.ForEach(item => {
                if(string.IsNullOrEmpty(item.HeadImage)) {
                    McUsing.AddNoRepeat(tList, item.UserId, item.PngMd5);
                }
            });

            SetWorldGrid();
            SetSelfGrid();
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(tList, OnThridHeadSuccess);
        }

        /// <summary>
        /// Shows or hides the world and friend title labels. Each label changes only while its tab
        /// button's UIToggle is on, and a label whose tab is off keeps its current state.
        /// </summary>
        public void SetBothTitle(bool result) {
            bool isWorldPosition = button_world_position.GetComponent<UIToggle>().value;
            bool isSelfPosition = button_self_position.GetComponent<UIToggle>().value;
            if(isWorldPosition) {
                label_world_title.SetActive(result);
            }
            if(isSelfPosition) {
                label_self_title.SetActive(result);
            }
        }

        #region 生命周期方法
        /// <summary>
        /// Takes the starting world and friend lists from AbsBillboardData and the mc details from
        /// McDetailData.
        /// </summary>
        protected override void InitData() {
            billboard_world_list = RyAbsFrame.GetRyData<AbsBillboardData>().world_Billboard_list;
            allMcDetail = RyAbsFrame.GetRyData<McDetailData>().AllMcDetails;
            billboard_self_list = RyAbsFrame.GetRyData<AbsBillboardData>().self_Billboard_list;
        }

        protected override void InitExternalUiElement() { }

        /// <summary>
        /// Finds every control by its element name. Some names are read as two component types:
        /// "toggle_is_average", "toggle_is_nationality", "toggle_is_nationality_world" and
        /// "toggle_is_nationality_rank" give both a click button and the UIToggle whose value the
        /// handler reads. "texture_mc" gives both the mc picture and the button that returns to the
        /// mc list.
        /// </summary>
        protected override void InitFixdeElement() {
            rygrid_billboard_self=GetElement<Rygrid>("rygrid_billboard_self");
            rygrid_billboard_world = GetElement<Rygrid>("rygrid_billboard_world");
            rygrid_billboard_mc = GetElement<Rygrid>("rygrid_billboard_mc");
            rygrid_mc_time_rank = GetElement<Rygrid>("rygrid_mc_time_rank");
            rygrid_rank_billboard = GetElement<Rygrid>("rygrid_rank_billboard");

            button_return = GetElement<RyUEButton>("button_return");
            button_self_position = GetElement<RyUEButton>("button_self_position");
            button_world_position = GetElement<RyUEButton>("button_world_position");
            button_mc_position = GetElement<RyUEButton>("button_mc_position");
            button_rank_billboard = GetElement<RyUEButton>("button_rank_billboard");
            button_change_texture_mc = GetElement<RyUEButton>("texture_mc");
            button_is_average = GetElement<RyUEButton>("toggle_is_average");
            button_is_nationality = GetElement<RyUEButton>("toggle_is_nationality");
            button_sort_by_exp = GetElement<RyUEButton>("button_sort_by_exp");
            button_sort_by_rank = GetElement<RyUEButton>("button_sort_by_rank");
            button_is_nationality_world = GetElement<RyUEButton>("toggle_is_nationality_world");

            toggle_is_average = GetElement<UIToggle>("toggle_is_average");
            toggle_is_nationality = GetElement<UIToggle>("toggle_is_nationality");

            scroll_view_self_billboard = GetElement<UIScrollView>("scroll_view_self_billboard");
            scroll_view_world_billboard = GetElement<UIScrollView>("scroll_view_world_billboard");
            scroll_view_mc_billboard = GetElement<UIScrollView>("scroll_view_mc_billboard");
            scroll_view_mc_time_rank = GetElement<UIScrollView>("scroll_view_mc_time_rank");
            scroll_view_rank_billboard = GetElement<UIScrollView>("scroll_view_rank_billboard");

            widget_self_billboard = GetElement<UIWidget>("widget_self_billboard");
            widget_mc_list = GetElement<UIWidget>("widget_mc_list");
            widget_mc_time_billboard = GetElement<UIWidget>("widget_mc_time_billboard");
            widget_friend_billboard_my_pos = GetElement<UIWidget>("widget_friend_billboard_my_pos");
            widget_mc_time_billboard_my_pos = GetElement<UIWidget>("widget_mc_time_billboard_my_pos");
            widget_rank_billbaord_my_pos = GetElement<UIWidget>("widget_rank_billbaord_my_pos");
            widget_world_billboard_my_pos = GetElement<UIWidget>("widget_world_billboard_my_pos");

            label_mc_title = GetElement<UILabel>("label_mc_title");
            label_player_rank_rank_my_pos = GetElement<UILabel>("label_player_rank_rank_my_pos");
            label_rank_star_count_rank_my_pos = GetElement<UILabel>("label_rank_star_count_rank_my_pos");
            label_player_time_mc_time_my_pos = GetElement<UILabel>("label_player_time_mc_time_my_pos");
            label_player_rank_mc_time_my_pos = GetElement<UILabel>("label_player_rank_mc_time_my_pos");
            label_billboard_score_world_my_pos = GetElement<UILabel>("label_billboard_score_world_my_pos");
            label_billboard_rank_world_my_pos = GetElement<UILabel>("label_billboard_rank_world_my_pos");
            label_billboard_score_friend_my_pos = GetElement<UILabel>("label_billboard_score_friend_my_pos");
            label_billboard_rank_friend_my_pos = GetElement<UILabel>("label_billboard_rank_friend_my_pos");
            label_time_billboard_no_record_my_pos = GetElement<UILabel>("label_time_billboard_no_record_my_pos");
            label_rank_type_my_pos = GetElement<UILabel>("label_rank_type_my_pos");
            sprite_rank_type_rank_my_pos = GetElement<UISprite>("sprite_rank_type_rank_my_pos");
            sprite_rank_num_rank_my_pos = GetElement<UISprite>("sprite_rank_num_rank_my_pos");
            sprite_rank_star_rank_my_pos = GetElement<UISprite>("sprite_rank_star_rank_my_pos");
            sprite_effect_world_billboard_my_pos = GetElement<UISprite>("sprite_effect_world_billboard_my_pos");
            sprite_effect_mc_time_billboard_my_pos = GetElement<UISprite>("sprite_effect_mc_time_billboard_my_pos");
            sprite_sort_by_exp_choose = GetElement<UISprite>("sprite_sort_by_exp_choose");
            sprite_sort_by_rank_choose = GetElement<UISprite>("sprite_sort_by_rank_choose");
            toggle_is_nationality_world = GetElement<UIToggle>("toggle_is_nationality_world");
            toggle_is_nationality_rank = GetElement<UIToggle>("toggle_is_nationality_rank");
            button_is_nationality_rank = GetElement<RyUEButton>("toggle_is_nationality_rank");
            texture_mc = GetElement<UITexture>("texture_mc");
        }

        protected override void InitDynamicElement() {

        }

        /// <summary>
        /// The two mc toggles copy their UIToggle value into the matching flag before resending for
        /// CurrentMcName. They pass no display name, so the title stays the same.
        /// </summary>
        protected override void RegisterFixedEvent() {
            button_return.OnClicked = OnClickReturn;
            button_self_position.OnClicked = OnClickSelfPosition;
            button_world_position.OnClicked = OnClickWorldPosition;
            button_mc_position.OnClicked = OnClickMcBillboard;
            button_rank_billboard.OnClicked = OnClickRank;
            button_change_texture_mc.OnClicked = OnClickChangeMc;
            button_is_average.OnClicked = () => {
                isMcAverage = toggle_is_average.value;
                RequestMcRankBillbaord(CurrentMcName);
            };
            button_is_nationality.OnClicked = delegate {
                isMcNationality = toggle_is_nationality.value;
                RequestMcRankBillbaord(CurrentMcName);
            };
            button_is_nationality_rank.OnClicked = OnClickNationalityRank;

            button_sort_by_exp.OnClicked = OnClickSortByExp;
            button_sort_by_rank.OnClicked = OnClickSortByRank;
            button_is_nationality_world.OnClicked = OnClickNationlityOfWorld;

            // These four grids are handed to AddAutoDestroyObject.
            AddAutoDestroyObject(rygrid_billboard_self);
            AddAutoDestroyObject(rygrid_billboard_world);
            AddAutoDestroyObject(rygrid_mc_time_rank);
            AddAutoDestroyObject(rygrid_rank_billboard);
        }

        protected override void RegisterDynamicEvent() { }

        protected override void RegisterExternalEvent() { }

        /// <summary>
        /// Sets every static label from its text key. The labels that are toggled later (both
        /// titles, the mc no-data label and the no-friends label) are kept from SetRyLabelForIl8n's
        /// return value.
        /// </summary>
        protected override void DrawFixedView() {
            SetRyLabelForIl8n("label_billboard_world_position", "经验排行");
            SetRyLabelForIl8n("label_billboard_self_position", "好友排行");
            SetRyLabelForIl8n("label_billboard_mc_position", "魔方排行");
            SetRyLabelForIl8n("label_rank_billboard_title", "段位排行");
            SetRyLabelForIl8n("label_rank_billboard", "段位排行");
            SetRyLabelForIl8n("label_world_billboard_my_pos_title", "我的世界排行");
            SetRyLabelForIl8n("label_self_billboard_my_pos_title", "我的好友排名");
            SetRyLabelForIl8n("label_rank_billboard_my_pos_title", "我的段位排行");
            SetRyLabelForIl8n("label_time_billboard_my_pos_title", "我的时间排行");
            McUsing.SetIl8n(label_mc_title, "魔方排行");
            label_world_title = SetRyLabelForIl8n("label_world_title", "经验排行");
            label_self_title = SetRyLabelForIl8n("label_self_title", "好友排行");
            label_mc_time_rank_no_data = SetRyLabelForIl8n("label_mc_time_rank_no_data", "没有数据");
            SetRyLabelForIl8n("label_is_average", "平均成绩");
            SetRyLabelForIl8n("label_is_nationalty", "地区");
            SetRyLabelForIl8n("label_time_billboard_no_record_my_pos", "没有数据");
            SetRyLabelForIl8n("label_is_nationalty_world", "地区");
            SetRyLabelForIl8n("label_sort_by_rank", "段位");
            SetRyLabelForIl8n("label_sort_by_exp", "经验");
            SetRyLabelForIl8n("label_is_nationalty_rank", "地区");
            label_self_no_billboard = SetRyLabelForIl8n("label_self_no_billboard", "目前没有好友");


            // The sort indicator starts on experience.
            sprite_sort_by_exp_choose.gameObject.SetActive(true);
            sprite_sort_by_rank_choose.gameObject.SetActive(false);
            // Building both grids here means the world and friend tabs are already filled when
            // they are first opened.
            ComposeThridHeadList();
        }

        protected override void DrawDynamicView() {
        }

        /// <summary>
        /// Plays the main music track and asks McGuideManager to try starting the guide for
        /// RyViewId.Literals.
        /// </summary>
        protected override void InitCompleted() {
            this.ExIssueEvent(RyEventCode.Music_Play, "music_main", null);
            RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(RyViewId.Literals);
            //开始排行榜的新手引导
        }

        /// <summary>
        /// Clears the mc filter flags and the click effect list when the view closes.
        /// </summary>
        protected override void CloseClean() {
            isMcNationality = false;
            isMcAverage = false;
            ClickEffectWidgetList.Clear();
        }
        #endregion
    }
}
