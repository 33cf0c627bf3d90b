/*
 * Static helpers for a Unity game whose UI is built on NGUI: localized-text lookup and formatting,
 * award and mail list building, item image binding, vector and axis arithmetic, rank and star
 * display, randomness, and JSON and config parsing. Most members are extension methods that read
 * shared game state through RyAbsFrame, which hands out data tables, managers and the localization
 * module. Localized text has two shapes. DtoIl8nDatNodeList holds one text per language.
 * Il8nFormatList holds format entries that are resolved through GetIl8N. TryGetIl8nContentFromJson
 * tells the two apart after deserializing. All random draws share one System.Random instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Newtonsoft.Json;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Frame;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Manager;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;

/// <summary>
/// Extension and utility methods shared by many screens; every method is static and the only shared
/// state is the random generator and the cached localization module.
/// </summary>
public static class McUsing
{
    #region SFX配置

    /// <summary>
    /// Sound effect resource names; each one is sent as the payload of the SoundEffect_Play event
    /// by SendSoundEffect.
    /// </summary>
    public const string SOUND_EFFECT_CLICK = "soundeffect_click_new";
    public const string SOUND_EFFECT_GOT_COIN = "soundeffect_shop_exchange";
    public const string SOUND_EFFECT_GOT_COIN_TWO = "soundeffect_pay";
    public const string SOUND_EFFECT_GOT_MAIL_TASK_CHECKIN = "soundeffect_mail_task_checkin_get";
    public const string SOUND_EFFECT_MC_SELFTURN = "soundeffect_selfturn";
    public const string SOUND_EFFECT_MC_DRAGTURN = "soundeffect_turn";
    public const string SOUND_EFFECT_LEVEL_TURN_SELECT = "sound_effect_level_turn_select";
    public const string SOUND_EFFECT_LEVEL_SUCCESS = "level_success";
    public const string SOUND_EFFECT_LEVEL_LOSE = "level_lose";

    #endregion

    /// <summary>
    /// A single generator shared by RandomIntNoZero, RandomNext, RandomSprite and both
    /// GetRandomSingle overloads, so every random draw in this class comes from one sequence.
    /// </summary>
    private static System.Random random = new System.Random();
    public const string DEFAULT_HEAD = "head_000";
    public const string DEFAULT_AVATAR_BOX = "head_outside_white";

    /// <summary>
    /// Fetched once when the type is first used; if the module is not registered yet this stays
    /// null, and GetIl8N fetches it again on demand.
    /// </summary>
    private static RyAbsIl8NModule il8NModule = RyAbsFrame.GetRyModule<RyAbsIl8NModule>();

    //--------------------------------------------Code
    public static Dictionary<int, string> StarCountDic = new Dictionary<int, string>
    {
        {0,string.Empty},
        {1,"★"},
        {2,"★★"},
        {3,"★★★"},
        {4,"★★★★"},
        {5,"★★★★★"}
    };

    /// <summary>
    /// Local star offsets for SetRankStarsAndNum, keyed by layout parity: an odd star count uses
    /// the "odd_" slots around a centre star, an even count uses the "even_" slots with no centre
    /// star.
    /// </summary>
    private static Dictionary<string, Vector3> StarLocalPositionDic = new Dictionary<string, Vector3>
    {
        //奇数
        {"odd_left",new Vector3(-60,32.6f)},
        {"odd_mid_left",new Vector3(-40,61.9f)},
        {"odd_mid",new Vector3(0,70.6f)},
        {"odd_mid_right",new Vector3(40,61.9f)},
        {"odd_right",new Vector3(60,32.6f)},
        //偶数
        {"even_left",new Vector3(-60,32.6f)},
        {"even_mid_left",new Vector3(-25,72.3f)},
        {"even_mid_right",new Vector3(25,72.3f)},
        {"even_right",new Vector3(60,32.6f)}
    };

    /// <summary>
    /// Reference sizes: the rank logo width and height the star offsets are laid out for, and the
    /// base star sprite size that CreatUIspriteByDic scales by its factor.
    /// </summary>
    public const int StanderRankLogoMunWidth = 188;
    public const int StanderRankLogoMunHeight = 116;
    public const int StanderStarW = 30;
    public const int StanderStarH = 28;
    /// <summary>
    /// Maps the rank title text parsed from grade data to the logo sprite name; SetRankStarsAndNum
    /// requires GradeLevel to be a key here, and SetGradeDescForCell uses the first entry as a
    /// fallback.
    /// </summary>
    public static Dictionary<string, string> RankTitleDic = new Dictionary<string, string>
    {
        {"青铜","BronzeLevel"},
        {"白银","SilverLevel"},
        {"黄金","GoldLevel"},
        {"钻石","DiamondLevel"},
        {"大师","MasterLevel"},
        {"王者","KingLevel"},
        {"史诗","EpicLevel"},
        {"传说","LegendLevel"},
        {"神话","MythLevel"},
        {"超神","SuperGodLevel"}
    };

    /// <summary>
    /// Picks the text for the given language from a per-language node list: a null list or one with
    /// no nodes gives an empty string. The nodes are keyed by Il8nType, so two nodes with the same
    /// type make ToDictionary throw. When the requested language is missing, the English node is
    /// used and must be present.
    /// </summary>
    public static string TryGetContent(this DtoIl8nDatNodeList il8NDatNodeList, RyIl8nVersion il8NVersion)
    {
        if (il8NDatNodeList == null || il8NDatNodeList.Il8NNodeList.Count == 0)
            return string.Empty;
        var version = il8NVersion.ToString();

        // The version enum's ToString output must match the Il8nType text stored in each node,
        // such as "Chinese" or "English" as written by CreatIl8nNodeList_JSON.
        var il8NDic = il8NDatNodeList.Il8NNodeList.ToDictionary(il8N => il8N.Il8nType, il8n => il8n.Il8nContent);
        if (il8NDic.ContainsKey(version))
            return il8NDic[version];
        return il8NDic[RyIl8nVersion.English.ToString()];
    }

    /// <summary>
    /// Same lookup as the overload above, for the JustForIphone variant of the node list type.
    /// </summary>
    public static string TryGetContent(this JustForIphone.DtoIl8nDatNodeList il8NDatNodeList, RyIl8nVersion il8NVersion)
    {
        if (il8NDatNodeList == null || il8NDatNodeList.Il8NNodeList.Count == 0)
            return string.Empty;
        var version = il8NVersion.ToString();

        var il8NDic = il8NDatNodeList.Il8NNodeList.ToDictionary(il8N => il8N.Il8nType, il8n => il8n.Il8nContent);
        if (il8NDic.ContainsKey(version))
            return il8NDic[version];
        return il8NDic[RyIl8nVersion.English.ToString()];
    }

    /// <summary>
    /// Builds a two-language node list with a Chinese entry followed by an English entry, tags it
    /// with desc and returns it as JSON. The non-empty PurposeDesc is what lets
    /// TryGetIl8nContentFromJson recognise this format later.
    /// </summary>
    public static string CreatIl8nNodeList_JSON(string chn, string eng, string desc = "il8n")
    {
        DtoIl8nDatNodeList datList = new DtoIl8nDatNodeList();
        DtoIl8nNode chnNode = new DtoIl8nNode();
        chnNode.Il8nContent = chn;
        chnNode.Il8nType = "Chinese";
        DtoIl8nNode engNode = new DtoIl8nNode();
        engNode.Il8nContent = eng;
        engNode.Il8nType = "English";
        datList.Il8NNodeList.Add(chnNode);
        datList.Il8NNodeList.Add(engNode);

        // PurposeDesc must stay non-empty; TryGetIl8nContentFromJson treats an empty PurposeDesc
        // as a sign that the JSON holds an Il8nFormatList instead.
        datList.PurposeDesc = desc;

        var sss = McUsing.ToJson(datList);
        return sss;
    }

    /// <summary>
    /// Resolves the text for whichever language the localization module currently has selected.
    /// </summary>
    public static string TryGetContent(this DtoIl8nDatNodeList il8NDatNodeList)
    {
        var version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

        return il8NDatNodeList.TryGetContent(version);
    }

    /// <summary>
    /// Current-language lookup for the JustForIphone node list variant.
    /// </summary>
    public static string TryGetContent(this JustForIphone.DtoIl8nDatNodeList il8NDatNodeList)
    {
        var version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

        return il8NDatNodeList.TryGetContent(version);
    }

    /// <summary>
    /// Resolves a format list for the current language. Every entry is formatted eagerly into a
    /// dictionary keyed by il8nVersion, so duplicate versions throw and each entry's format string
    /// must accept its params. NoTranslate uses body and params as stored, OnlyMainBody translates
    /// the body through GetIl8N, OnlyParams translates each param, and BothMainBodyAndParams
    /// translates both. A translate type not listed falls through to the NoTranslate handling.
    /// </summary>
    public static string TryGetContent(this Il8nFormatList il8nList)
    {
        var version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

        var il8NDic = il8nList.il8nList.ToDictionary(il8n => il8n.il8nVersion,
            il8n =>
                il8n.translateType == Il8nLocalTranslateType.NoTranslate
                    ? (il8n.isFormat ? string.Format(il8n.il8nBody, il8n.param.ToArray()) : il8n.il8nBody)
                    : (il8n.translateType == Il8nLocalTranslateType.OnlyMainBody
                        ? (il8n.isFormat
                            ? string.Format(GetIl8N(il8n.il8nBody), il8n.param.ToArray())
                            : GetIl8N(il8n.il8nBody))
                        : (il8n.translateType == Il8nLocalTranslateType.OnlyParams
                            ? (il8n.isFormat
                                ? string.Format(il8n.il8nBody, il8n.param.Select(p => GetIl8N(p)).ToArray())
                                : GetIl8N(il8n.il8nBody))
                            : (il8n.translateType == Il8nLocalTranslateType.BothMainBodyAndParams
                                ? (il8n.isFormat
                                    ? string.Format(GetIl8N(il8n.il8nBody),
                                        il8n.param.Select(p => GetIl8N(p)).ToArray())
                                    : GetIl8N(il8n.il8nBody))
                                : (il8n.isFormat ? string.Format(il8n.il8nBody, il8n.param.ToArray()) : il8n.il8nBody)))));

        // The current version's string must be a key; no English fallback exists here, unlike the
        // node-list overloads.
        return il8NDic[version.ToString()];
    }

    /// <summary>
    /// Same resolution as the overload above for the JustForIphone format list; it uses the same
    /// Il8nLocalTranslateType values.
    /// </summary>
    public static string TryGetContent(this JustForIphone.Il8nFormatList il8nList)
    {
        var version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;

        var il8NDic = il8nList.il8nList.ToDictionary(il8n => il8n.il8nVersion,
            il8n =>
                il8n.translateType == Il8nLocalTranslateType.NoTranslate
                    ? (il8n.isFormat ? string.Format(il8n.il8nBody, il8n.param.ToArray()) : il8n.il8nBody)
                    : (il8n.translateType == Il8nLocalTranslateType.OnlyMainBody
                        ? (il8n.isFormat
                            ? string.Format(GetIl8N(il8n.il8nBody), il8n.param.ToArray())
                            : GetIl8N(il8n.il8nBody))
                        : (il8n.translateType == Il8nLocalTranslateType.OnlyParams
                            ? (il8n.isFormat
                                ? string.Format(il8n.il8nBody, il8n.param.Select(p => GetIl8N(p)).ToArray())
                                : GetIl8N(il8n.il8nBody))
                            : (il8n.translateType == Il8nLocalTranslateType.BothMainBodyAndParams
                                ? (il8n.isFormat
                                    ? string.Format(GetIl8N(il8n.il8nBody),
                                        il8n.param.Select(p => GetIl8N(p)).ToArray())
                                    : GetIl8N(il8n.il8nBody))
                                : (il8n.isFormat ? string.Format(il8n.il8nBody, il8n.param.ToArray()) : il8n.il8nBody)))));

        return il8NDic[version.ToString()];
    }

    /// <summary>
    /// Accepts JSON in either localized shape. It first tries DtoIl8nDatNodeList. If that gives
    /// null, an empty PurposeDesc or no nodes, the same text is parsed again as an Il8nFormatList
    /// and resolved through its own TryGetContent.
    /// </summary>
    public static string TryGetIl8nContentFromJson(this string sss)
    {
        var il8nData = McUsing.FromJson<DtoIl8nDatNodeList>(sss);
        if (il8nData == null || il8nData.PurposeDesc.IsNullOrEmpty() || il8nData.Il8NNodeList.Count == 0)
        {
            var TheOriginIl8N = McUsing.FromJson<Il8nFormatList>(sss);
            var outputFormi8N = TheOriginIl8N.TryGetContent();
            return outputFormi8N;
        }
        return il8nData.TryGetContent();
    }

    /// <summary>
    /// True only for the four exchange types paid in USD or RMB; every other exchange type returns
    /// false.
    /// </summary>
    public static bool IsUseRealityCoin(this ExchangeType type)
    {
        return type == ExchangeType.UsdToIntellect ||
               type == ExchangeType.UsdToStamina || type == ExchangeType.RmbToIntellect ||
               type == ExchangeType.RmbToStamina;
    }

    /// <summary>
    /// Advances a daily quest by one step while it is unfinished. Example: target 3, progress 2 →
    /// progress 3 and status Finish; later calls return at the guard, so progress never passes the
    /// target through this method.
    /// </summary>
    public static void AddOne(this DtoDailyQuest quest)
    {
        if (quest.Status != QuestStatus.NotFinish)
            return;
        quest.ProgessNum++;
        // Finish is set only on an exact match, so a quest whose progress already exceeds its
        // target stays NotFinish and keeps counting.
        if (quest.ProgessNum == quest.TargetNum)
            quest.Status = QuestStatus.Finish;
    }

    /// <summary>
    ///     用于解析 0对于的部分
    /// </summary>
    /// <param name="exp"></param>
    /// <param name="gold"></param>
    /// <param name="intellect"></param>
    /// <param name="stamina"></param>
    /// <returns></returns>
    public static List<AwardInfo> GetListByAwardNum(int exp, int gold, int intellect, int stamina,
        List<DtoItemAward> awards = null)
    {
        var list = new List<AwardInfo>();
        if (exp != 0)
        {
            AwardInfo expInfo = new AwardInfo(exp);
            list.Add(expInfo);
        }
        if (gold != 0)
        {
            AwardInfo goldInfo = new AwardInfo("gold", gold);
            list.Add(goldInfo);
        }
        if (intellect != 0)
        {
            AwardInfo intellectInfo = new AwardInfo("intellect", intellect);
            list.Add(intellectInfo);
        }
        if (stamina != 0)
        {
            AwardInfo staminaInfo = new AwardInfo("stamina", stamina);
            list.Add(staminaInfo);
        }
        if (awards != null && awards.Count > 0)
            awards.ForEach(award =>
            {
                list.Add(new AwardInfo(award));
            });
        return list;
    }

    /// <summary>
    /// Only gold, intellect and stamina count for a player mail; experience is not checked for this
    /// mail type.
    /// </summary>
    public static bool isHasAward(this DtoMail mail)
    {
        var hasAward = mail.GoldCount != 0 || mail.IntellectCount != 0 || mail.StaminaCount != 0;
        return hasAward;
    }

    /// <summary>
    /// A system mail counts as rewarding when any amount is non-zero or ExtraAward holds anything
    /// other than the literal "None".
    /// </summary>
    public static bool isHasAward(this DtoSystemMail mail)
    {
        var hasAward = mail.ExpAward != 0 || mail.GoldAward != 0 || mail.IntellectAward != 0 || mail.StaminaAward != 0 || mail.ExtraAward != "None";
        return hasAward;
    }

    /// <summary>
    /// Builds gift cells in the order exp, gold, intellect, stamina, then extra items. Zero amounts
    /// are skipped. ExtraAward is parsed as JSON only when it is neither "None" nor empty, and each
    /// parsed item becomes one more cell.
    /// </summary>
    public static List<MailGiftData> CreatMailGiftDataList(this DtoSystemMail mail)
    {
        var outPut = new List<MailGiftData>();
        if (mail.ExpAward != 0)
        {
            var exp = new MailGiftData(MailGiftType.Exp, mail.ExpAward);
            outPut.Add(exp);
        }
        if (mail.GoldAward != 0)
        {
            var gold = new MailGiftData(MailGiftType.Coin, mail.GoldAward, "gold");
            outPut.Add(gold);
        }
        if (mail.IntellectAward != 0)
        {
            var intellect = new MailGiftData(MailGiftType.Coin, mail.IntellectAward, "intellect");
            outPut.Add(intellect);
        }
        if (mail.StaminaAward != 0)
        {
            var stamina = new MailGiftData(MailGiftType.Coin, mail.StaminaAward, "stamina");
            outPut.Add(stamina);
        }

        // Equals is called on ExtraAward before the empty check, so ExtraAward must not be null
        // here.
        if (!mail.ExtraAward.Equals("None") && !mail.ExtraAward.IsNullOrEmpty())
        {
            //反序列化
            var itemlist = JsonConvert.DeserializeObject<DtoItemAwardList>(mail.ExtraAward);
            //构造奖品数据
            outPut.AddRange(itemlist.ItemAwardList.Select(item => new MailGiftData(item)));
        }
        return outPut;
    }

    /// <summary>
    /// Binds an item's picture to whichever of the two widgets fits. Head-ring items always use the
    /// sprite, with the texture hidden. Every other item type decodes its Image field in the
    /// private TryGetImg.
    /// </summary>
    public static void TryGetImg(this LD_StaticItemTable table, UISprite sprite, UITexture texture)
    {
        //这个是1个条件的互斥关系，以前是互相为and的关系
        if (table.ItemType == ItemType.HeadRing.ToString())
        {
            texture.gameObject.SetActive(false);
            OnHeadIngImg(table, sprite);
        }
        else
        {
            TryGetImg(table.Image, sprite, texture);
        }
    }

    /// <summary>
    /// Shows a head ring from the head-ring atlas, named by ItemExtra, and enlarges it around the
    /// current sprite size. Example: width 125 → position shifted by +0.5 on x and +8 on y, then
    /// resized to 220×172.
    /// </summary>
    private static void OnHeadIngImg(LD_StaticItemTable table, UISprite sprite)
    {
        sprite.gameObject.SetActive(true);
        sprite.atlas = RyAbsFrame.GetRyManager<ItemManager>().AtlasDic["Atlas_UI_Head_Ring"];
        sprite.spriteName = table.ItemExtra;
        sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        // The offset is taken from the width before resizing; moving this line below the size
        // change would scale the shift by the new, larger width.
        sprite.transform.localPosition = new Vector3((float) (sprite.transform.localPosition.x + sprite.width/125f * 0.5), sprite.transform.localPosition.y + sprite.width/125f*8);
        var longWitch = sprite.width;
        sprite.width = (int) ((longWitch/125f)*220f);
        sprite.height = (int)((longWitch / 125f) * 172);
    }

    /// <summary>
    /// Decodes an image descriptor of the form "kind~#payload". "a" means payload "atlas:sprite".
    /// "t" means a Resources path loaded as a Texture2D. "w" hides both widgets. Any other kind
    /// leaves the widgets as they were. Empty or "NULL" shows a placeholder sprite from the common
    /// atlas.
    /// </summary>
    private static void TryGetImg(string selfIMG, UISprite sprite, UITexture texture)
    {
        if (selfIMG.IsNullOrEmpty() || selfIMG.Equals("NULL"))
        {
            sprite.gameObject.SetActive(true);
            texture.gameObject.SetActive(false);
            sprite.atlas = RyAbsFrame.GetRyManager<ItemManager>().AtlasDic["Atlas_UI_Common"];
            sprite.spriteName = "no_sex";
            return;
        }
        // The descriptor must contain exactly one "~#" separator; any other count throws below.
        var data = selfIMG.Split(new string[] { "~#" }, StringSplitOptions.None);
        if (data.Length != 2)
        {
            throw new Exception("居然拆分除了不是2个的数组：" + data.Length);
        }
        switch (data[0])
        {
            case "a":
                {
                    var imgerData = data[1].Split(':');
                    sprite.gameObject.SetActive(true);
                    texture.gameObject.SetActive(false);
                    // The atlas name must be a key in ItemManager's AtlasDic, and the payload must
                    // contain a colon so that index 1 exists.
                    sprite.atlas = RyAbsFrame.GetRyManager<ItemManager>().AtlasDic[imgerData[0]];
                    sprite.spriteName = imgerData[1];
                }
                break;
            case "t":
                {
                    // Resources.Load returns null for a path it cannot find, and that null is
                    // assigned to the texture as is.
                    var loadedTexture = Resources.Load<Texture2D>(data[1]);
                    sprite.gameObject.SetActive(false);
                    texture.gameObject.SetActive(true);
                    texture.mainTexture = loadedTexture;
                }
                break;
            case "w":
                {
                    RyDebuger.LogError("还没有WWW获取图片功能");
                    sprite.gameObject.SetActive(false);
                    texture.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Looks the item up in the static item table by ItemID; the dictionary indexer throws when the
    /// ID is missing.
    /// </summary>
    public static LD_StaticItemTable GetItemTable(this DtoItem item)
    {
        return RyAbsFrame.GetRyData<StaticItemData>().ItemDic[item.ItemID];
    }

    /// <summary>
    /// Returns the currency label and the discounted price as two strings, ordered by coinInFront.
    /// Gold is used whenever it is non-zero, otherwise intellect. Example: Price_Gold 100,
    /// Price_Off 0.8 → value 80 with the gold label, giving [label, "80"] or ["80", label].
    /// </summary>
    public static string[] GetPriceStringList(this DtoItemPrice price, bool coinInFront = true)
    {
        var outPut = new List<string>();
        var priceValue = 0;
        var priceString = string.Empty;

        // The product is truncated toward zero by the int cast, so 99 × 0.5 gives 49.
        priceValue = (int) ((price.Price_Gold == 0 ? price.Price_Intellect : price.Price_Gold)*price.Price_Off);
        priceString = price.Price_Gold == 0 ? "智力" : "金币";

        if (coinInFront)
        {
            outPut.Add(priceString);
            outPut.Add(priceValue.ToString());
        }
        else
        {
            outPut.Add(priceValue.ToString());
            outPut.Add(priceString);
        }
        return outPut.ToArray();
    }

    /// <summary>
    /// Free only when both the gold and the intellect purchase prices are zero.
    /// </summary>
    public static bool IsItemFree(this DtoItemPrice price)
    {
        return price.Price_Gold == 0 && price.Price_Intellect == 0;
    }



    /// <summary>
    /// Unsellable when both sell prices are zero and Sell_Extra is empty or the literal "NULL".
    /// </summary>
    public static bool isItemNotAllowSell(this DtoItemPrice price)
    {
        return price.Sell_Gold == 0 && price.Sell_Intellect == 0 && (price.Sell_Extra.IsNullOrEmpty() || price.Sell_Extra.Equals("NULL"));
    }

    /// <summary>
    /// Copies only Current and Max into a new level object.
    /// </summary>
    public static DtoMcLevel ToDtoMcLevel(this DtoMcLevelClassic classic)
    {
        return new DtoMcLevel
        {
            Current = classic.Current,
            Max = classic.Max
        };
    }

    /// <summary>
    /// 反转路径
    /// </summary>
    /// <param name="list"></param>
    /// <param name="eachAction"></param>
    /// <returns></returns>
    public static List<DtoPathOfMc> MakeReverseMcPath(this List<DtoPathOfMc> list, Action<DtoPathOfMc> eachAction = null)
    {
        var output = new List<DtoPathOfMc>();
        for (int i = list.Count - 1; i >= 0; i--)
        {
            var singlePath = new DtoPathOfMc
            {
                CornerName = list[i].CornerName,
                Rotation = 0 - list[i].Rotation
            };
            output.Add(singlePath);
            if (eachAction != null)
                eachAction(singlePath);
        }
        return output;
    }

    /// <summary>
    /// Two steps match when corner names are equal and rotations are exactly equal.
    /// </summary>
    public static bool Equal(this DtoPathOfMc a, DtoPathOfMc b)
    {
        return a.CornerName.Equals(b.CornerName) && a.Rotation == b.Rotation;
    }


    /// <summary>
    /// Builds award cells in the order gold, intellect, stamina, then one cell per item. Currency
    /// cells are skipped when zero. Item cells carry amount 0 and type "item", with the item object
    /// passed in.
    /// </summary>
    public static List<ActivityQuestAwardSingleCellData> CreatAwardCellData(this DtoActivityQuestInfo questInfo)
    {
        var list = new List<ActivityQuestAwardSingleCellData>();
        if (questInfo.GoldAward != 0)
        {
            var awardData = new ActivityQuestAwardSingleCellData(questInfo.GoldAward, "gold");
            list.Add(awardData);
        }
        if (questInfo.IntellectAward != 0)
        {
            var awardData = new ActivityQuestAwardSingleCellData(questInfo.IntellectAward, "intellect");
            list.Add(awardData);
        }
        if (questInfo.StaminaAward != 0)
        {
            var awardData = new ActivityQuestAwardSingleCellData(questInfo.StaminaAward, "stamina");
            list.Add(awardData);
        }
        if (questInfo.ItemAwardList.Count > 0)
        {
            questInfo.ItemAwardList.ForEach(item =>
            {
                var awardData = new ActivityQuestAwardSingleCellData(0, "item", item);
                list.Add(awardData);
            });
        }
        return list;
    }

    /// <summary>
    /// 创建至隔离对象中
    /// </summary>
    public static MonoLoopTipsLabel CreatMonoLoopTipsLabel(UILabel label, string viewName, string staticdesc = null)
    {
        var mono = label.gameObject.AddComponent<MonoLoopTipsLabel>();
        mono.Init(label, viewName, staticdesc);
        return mono;
    }

    /// <summary>
    /// Predicate used by GetSonList to decide which direct children to collect.
    /// </summary>
    public delegate bool GetSonListJudger(Transform transform);

    /// <summary>
    /// Shifts the world position along one axis; an unmatched direction such as None leaves the
    /// position unchanged.
    /// </summary>
    public static void AddPosition(this MonoBehaviour mono, Vector3Direction dir, float num)
    {
        switch (dir)
        {
            case Vector3Direction.X:
                mono.transform.position = new Vector3(mono.transform.position.x + num,
                    mono.transform.position.y, mono.transform.position.z);
                break;
            case Vector3Direction.Y:
                mono.transform.position = new Vector3(mono.transform.position.x,
                    mono.transform.position.y + num, mono.transform.position.z);
                break;
            case Vector3Direction.Z:
                mono.transform.position = new Vector3(mono.transform.position.x,
                    mono.transform.position.y, mono.transform.position.z + num);
                break;
        }
    }

    /// <summary>
    /// Returns the first axis, checked in X, Y, Z order, whose absolute value is below gap.
    /// Example: (0.05, 0, 3) → X. It gives None only when all three components are at least gap.
    /// </summary>
    public static Vector3Direction GetVector3SingleZeroDirection(this Vector3 v3,float gap = 0.1f)
    {
        if (Math.Abs(v3.x) < gap)
            return Vector3Direction.X;
        if (Math.Abs(v3.y) < gap)
            return Vector3Direction.Y;
        if (Math.Abs(v3.z) < gap)
            return Vector3Direction.Z;
        return Vector3Direction.None;
    }

    /// <summary>
    ///     得到向量唯一的不为0的轴向
    /// </summary>
    /// <param name="v3"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static Vector3Direction GetVector3DirectionSingleNotZeroDirection(this Vector3 v3, float gap = 0.1f)
    {
        var list = new List<Vector3Direction>
        {
            Vector3Direction.X,
            Vector3Direction.Y,
            Vector3Direction.Z
        };
        var xNum = Mathf.Abs(v3.x);
        if (xNum < gap)
            list.Remove(Vector3Direction.X);
        var yNum = Mathf.Abs(v3.y);
        if (yNum < gap)
            list.Remove(Vector3Direction.Y);
        var zNum = Mathf.Abs(v3.z);
        if (zNum < gap)
            list.Remove(Vector3Direction.Z);
        return list.Count == 0 ? Vector3Direction.None : list[0];
    }

    /// <summary>
    /// Same single-axis shift as the MonoBehaviour overload, applied straight to a Transform's
    /// world position.
    /// </summary>
    public static void AddPosition(this Transform tr, Vector3Direction dir, float num)
    {
        switch (dir)
        {
            case Vector3Direction.X:
                tr.position = new Vector3(tr.position.x + num, tr.position.y, tr.position.z);
                break;
            case Vector3Direction.Y:
                tr.position = new Vector3(tr.position.x, tr.position.y + num, tr.position.z);
                break;
            case Vector3Direction.Z:
                tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z + num);
                break;
        }
    }

    /// <summary>
    /// Single-axis shift in local space, relative to the parent.
    /// </summary>
    public static void AddLocalPosition(this MonoBehaviour mono, Vector3Direction dir, float num)
    {
        switch (dir)
        {
            case Vector3Direction.X:
                mono.transform.localPosition = new Vector3(mono.transform.localPosition.x + num,
                    mono.transform.localPosition.y, mono.transform.localPosition.z);
                break;
            case Vector3Direction.Y:
                mono.transform.localPosition = new Vector3(mono.transform.localPosition.x,
                    mono.transform.localPosition.y + num, mono.transform.localPosition.z);
                break;
            case Vector3Direction.Z:
                mono.transform.localPosition = new Vector3(mono.transform.localPosition.x,
                    mono.transform.localPosition.y, mono.transform.localPosition.z + num);
                break;
        }
    }

    /// <summary>
    /// Transform overload of the local-space shift.
    /// </summary>
    public static void AddLocalPosition(this Transform tr, Vector3Direction dir, float num)
    {
        switch (dir)
        {
            case Vector3Direction.X:
                tr.localPosition = new Vector3(tr.localPosition.x + num, tr.localPosition.y, tr.localPosition.z);
                break;
            case Vector3Direction.Y:
                tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y + num, tr.localPosition.z);
                break;
            case Vector3Direction.Z:
                tr.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, tr.localPosition.z + num);
                break;
        }
    }

    /// <summary>
    /// Lays out count copies of a star sprite in a row: the original stays in place and count−1
    /// clones follow it in the given direction. Step = sprite size along that axis plus gap, or
    /// size + size/6 when gap is 0. Example: width 30, Right → clones at +35 and +70 for count 3.
    /// Earlier clones, found by their "_Clone_" name prefix, are destroyed first.
    /// </summary>
    public static void CloneStarsForBillboardsCell(this UISprite sprite, PlaneDirection direction,
        int count, float gap = 0)
    {
        var maxRange = direction.isDirectionVertical() ? sprite.height : sprite.width; //最大横向范围
        if (gap.Equals(0))
            gap = maxRange + maxRange / 6f;
        else
            gap = maxRange + gap;

        var starParent = sprite.transform.parent;
        for (int c = starParent.childCount - 1; c >= 0; c--)
        {
            var child = starParent.GetChild(c);
            if (child.name.StartsWith(sprite.name + "_Clone_"))
                UnityEngine.Object.Destroy(child.gameObject);
        }
        // With a count of one, or any count below two, the loop below creates nothing; only the
        // earlier clones are removed.
        if (count == 1)
            return;
        var localPos = sprite.transform.localPosition;

        for (int i = 1; i < count; i++)
        {
            var cloneSprite = UnityEngine.Object.Instantiate(sprite);
            cloneSprite.transform.parent = sprite.transform.parent;
            cloneSprite.transform.name = sprite.name + "_Clone_" + i;
            cloneSprite.transform.localScale = new Vector3(1, 1, 1);
            // Each clone is offset from the previous clone rather than from the original, so
            // spacing stays even.
            var newLocalPos = TranslationByDirection(localPos, direction, gap);
            cloneSprite.transform.localPosition = newLocalPos;
            localPos = newLocalPos;
        }
    }

    /// <summary>
    /// Up and Down are vertical; every other direction counts as horizontal and uses the sprite
    /// width.
    /// </summary>
    public static bool isDirectionVertical(this PlaneDirection dir)
    {
        return dir == PlaneDirection.Up || dir == PlaneDirection.Down;
    }

    /// <summary>
    /// Offsets a position by gap in a 2D direction, with Up and Right positive. A direction not
    /// handled here returns Vector3.zero rather than the input position.
    /// </summary>
    public static Vector3 TranslationByDirection(Vector3 localPos, PlaneDirection direction, float gap)
    {
        var output = new Vector3();
        switch (direction)
        {
            case PlaneDirection.Up:
                output = new Vector3(localPos.x, localPos.y + gap, localPos.z);
                break;
            case PlaneDirection.Down:
                output = new Vector3(localPos.x, localPos.y - gap, localPos.z);
                break;
            case PlaneDirection.Right:
                output = new Vector3(localPos.x + gap, localPos.y, localPos.z);
                break;
            case PlaneDirection.Left:
                output = new Vector3(localPos.x - gap, localPos.y, localPos.z);
                break;
        }
        return output;
    }

    /// <summary>
    /// Plays a sound by raising the SoundEffect_Play event with the effect name; the object it is
    /// called on plays no part in the result.
    /// </summary>
    public static void SendSoundEffect(this object obj, string soundEffect = SOUND_EFFECT_CLICK)
    {
        RyAbsFrame.StaticIssueEvent(RyEventCode.SoundEffect_Play, soundEffect);
    }

    /// <summary>
    /// 依次对每个轴施加函数
    /// </summary>
    /// <param name="vector3"></param>
    /// <param name="onX"></param>
    /// <param name="onY"></param>
    /// <param name="onZ"></param>
    /// <param name="gap"></param>
    public static void Ergodic(this Vector3 vector3, Action onX, Action onY, Action onZ, float gap = 1f)
    {
        if (Mathf.Abs(vector3.y) < gap && Mathf.Abs(vector3.z) < gap)
            onX();
        else if (Mathf.Abs(vector3.x) < gap && Mathf.Abs(vector3.z) < gap)
            onY();
        else if (Mathf.Abs(vector3.x) < gap && Mathf.Abs(vector3.y) < gap)
            onZ();
    }


    /// <summary>
    /// Passes each component to its callback in X, Y, Z order; null callbacks are skipped.
    /// </summary>
    public static void ForEach(this Vector3 vector3, Action<float> onX, Action<float> onY, Action<float> onZ)
    {
        if (onX != null)
            onX(vector3.x);
        if (onY != null)
            onY(vector3.y);
        if (onZ != null)
            onZ(vector3.z);
    }


    /// <summary>
    /// Equal only when all three components differ by less than gap (strictly less).
    /// </summary>
    public static bool Vector3Equal(this Vector3 a, Vector3 b, float gap = 0.1f)
    {
        var num = 0;
        ForEach(a, x => { if (FloatEqual(x, b.x, gap)) num++; }, y => { if (FloatEqual(y, b.y, gap)) num++; },
            z => { if (FloatEqual(z, b.z, gap)) num++; });
        return num == 3;
    }

    /// <summary>
    /// Reads one component; None or any other value gives 0.
    /// </summary>
    public static float GetDirection(this Vector3 vector3, Vector3Direction direction)
    {
        switch (direction)
        {
            case Vector3Direction.X:
                return vector3.x;
            case Vector3Direction.Y:
                return vector3.y;
            case Vector3Direction.Z:
                return vector3.z;
        }
        return 0;
    }

    /// <summary>
    /// Returns a copy with one component replaced; for None the vector comes back unchanged.
    /// </summary>
    public static Vector3 SetDirection(this Vector3 v3, Vector3Direction direction, float value)
    {
        switch (direction)
        {
            case Vector3Direction.X:
                return  new Vector3(value,v3.y,v3.z);
            case Vector3Direction.Y:
                return  new Vector3(v3.x,value,v3.z);
            case Vector3Direction.Z:
                return  new Vector3(v3.x, v3.y, value);
        }
        return v3;
    }

    /// <summary>
    /// Gives the components as [x, y, z], the inverse of ToVector3.
    /// </summary>
    public static List<float> ToList(this Vector3 v3)
    {
        var output = new List<float>();
        output.Add(v3.x);
        output.Add(v3.y);
        output.Add(v3.z);
        return output;
    }

    /// <summary>
    /// Requires a list of exactly three floats; null or any other length throws.
    /// </summary>
    public static Vector3 ToVector3(this List<float> list)
    {
        var outPut  = new Vector3();
        if (list == null || list.Count != 3)
            throw new Exception("list并不能转成Vector3");
        outPut.x = list[0];
        outPut.y = list[1];
        outPut.z = list[2];
        return outPut;
    }

    /// <summary>
    /// 比较两个三维坐标是否相近
    /// </summary>
    /// <param name="vector3"></param>
    /// <param name="vector3B"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static bool IsTooClose(this Vector3 vector3, Vector3 vector3B, float gap = 1f)
    {
        int num = 0;
        ForEach(vector3,
       x => { if (!FloatEqual(x, vector3B.x, gap)) num++; }, y => { if (!FloatEqual(y, vector3B.y, gap)) num++; },
            z => { if (!FloatEqual(z, vector3B.z, gap)) num++; });
        return num == 0;
    }

    /// <summary>
    /// 取反其中的单独某个轴
    /// </summary>
    /// <param name="v3"></param>
    /// <param name="v3Directions"></param>
    /// <returns></returns>
    public static Vector3 AddMinusSign(this Vector3 v3, params Vector3Direction[] v3Directions)
    {
        var x = v3.x;
        var y = v3.y;
        var z = v3.z;
        foreach (var direction in v3Directions)
        {
            switch (direction)
            {
                case Vector3Direction.X:
                    x = -x;
                    break;
                case Vector3Direction.Y:
                    y = -y;
                    break;
                case Vector3Direction.Z:
                    z = -z;
                    break;
            }
        }
        return new Vector3(x, y, z);
    }


    /// <summary>
    /// Parses an eight-digit RRGGBBAA hex string into a normalized color. Example: "FF0000FF" → (1,
    /// 0, 0, 1). A string shorter than eight characters, such as six-digit RGB, makes Substring
    /// throw. A leading '#' is not skipped.
    /// </summary>
    public static Color HexStringToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        //解析后的RGBA值，默认范围是[0,255]

        float _r = r / 255f;
        float _g = g / 255f;
        float _b = b / 255f;
        float _a = a / 255f;
        //将解析后的RGBA值，除以255，归一化
        return new Color(_r, _g, _b, _a);
    }

    /// <summary>
    /// Inverse of HexStringToColor: each channel is scaled to 0–255, rounded and written as two
    /// uppercase hex digits in RGBA order. Example: opaque red → "FF0000FF".
    /// </summary>
    public static string ColorToHexString(Color color)
    {
        int r = Mathf.RoundToInt(color.r * 255f);
        int g = Mathf.RoundToInt(color.g * 255f);
        int b = Mathf.RoundToInt(color.b * 255f);
        int a = Mathf.RoundToInt(color.a * 255f);
        string hex = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", r, g, b, a);
        return hex;
    }

    /// <summary>
    /// True when the distance between the points is within gap of the expected distance.
    /// </summary>
    public static bool JudgeVector3DistanceTo(this Vector3 a, Vector3 b, float distance, float gap = 0.1f)
    {
        return Mathf.Abs(Vector3.Distance(a, b) - distance) < gap;
    }

    /// <summary>
    /// For three points on a cube face, finds the axis shared by all three. Axes where a and b
    /// differ by at least 0.01 are removed. If a and b differ on every axis (only None left) or
    /// match on every axis (all four left), the result is None. Otherwise the axis that a also
    /// shares with c is chosen. The gap parameter is not used; the tolerance is fixed at 0.01.
    /// </summary>
    public static Vector3Direction GetSamePlaneDirection_OnCube(Vector3 a, Vector3 b, Vector3 c, float gap = 0.1f)
    {
        var list = new List<Vector3Direction>
        {
            Vector3Direction.X,
            Vector3Direction.Y,
            Vector3Direction.Z,
            Vector3Direction.None
        };

        a.ForEach(x =>
        {
            if (!a.x.FloatEqual(b.x, 0.01f))
                list.Remove(Vector3Direction.X);
        }, y =>
        {
            if (!a.y.FloatEqual(b.y, 0.01f))
                list.Remove(Vector3Direction.Y);
        }, z =>
        {
            if (!a.z.FloatEqual(b.z, 0.01f))
                list.Remove(Vector3Direction.Z);
        }
            );
        //越长，认定为重合点
        if (list.Count == 1 || list.Count == 4)
            return Vector3Direction.None;


        if (list.Count == 2 || list.Count == 3)
        {
            List<Vector3Direction> voidLayerZeroList = list.Where(dir => dir != Vector3Direction.None).ToList();
            // SingleOrDefault throws if a matches c on more than one of the remaining axes, and
            // gives the enum's default value if it matches none.
            var singleZeroList = voidLayerZeroList.SingleOrDefault(dir => a.GetDirection(dir).FloatEqual(c.GetDirection(dir), 0.01f));
            return singleZeroList;
        }
        Debug.LogError("没有理由会走下来");
        return Vector3Direction.None;
    }

    /// <summary>
    /// 判断多个点是否位于正方体的一个面上
    /// </summary>
    /// <param name="facePosList"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static Vector3Direction GetSamePlaneDirection_OnCube(ICollection<Vector3> facePosList, float gap = 0.1f)
    {
        if (facePosList.Count < 3)
            return Vector3Direction.None;

        var list = new List<Vector3Direction>
        {
            Vector3Direction.X,
            Vector3Direction.Y,
            Vector3Direction.Z,
            Vector3Direction.None
        };

        // Works on a copy so the caller's collection is left untouched.
        var copy = new List<Vector3>(facePosList);
        var standPos = copy[0];
        copy.RemoveAt(0);
        while (true)
        {
            copy[0].ForEach(x =>
            {
                if (!copy[0].x.FloatEqual(standPos.x, 0.01f))
                    list.Remove(Vector3Direction.X);
            }, y =>
            {
                if (!copy[0].y.FloatEqual(standPos.y, 0.01f))
                    list.Remove(Vector3Direction.Y);
            }, z =>
            {
                if (!copy[0].z.FloatEqual(standPos.z, 0.01f))
                    list.Remove(Vector3Direction.Z);
            }
                );
            copy.RemoveAt(0);
            //越长，认定为重合点
            if (list.Count == 1)
                return Vector3Direction.None;

            if (copy.Count == 0)
            {
                // Exactly one axis plus the None marker means one shared coordinate; three or four
                // entries mean points shared several axes, which the method does not treat as a
                // face.
                return list.Count == 2 ? list.Find(item => item != Vector3Direction.None) : Vector3Direction.None;
            }
        }
    }

    /// <summary>
    /// DateTime表示的时间距离此刻的TimeSpan，
    /// 由于DateTime在其构造方法中被明确是当前系统时间，所以强制使用北京时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static TimeSpan TimeFromNow_BeiJing(this DateTime time)
    {
        var nowTime = DateTime.UtcNow.AddHours(8);
        return time - nowTime;
    }

    public static TimeSpan TimeFromNow_BeiJing(string time)
    {
        // DateTime.Parse uses the current culture and throws on text it cannot read.
        var par1 = DateTime.Parse(time);
        return TimeFromNow_BeiJing(par1);
    }

    /// <summary>
    /// Formats a span as days, hours, minutes and seconds, leaving out the larger leading units
    /// while they are zero. Example: 0d 0h 5m 3s → "  5分 3秒" with each part localized; 1d 0h 0m 2s
    /// still shows "0时" and "0分" because a larger unit is present.
    /// </summary>
    public static string GetIl8nStringDayMax(this TimeSpan timeSpan)
    {
        var day = timeSpan.Days == 0 ? string.Empty : GetIl8N("{0}天", timeSpan.Days.ToString());
        var hour = timeSpan.Hours == 0 && timeSpan.Days == 0 ? string.Empty : GetIl8N("{0}时", timeSpan.Hours.ToString());
        var minute = timeSpan.Hours == 0 && timeSpan.Days == 0 && timeSpan.Minutes == 0 ? string.Empty : GetIl8N("{0}分", timeSpan.Minutes.ToString());
        var second = GetIl8N("{0}秒", timeSpan.Seconds.ToString());
        // The separating spaces are added even for omitted parts, so a short span begins with
        // blank spaces.
        return day + " " + hour + " " + minute + " " + second;
    }
    /// <summary>
    /// 判定一个String是否是NULL，空，不存在
    /// </summary>
    /// <param name="st"></param>
    /// <returns></returns>
    public static bool IsNULL_Empty(this string st)
    {
        return st == null || st.Equals(string.Empty) || st.Equals("NULL");
    }

    /// <summary>
    /// RandomIntNoZero
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int RandomIntNoZero(int min, int max)
    {
        if (min >= max)
        {
            Debug.LogError("上下限错误");
            return min;
        }
        if (min == 0)
            Debug.LogError("下限为0！");
        var temp = 0;
        do
        {
            temp = random.Next(min, max + 1);
        } while (temp == 0);
        return temp;
    }

    /// <summary>
    /// Inclusive on both ends: RandomNext(0, 2) can return 0, 1 or 2. min &gt; max logs an error
    /// and returns min; min == max always returns that value.
    /// </summary>
    public static int RandomNext(int min, int max)
    {
        if (min > max)
        {
            Debug.LogError("上下限错误");
            return min;
        }
        var temp = 0;
        temp = random.Next(min, max + 1);
        return temp;
    }

    /// <summary>
    /// Reads the value as hundredths of a minute and prints "HH:MM.SS". Example: 12550 → 125.5
    /// minutes → 125 minutes and 30 seconds → "02:05.30".
    /// </summary>
    public static string ChangeToStringTime(this int hundredTimes)
    {
        float change = hundredTimes / 100f;
        int Minute = (int)change;
        // The fraction is rounded to two places before taking the remainder, so 0.5 of a minute
        // becomes 30 seconds.
        int Second = (int)(Math.Round(change, 2) % 1 * 60); //小数点向后保留2位。秒数
        string temp1 = Second.ToString(); //这样保证一直为二位数
        string temp2 = (Minute / 60).ToString();
        string temp3 = (Minute % 60).ToString();
        if (Second < 10)
            temp1 = "0" + Second;
        if (Minute / 60 < 10)
            temp2 = "0" + Minute / 60;
        if (Minute % 60 < 10)
            temp3 = "0" + Minute % 60;
        return string.Format("{0}:{1}.{2}", temp2, temp3, temp1);
    }

    public static string ChangeToStringTime(this float hundredTimes)
    {
        // The float is truncated to an int before formatting, so any fractional hundredths are
        // dropped.
        int intEdge = (int)hundredTimes;
        return ChangeToStringTime(intEdge);
    }

    /// <summary>
    /// Translates a key and its arguments, then formats. Each string is looked up by GetDataIndex;
    /// −1 means no entry, and the string is used literally. Example: GetIl8N("{0}天", "3") uses the
    /// translated pattern if one exists and "3" as is, unless "3" is also a key. The pattern must
    /// have no more placeholders than arguments.
    /// </summary>
    public static string GetIl8N(this string main, params string[] paramStrings)
    {
        if (il8NModule == null)
            il8NModule = RyAbsFrame.GetRyModule<RyAbsIl8NModule>();
        var mainIndex = il8NModule.GetDataIndex(main);
        var paraslList = new List<int>();
        paramStrings.ToList().ForEach(p =>
        {
            paraslList.Add(il8NModule.GetDataIndex(p));
        });
        var paramNum = paraslList.Count;
        var MainOutput = main;
        var printParams = new string[paramNum];
        if (mainIndex != -1)
            MainOutput = il8NModule.GetIl8NTxtByIndex(mainIndex);
        for (var i = 0; i < paramNum; i++)
        {
            printParams[i] = paraslList[i] == -1 ? paramStrings[i] : il8NModule.GetIl8NTxtByIndex(paraslList[i]);
        }
        return string.Format(MainOutput, printParams);
    }

    /// <summary>
    /// Same translation and formatting as GetIl8N, written straight into the label. It uses the
    /// cached module field without refetching it, so the module must already be available when this
    /// type is first used.
    /// </summary>
    public static void SetIl8n(this UILabel label, string main, params string[] paramStrings)
    {
        var mainIndex = il8NModule.GetDataIndex(main);
        var paraslList = new List<int>();
        paramStrings.ToList().ForEach(p =>
        {
            paraslList.Add(il8NModule.GetDataIndex(p));
        });
        var paramNum = paraslList.Count;
        var MainOutput = main;
        var printParams = new string[paramNum];
        if (mainIndex != -1)
            MainOutput = il8NModule.GetIl8NTxtByIndex(mainIndex);
        for (var i = 0; i < paramNum; i++)
        {
            printParams[i] = paraslList[i] == -1 ? paramStrings[i] : il8NModule.GetIl8NTxtByIndex(paraslList[i]);
        }
        label.text = string.Format(MainOutput, printParams);
    }

    /// <summary>
    /// 非常土，但是极大简化了种种繁琐
    /// 直线距离，平面距离是DistanceTo_OnPlaneIgnoreDir
    /// </summary>
    /// <param name="go"></param>
    /// <param name="toGo"></param>
    /// <returns></returns>
    public static float DistanceTo(this GameObject go, GameObject toGo)
    {
        return Vector3.Distance(go.transform.position, toGo.transform.position);
    }
    /// <summary>
    /// 查询是否包含目标ID
    /// </summary>
    /// <param name="list"></param>
    /// <param name="id">查询的目标ID</param>
    /// <returns></returns>
    public static bool Contans_ID(this List<RyCustomHeadManager.Request_CustomHeadInfo> list, int id)
    {
        for (int i = 0, max = list.Count; i < max; i++)
        {
            if (list[i].UserId == id)
                return true;
        }
        return false;
    }


    /// <summary>
    /// Keeps one request per user ID. When the ID is present, the entry returned by Find is given
    /// the new md5 and nothing is added; otherwise a new request is appended.
    /// </summary>
    public static void AddNoRepeat(this List<RyCustomHeadManager.Request_CustomHeadInfo> list, int id, string md5)
    {
        if (list.Contans_ID(id))
        {
            var theOne = list.Find(l => l.UserId == id);
            theOne.PngMd5 = md5;
        }
        else
            list.Add(new RyCustomHeadManager.Request_CustomHeadInfo(id, md5));
    }

    /// <summary>
    /// Writes every response's texture into the dictionary by UserId, overwriting existing entries,
    /// so the last response for a repeated ID wins.
    /// </summary>
    public static void SaveToDic(this List<RyCustomHeadManager.Response_CustomHeadInfo> list,
        ref Dictionary<int, Texture2D> dic)
    {
        for (int i = 0, max = list.Count; i < max; i++)
        {
            if (dic.ContainsKey(list[i].UserId))
                dic[list[i].UserId] = list[i].CustomHead;
            else
                dic.Add(list[i].UserId, list[i].CustomHead);
        }

    }

    /// <summary>
    /// Assigns a random sprite name from the sprite's own atlas; without an atlas it logs and
    /// leaves the sprite unchanged.
    /// </summary>
    public static void RandomSprite(this UISprite sprite)
    {
        var atlas = sprite.atlas;
        if (atlas == null)
        {
            RyDebuger.LogError(string.Format("精灵：{0}中并没有绑定图集", sprite.name));
            return;
        }
        var count = atlas.spriteList.Count;
        var ran = RandomNext(0, count - 1);
        sprite.spriteName = atlas.spriteList[ran].name;
    }

    /// <summary>
    /// Resamples the texture to w×h with bilinear sampling into an RGB24 texture and writes it as a
    /// JPG named fileName under a fixed desktop folder. GetPixelBilinear takes normalized
    /// coordinates, so i/w and j/h spread the source evenly. The source texture must be readable.
    /// </summary>
    public static void CutImgToJPG(this Texture2D texture, int w, int h, string fileName = "test")
    {
        var output = new Texture2D(w, h, TextureFormat.RGB24, false);
        for (int i = 0; i < w; i++)
        {
            for (int j = 0; j < h; j++)
            {
                output.SetPixel(i, j, texture.GetPixelBilinear((float)i / w, (float)j / h));
            }
        }
        var str = "C:/Users/Administrator/Desktop/" + fileName + ".jpg";
        File.WriteAllBytes(str, output.EncodeToJPG());
    }

    /// <summary>
    /// Requests one user's custom head image and hands the first returned texture, or null, to the
    /// callback. An empty response list logs and returns without calling the callback, so callers
    /// cannot rely on it firing.
    /// </summary>
    public static void GetSinglaHead(int userID, string md5, Action<Texture2D> callback)
    {
        var ids = new List<RyCustomHeadManager.Request_CustomHeadInfo>
        {
            new RyCustomHeadManager.Request_CustomHeadInfo(userID, md5)
        };
        Action<List<RyCustomHeadManager.Response_CustomHeadInfo>> getInfoCallback = li =>
        {
            RyDebuger.LogError(string.Format("自定义头像回调,list长度{0}", li.Count));
            if (li.Count <= 0) return;
            if (li[0] == null)
                callback(null);
            else
                callback(li[0].CustomHead);
        };
        RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(ids, getInfoCallback);
    }

    /// <summary>
    /// 比较两个浮点数是否近似相等
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static bool FloatEqual(this float a, float b, float gap = 0.01f)
    {
        return Mathf.Abs(a - b) < gap;
    }

    /// <summary>
    /// 取绝对值后近似相等
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static bool AfterABSFloatEqual(this float a, float b, float gap = 1f)
    {
        return Mathf.Abs(Mathf.Abs(a) - b) < gap;
    }

    /// <summary>
    /// A skin counts as the original when its ID, parsed from ItemExtra, equals (mc Id − 1) × 100
    /// for the mc it belongs to. Example: mc Id 3 → original skin ID 300. ItemExtra must parse as
    /// an integer, and the Mc name must be a key in McInfoDic.
    /// </summary>
    public static bool isSkinOriginal(this InvisibleItem_Skin skin)
    {
        //本人皮肤ID
        var mySkinID = Convert.ToInt32(skin.ItemTable.ItemExtra);
        var mcID = RyAbsFrame.GetRyData<McDetailData>().McInfoDic[skin.ItemTable.Mc].Id;
        //检查原皮肤应该有的ID
        return mySkinID == (mcID - 1) * 100;
    }

    /// <summary>
    /// An item with no price row is treated as free, as is one priced zero in both gold and
    /// intellect.
    /// </summary>
    public static bool isSkinFree(this InvisibleItem_Skin skin)
    {
        var price = RyAbsFrame.GetRyData<StaticItemData>().TryGetPrice(skin.ItemTable.ID);
        return price == null || (price.Price_Gold == 0 && price.Price_Intellect == 0);
    }

    /// <summary>
    /// An owned skin uses the SkinID from its owned record; otherwise the ID is parsed from
    /// ItemExtra. The skin is unlocked when that ID appears in the player's OwnSkinList.
    /// </summary>
    public static bool isSkinUnlock(this InvisibleItem_Skin skin)
    {
        var skinID = skin.isOwn ? skin.dtoOwnInvisibleItem.SkinID : Convert.ToInt32(skin.ItemTable.ItemExtra);
        return RyAbsFrame.GetRyData<StaticItemData>().OwnSkinList.Any(temp => temp.SkinID == skinID);
    }

    /// <summary>
    /// 测试后，判定为这个接口并不需要
    /// </summary>
    /// <param name="upList"></param>
    /// <param name="remove"></param>
    /// <returns></returns>
    public static List<UpdateList> RemoveFromList(this List<UpdateList> upList, UpdateList remove)
    {
        if (!upList.Contains(remove))
            return upList;
        var location = upList.IndexOf(remove);
        upList.RemoveAt(location);
        return upList;
    }

    /// <summary>
    /// ToEnd, NextOne and Default count as moving forward; every other value does not.
    /// </summary>
    public static bool isGoFront(this NextDirection nd)
    {
        return nd == NextDirection.ToEnd || nd == NextDirection.NextOne || nd == NextDirection.Default;
    }

    /// <summary>
    /// True for the two jumps to an end of the sequence, ToEnd and ToBegin.
    /// </summary>
    public static bool isToEdge(this NextDirection nd)
    {
        return nd == NextDirection.ToEnd || nd == NextDirection.ToBegin;
    }

    /// <summary>
    /// Returns the world position of the direct child named "p"; when it is missing, logs and
    /// returns Vector3.zero, which callers cannot tell apart from a real origin.
    /// </summary>
    public static Vector3 GetSonP_Posstion(this Transform tr)
    {
        var trp = tr.FindChild("p");
        if (trp == null)
        {
            RyDebuger.LogError("找不到p");
            return Vector3.zero;
        }
        else
            return trp.position;
    }

    /// <summary>
    /// GameObject overload of the "p" child lookup, with the same zero fallback.
    /// </summary>
    public static Vector3 GetSonP_Posstion(this GameObject go)
    {
        var trp = go.transform.FindChild("p");
        if (trp == null)
        {
            RyDebuger.LogError("找不到p");
            return Vector3.zero;
        }
        else
            return trp.position;
    }

    public static UIButton GetUiButton(this RyUEButton button)
    {
        return button.GetComponent<UIButton>();
    }

    /// <summary>
    /// 必须在一桢的渲染结束后才能执行这个方法
    /// </summary>
    /// <param name="scrollView"></param>
    public static void ResetPos(this UIScrollView scrollView)
    {
        scrollView.DisableSpring();
        RyAbsFrame.StaticStartCoroutine(WaitFrameEndToResetScrollViewPos(scrollView));

    }

    /// <summary>
    /// After WaitForEndOfFrame, the panel's clip offset and local position are both zeroed,
    /// returning the scroll view to its starting position.
    /// </summary>
    private static IEnumerator WaitFrameEndToResetScrollViewPos(UIScrollView scrollView)
    {
        yield return new WaitForEndOfFrame();
        var panel = scrollView.panel;
        panel.clipOffset = Vector2.zero;
        panel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Copies corner name and rotation into new path DTOs, keeping order.
    /// </summary>
    public static List<DtoPathOfMc> ToDtoPath(this List<PathOfMc> pathOfMcs)
    {
        var DtoPaths = new List<DtoPathOfMc>();
        pathOfMcs.ForEach(p =>
        {
            var dtoP = new DtoPathOfMc
            {
                CornerName = p.CornerName,
                Rotation = p.Rotation
            };
            DtoPaths.Add(dtoP);
        });
        return DtoPaths;
    }

    /// <summary>
    /// Converts to the TestDtoPathofMc step type through its constructor, keeping order; ToS_Dto
    /// converts back.
    /// </summary>
    public static List<TestDtoPathofMc.DtoPathOfMc> ToL_Dto(this List<DtoPathOfMc> pathOfMcs)
    {
        var DtoPaths = new List<TestDtoPathofMc.DtoPathOfMc>();
        pathOfMcs.ForEach(p =>
        {
            DtoPaths.Add(new TestDtoPathofMc.DtoPathOfMc(p.CornerName, p.Rotation));
        });
        return DtoPaths;
    }

    /// <summary>
    /// Reverse of ToL_Dto: a field-for-field copy into new DtoPathOfMc objects.
    /// </summary>
    public static List<DtoPathOfMc> ToS_Dto(this List<TestDtoPathofMc.DtoPathOfMc> pa)
    {
        var Paths = new List<DtoPathOfMc>();
        pa.ForEach(p =>
        {
            var dto = new DtoPathOfMc
            {
                CornerName = p.CornerName,
                Rotation = p.Rotation
            };
            Paths.Add(dto);
        });
        return Paths;
    }

    /// <summary>
    /// Slots built here are always marked unlocked. CreateTime must be text that DateTime.Parse
    /// accepts, or this throws.
    /// </summary>
    public static LoadSlotCellData LoadSlotCreater(DtoBoth_McArchive McArchive)
    {
        return new LoadSlotCellData
        {
            McArchive = McArchive,
            IsUnlock = true,
            McName = McArchive.McName,
            SlotCreateTime = DateTime.Parse(McArchive.CreateTime),
            Step = McArchive.Step,
            Time = McArchive.CostTime
        };
    }

    /// <summary>
    /// Looks for the player on the left side, then among Right, then among Visitors. A null room or
    /// a null Left throws; a null Right or Visitors list is simply skipped.
    /// </summary>
    public static bool isContainsPlayer(this DtoFightRoom fightRoom, int id)
    {
        if (fightRoom == null)
            throw new Exception("传入的DtoFightRoom为空");
        if (fightRoom.Left == null)
            throw new Exception("传入的DtoFightRoom的Left为空");
        if (fightRoom.Left.Id == id)
            return true;
        if (fightRoom.Right != null && fightRoom.Right.Any(right => right.Id == id))
            return true;
        if (fightRoom.Visitors != null && fightRoom.Visitors.Count > 0 &&
            fightRoom.Visitors.Any(visitor => visitor.Id == id))
            return true;
        return false;
    }

    /// <summary>
    /// Grade text is split on '^' into a title and two integers. Example: "X^2^3" → GradeDesc("X",
    /// 2, 3). Fewer than three parts, or non-numeric numbers, throw.
    /// </summary>
    public static GradeDesc GetGradeDesc(this LD_GradeTable grade)
    {
        var m4 = grade.Grade.Split('^');
        var numL = int.Parse(m4[1]);
        var numR = int.Parse(m4[2]);
        var de = new GradeDesc(m4[0], numL, numR);
        return de;
    }

    /// <summary>
    /// Shows the sprite head and hides the texture. The button tweens the sprite, uses spriteName
    /// as its normal sprite and resets its default color to white.
    /// </summary>
    public static void SetSpriteHead(this UIButton uiButton, UISprite uiSprite, UITexture uiTexture,
        string spriteName = DEFAULT_HEAD)
    {
        uiTexture.gameObject.SetActive(false);
        uiSprite.gameObject.SetActive(true);
        uiSprite.spriteName = spriteName;
        uiButton.tweenTarget = uiSprite.gameObject;
        uiButton.normalSprite = spriteName;
        uiButton.defaultColor = Color.white;
    }

    /// <summary>
    /// Texture counterpart of SetSpriteHead: the texture becomes the tween target and the texture's
    /// name is stored as the normal sprite name.
    /// </summary>
    public static void SetTextureHead(this UIButton uiButton, UISprite uiSprite, UITexture uiTexture,
        Texture2D texture)
    {
        uiTexture.gameObject.SetActive(true);
        uiSprite.gameObject.SetActive(false);
        uiTexture.mainTexture = texture;
        uiButton.tweenTarget = uiTexture.gameObject;
        uiButton.normalSprite = texture.name;
        uiButton.defaultColor = Color.white;
    }

    /// <summary>
    /// A null or empty frame name falls back to DEFAULT_AVATAR_BOX.
    /// </summary>
    public static void SetAvatarBox(this UISprite sprite, string avatarBox = null)
    {
        sprite.spriteName = avatarBox.IsNullOrEmpty() ? DEFAULT_AVATAR_BOX : avatarBox;
    }

    /// <summary>
    /// Fills a ranking cell from a score. With no grade for the score, the logo, number and star
    /// sprites are hidden and the label is left as it was. With a grade, the logo is set. When
    /// stars are non-zero the number sprite shows GradeNum and the stars are cloned to the right;
    /// when stars are zero, number and stars are hidden. The star label ends hidden in both
    /// branches.
    /// </summary>
    public static void SetGradeDescForCell(this UISprite sprite_logo, UISprite sprite_rank_num, UISprite sprite_rank_star, UILabel label_star_num, int levelScore)
    {
        var gardeData = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(levelScore);
        if (gardeData == null)
        {
            sprite_logo.gameObject.SetActive(false);
            sprite_rank_num.gameObject.SetActive(false);
            sprite_rank_star.gameObject.SetActive(false);
            return;
        }
        sprite_rank_star.gameObject.SetActive(true);
        sprite_rank_num.gameObject.SetActive(true);
        label_star_num.gameObject.SetActive(true);
        var gradeDesc = gardeData.GetGradeDesc();
        sprite_logo.spriteName = gradeDesc.GetGradeLevel();
        if (gradeDesc.StarsNum != 0)
        {
            sprite_rank_num.spriteName = gradeDesc.GradeNum.ToString();
            sprite_rank_star.CloneStarsForBillboardsCell(PlaneDirection.Right, gradeDesc.StarsNum);
            label_star_num.gameObject.SetActive(false);
        }
        else
        {
            sprite_rank_num.gameObject.SetActive(false);
            sprite_rank_star.gameObject.SetActive(false);
            label_star_num.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets only the logo; a score with no grade shows the first rank title's logo instead of
    /// hiding it.
    /// </summary>
    public static void SetGradeDescForCell(UISprite sprite_logo, int levelScore)
    {
        var gardeData = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(levelScore);
        if (gardeData == null)
        {
            sprite_logo.spriteName = RankTitleDic["青铜"];
            return;
        }
        var gradeDesc = gardeData.GetGradeDesc();
        sprite_logo.spriteName = gradeDesc.GetGradeLevel();
    }

    /// <summary>
    /// Picks a random element, optionally one that passes predicate, by drawing again until a draw
    /// passes. The Exists check beforehand makes sure a passing element exists, so the loop can
    /// end. A null or empty list, or no passing element, gives default(T).
    /// </summary>
    public static T GetRandomSingle<T>(this List<T> list, Predicate<T> predicate = null)
    {
        if (list == null || list.Count == 0)
            return default(T);
        var num = list.Count;
        if (predicate != null)
        {
            if (!list.Exists(predicate))
                return default(T);
            T re = default(T);
            do
            {
                var ran = RandomNext(0, num - 1);
                re = list[ran];
            } while (!predicate(re));
            return re;
        }
        return list[RandomNext(0, num - 1)];
    }

    /// <summary>
    /// Same drawing as the generic version, but with −1 as the not-found result for null, empty or
    /// no match.
    /// </summary>
    public static int GetRandomSingle(this List<int> list, Predicate<int> predicate = null)
    {
        if (list == null || list.Count == 0)
            return -1;
        var num = list.Count;
        if (predicate != null)
        {
            if (!list.Exists(predicate))
                return -1;
            var re = -1;
            do
            {
                var ran = RandomNext(0, num - 1);
                re = list[ran];
            } while (!predicate(re));
            return re;
        }
        return list[RandomNext(0, num - 1)];
    }

    /// <summary>
    /// Sets the rank logo, number and star layout from a grade. GradeLevel must be a key of
    /// RankTitleDic. A GradeNum of 0 hides the number. Star counts 1–5 take their offsets from
    /// StarLocalPositionDic. A count of 0 hides the star template and returns before RankStarManage
    /// is touched; any other count passes an empty list.
    /// </summary>
    public static void SetRankStarsAndNum(UISprite rankLogo, UISprite starMum, UISprite num, GradeDesc gradeDesc)
    {
        if (!gradeDesc.GradeLevel.IsNullOrEmpty() && !RankTitleDic.ContainsKey(gradeDesc.GradeLevel))
            throw new Exception(string.Format("字典中不包含 {0} 这样的key", gradeDesc.GradeLevel));
        rankLogo.spriteName = RankTitleDic[gradeDesc.GradeLevel];
        if (gradeDesc.GradeNum == 0)
            num.gameObject.SetActive(false);
        else
        {
            num.gameObject.SetActive(true);
            num.spriteName = gradeDesc.GradeNum.ToString();
        }
        var vector3List = new List<Vector3>();
        switch (gradeDesc.StarsNum)
        {
            case 0:
                starMum.gameObject.SetActive(false);
                return;
            case 1:
                vector3List.Add(StarLocalPositionDic["odd_mid"]);
                break;
            case 2:
                vector3List.Add(StarLocalPositionDic["even_mid_left"]);
                vector3List.Add(StarLocalPositionDic["even_mid_right"]);
                break;
            case 3:
                vector3List.Add(StarLocalPositionDic["odd_mid_left"]);
                vector3List.Add(StarLocalPositionDic["odd_mid"]);
                vector3List.Add(StarLocalPositionDic["odd_mid_right"]);
                break;
            case 4:
                vector3List.Add(StarLocalPositionDic["even_left"]);
                vector3List.Add(StarLocalPositionDic["even_mid_left"]);
                vector3List.Add(StarLocalPositionDic["even_mid_right"]);
                vector3List.Add(StarLocalPositionDic["even_right"]);
                break;
            case 5:
                vector3List.Add(StarLocalPositionDic["odd_left"]);
                vector3List.Add(StarLocalPositionDic["odd_mid_left"]);
                vector3List.Add(StarLocalPositionDic["odd_mid"]);
                vector3List.Add(StarLocalPositionDic["odd_mid_right"]);
                vector3List.Add(StarLocalPositionDic["odd_right"]);
                break;
        }

        var width = rankLogo.width / StanderRankLogoMunWidth;
        // The star manager is reused if already present, so repeated calls on the same logo
        // reinitialise one component instead of stacking new ones.
        var mono = rankLogo.GetComponent<RankStarManage>();
        if (mono == null)
            mono = rankLogo.gameObject.AddComponent<RankStarManage>();
        mono.Init(starMum, vector3List);
    }

    /// <summary>
    /// Instantiates the template num times under the same parent, sizing each copy at the base star
    /// size times k and placing it at its offset times k. Example: k = 0.5 → 15×14 stars at half
    /// the listed offsets. vector3List needs at least num entries. The template is hidden
    /// afterwards, while the copies stay active.
    /// </summary>
    private static void CreatUIspriteByDic(UISprite mum, int num, List<Vector3> vector3List, float k = 1f)
    {
        for (var i = 0; i < num; i++)
        {
            var tempGo = UnityEngine.Object.Instantiate(mum.gameObject);
            tempGo.SetActive(true);
            tempGo.name = "sprite_star_0000" + i;
            tempGo.transform.parent = mum.transform.parent;
            var tempUISprite = tempGo.GetComponent<UISprite>();
            tempUISprite.width = (int) (StanderStarW*k);
            tempUISprite.height = (int) (StanderStarH*k);
            tempGo.transform.localPosition = vector3List[i]*k;
        }
        mum.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the same active state on every sprite; a null or empty array does nothing.
    /// </summary>
    public static void SetUISpriteActive(bool isActive ,params UISprite[] uiSpriteArray)
    {
        if(uiSpriteArray == null || uiSpriteArray.Length == 0)
        {
            return;
        }
        foreach (UISprite uiSprite in uiSpriteArray)
        {
            uiSprite.gameObject.SetActive(isActive);
        }
    }

    #region Tutor_相关方法


    /// <summary>
    /// 某两个坐标是否只有两轴相等
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <param name="gap"></param>
    /// <returns></returns>
    public static bool IsVector3TwoElementEqual(this Vector3 a, Vector3 b, float gap = 0.1f)
    {
        var num = 0;
        a.ForEach(
            x => { if (FloatEqual(x, b.x, gap)) num++; },
            y => { if (FloatEqual(y, b.y, gap)) num++; },
            z => { if (FloatEqual(z, b.z, gap)) num++; }
            );
        return num == 2;
    }

    /// <summary>
    /// 根据条件获取子物体自己
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="root"></param>
    /// <param name="getSonListJudger"></param>
    /// <returns></returns>
    public static List<T> GetSonList<T>(this GameObject root, GetSonListJudger getSonListJudger) where T : Component
    {
        if (root == null)
            return null;
        var childCount = root.transform.childCount;
        if (childCount == 0)
            return null;
        var outpu = new List<T>();
        for (int i = 0; i < childCount; i++)
        {
            var childTransform = root.transform.GetChild(i);
            if (getSonListJudger(childTransform))
            {
                var cgo = childTransform.GetComponent<T>();
                outpu.Add(cgo);
            }
        }

        return outpu;
    }

    /// <summary>
    /// GameObject variant of GetSonList: collects the matching direct children themselves, with the
    /// same null result for a missing or childless root.
    /// </summary>
    public static List<GameObject> GetSonList(this GameObject root, GetSonListJudger getSonListJudger)
    {
        if (root == null)
            return null;
        var childCount = root.transform.childCount;
        if (childCount == 0)
            return null;
        var outpu = new List<GameObject>();
        for (int i = 0; i < childCount; i++)
        {
            var childTransform = root.transform.GetChild(i);
            if (getSonListJudger(childTransform))
            {
                var cgo = childTransform.gameObject;
                outpu.Add(cgo);
            }
        }
        return outpu;
    }

    /// <summary>
    /// 给自身添加深度差，并返回自身的最高深度
    /// </summary>
    /// <param name="go"></param>
    /// <param name="addDepth"></param>
    /// <returns></returns>
    public static int ChildDepthAddAndReturnMostDepth<T>(this GameObject go, int addDepth) where T : UIWidget
    {
        if (go == null)
            return -1;
        var mostDepth = -1;
        var childCount = go.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var child = go.transform.GetChild(i);
            var widget = child.GetComponent<T>();
            widget.depth += addDepth;
            if (widget.depth > mostDepth)
                mostDepth = widget.depth;
        }
        return mostDepth;
    }

    #endregion

    #region JSON化

    /// <summary>
    /// Serializes with Newtonsoft.Json default settings.
    /// </summary>
    public static string ToJson<T>(T t)
    {
        return JsonConvert.SerializeObject(t);
    }


    /// <summary>
    /// Deserializes with Newtonsoft.Json default settings; the text must match T's shape.
    /// </summary>
    public static T FromJson<T>(this string json)
    {

        return JsonConvert.DeserializeObject<T>(json);
    }
    #endregion
    /// <summary>
    /// Returns the direct children that pass p, in child order; nested children are not searched.
    /// </summary>
    public static List<GameObject> GetChildGoList(this GameObject go, Func<GameObject, bool> p)
    {
        var list = new List<GameObject>();
        var cc = go.transform.childCount;
        for (int i = 0; i < cc; i++)
        {
            var chgo= go.transform.GetChild(i).gameObject;
            if (p(chgo))
                list.Add(chgo);
        }
        return list;
    }
    /// <summary>
    /// Transform overload; go.transform here is the transform itself.
    /// </summary>
    public static List<Transform> GetChildGoList(this Transform go, Func<Transform, bool> p)
    {
        var list = new List<Transform>();
        var cc = go.transform.childCount;
        for (int i = 0; i < cc; i++)
        {
            var chgo = go.transform.GetChild(i);
            if (p(chgo))
                list.Add(chgo);
        }
        return list;
    }

    /// <summary>
    /// Splits the items by func, appending to both lists in input order. Nothing is cleared first,
    /// and both lists must already exist.
    /// </summary>
    public static void TwoPieceCut<T>(this IEnumerable<T> listT,Func<T,bool> func, ref List<T> list_true,ref  List<T> list_false)
    {
        foreach (var t in listT)
        {
            if(func(t))
                list_true.Add(t);
            else
                list_false.Add(t);
        }
    }

    #region  U3dRuntimeConfig
    /// <summary>
    /// Builds a runtime config from a table read row by row. Each setting's value is the second
    /// cell of its row, and the rows must appear in exactly the order listed, so the table needs at
    /// least 53 rows with at least two cells each. Lists are split on commas. Booleans must be
    /// "true" or "false" in any case. The float settings are parsed with the current culture.
    /// </summary>
    public static U3dRuntimeConfig TempConfigOldToNew(List<List<string>> row)
    {
        return new U3dRuntimeConfig
        {
            ServerUrl = row[0][1],
            AssetBundleViewPath = row[1][1],
            AssetBundleMusicPath = row[2][1],
            AssetBundleSoundEffectPath = row[3][1],
            AssetBundleScenePath = row[4][1],
            AssetBundleEffectsPath = row[5][1],
            AssetBundleVideoPath = row[6][1],
            ResourcesViewPath = row[7][1],
            ResourcesMusicPath = row[8][1],
            ResourcesSoundEffectPath = row[9][1],
            ResourcesScenePath = row[10][1],
            ResourcesEffectsPath = row[11][1],
            ResourcesVideoPath = row[12][1],
            SandboxViewPath = row[13][1],
            SandboxMusicPath = row[14][1],
            SandboxSoundEffectPath = row[15][1],
            SandboxScenePath = row[16][1],
            SandboxEffectsPath = row[17][1],
            SandboxVideoPath = row[18][1],
            AppName = row[19][1],
            ClientMails = row[20][1].Split(',').ToList(),
            LastUserName = row[21][1],
            LastPassword = row[22][1],
            VersionId = row[23][1],
            ServerType = Convert.ToInt32(row[24][1]),
            ResolutionType = Convert.ToInt32(row[25][1]),
            LastIl8nVersion = Convert.ToInt32(row[26][1]),
            MusicVolume = float.Parse(row[27][1]),
            SoundEffectVolume = float.Parse(row[28][1]),
            IsNormalExit = Convert.ToBoolean(row[29][1]),
            LastTempToken = row[30][1],
            MainVIewId = row[31][1],
            FirstViewId = row[32][1],
            StartVideoPath = row[33][1],
            RuntimeFrameClassName = row[34][1],
            SeTxtName = row[35][1],
            Il8nTxtName = row[36][1],
            RuntimeModules = row[37][1].Split(',').ToList(),
            ServerEntryFile = row[38][1],
            VersionServer = row[39][1],
            IntranetServer = row[40][1],
            InternetServer = row[41][1],
            LocalServer = row[42][1],
            OrayServer = row[43][1],
            IsOffLineTest = Convert.ToBoolean(row[44][1]),
            IsLauncherLog =  Convert.ToBoolean(row[45][1]),
            IsDebugAble = Convert.ToBoolean(row[46][1]),
            IsPlayStartVideo = Convert.ToBoolean(row[47][1]),
            IsLauncherLua = Convert.ToBoolean(row[48][1]),
            IsPutLogToScreen = Convert.ToBoolean(row[49][1]),
            IsLauncherSocket = Convert.ToBoolean(row[50][1]),
            IsResourceLoad = Convert.ToBoolean(row[51][1]),
            LogMax = Convert.ToInt32(row[52][1]),
            LastLoginType = "None", //默认是NONE，因为旧配置并没有这个参数
            LastThridToken = "NULL"
        };
    }
    #endregion

    #region 解析文本文件

    /// <summary>
    /// Splits the server listing on carriage returns, drops empty segments, and builds one entry
    /// per segment, keyed by FileName. Two entries with the same FileName make ToDictionary throw.
    /// </summary>
    public static Dictionary<string, AssetBundleDetailSingleForServer> CreatABDicFromServerTxt(string txt)
    {
        return txt.Split('\r').Where(s => !s.IsNullOrEmpty()).Select(ab => new AssetBundleDetailSingleForServer(ab))
            .ToDictionary(ab => ab.FileName, ab => ab);
    }
    #endregion
    /// <summary>
    /// Serializable pairing of a corner name with material names, with constructors that take
    /// names, a single name, or Material objects.
    /// </summary>
    [Serializable]
    public class CornerMaterals
    {
        public string name;
        public List<string> materals;
        public CornerMaterals() { }

        public CornerMaterals(string n, params string[] paraM)
        {
            this.name = n;
            this.materals = paraM.ToList();
        }

        public CornerMaterals(string n, params Material[] paraM)
        {
            this.name = n;
            var materalList = new List<string>();
            paraM.ToList().ForEach(p =>
            {
                // The last 11 characters of each material name are cut off; a name shorter than
                // that makes Remove throw.
                var name = p.name.Remove(p.name.Length - 11);
                materalList.Add(name);
            });
            materals = materalList;
        }

        public CornerMaterals(string n, string m)
        {
            this.name = n;
            this.materals = new List<string> { m };
        }
    }

    /// <summary>
    /// Serializable wrapper holding a list of corner material entries; the parameterless
    /// constructor leaves the list null.
    /// </summary>
    [Serializable]
    public class CMList
    {
        public List<CornerMaterals> CornerMateralses;

        public CMList(List<CornerMaterals> cml)
        {
            this.CornerMateralses = cml;
        }

        public CMList() { }

        public CMList(CornerMaterals cm)
        {
            this.CornerMateralses = new List<CornerMaterals>();
            this.CornerMateralses.Add(cm);
        }
    }
}
