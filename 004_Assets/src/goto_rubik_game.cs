/*
 * Global enums and delegate types shared by the cube game: tab choices, help and playback states,
 * load modes, cube series and status, room creation states and UI callbacks. None of them sits in
 * a namespace, so they are visible everywhere without a using directive, and every enum takes
 * implicit values from zero in declaration order.
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;

public enum AopType
{
    Before,
    After,
}

public enum BagTabType
{
    Mc,
    McSkin,
    HeadAndRing,
    ExperienceCard,
    Other,
}

/// <summary>
/// Maps one path step to the RotateElement to turn; IRotateCorner exposes one as
/// calculateBeforeRotate, so each cube model can supply its own calculation.
/// </summary>
public delegate RotateElement CalculateBeforeRotate(DtoPathOfMc dto);

public delegate Tweener CreatTweenerForSecPageButton();

public enum CurrentEffective
{
    None,
    Pick,
    Hover,
    Drag,
    Execute,
}

public delegate List<DtoPathOfMc> DelegateDtoPathOfMcList();

/// <summary>
/// Default is 0, so a field of this type starts as Default before any state is assigned.
/// </summary>
public enum ExecuteType
{
    Default,
    WaitToHang,
    Playing,
    RequestPause,
    Pause,
    Finish,
    OneStep,
    ImmediatelyPause,
}

public enum FightTab
{
    None,
    Sponsor,
    Accepter,
    Histroy,
}

public enum GoDirection
{
    GoLeft,
    GoRight,
}

public enum HelpDirection
{
    None,
    Back,
    Front,
}

public enum ItemShowPart
{
    RandomFront,
    RandomBack,
}

public enum LastLoginMode
{
    NoThird,
    QQ,
    SinaWeeibo,
    WeChat,
    None,
}

public enum MailGiftType
{
    Mc,
    Item,
    Coin,
    Exp,
}

public enum MapSlot
{
    None,
    Main,
    LeftBack,
    RightBack,
}

public enum McLoadType
{
    Normal,
    SocketFight,
    FormulaTranscribe,
    CustomFormulaWatcher,
    ReInitInterfaceCuzItemShow,
    EndLess,
    McShow,
    McSkinShow,
    McDiffentModelShow,
    McSkinDiffentModelShow,
}

public enum McSeries
{
    PyraminxSeries,
    WellnessBallSeries,
    SpecialSeries,
    SkewbSeries,
}

public enum McStatus
{
    Lock,
    Unlock,
    LimitFree,
    ExperienceCard,
}

public enum NextDirection
{
    Default,
    ToEnd,
    ToBegin,
    NextOne,
    LastOne,
}

/// <summary>
/// These five delegates share one signature but are distinct types, so a matching method group fits
/// any of them, yet an instance of one cannot be assigned to another.
/// </summary>
public delegate void OnClickCenterItem(GridItemBase itemBase);

public delegate void OnItemCenter(GridItemBase itemBase);

public delegate void OnItemClick(GridItemBase itemBase);

public delegate void OnItemDataChange(GridItemBase itemBase);

public delegate void OnItemPress(GridItemBase itemBase);

public enum PlaneDirection
{
    Up,
    Down,
    Left,
    Right,
}

/// <summary>
/// QuestType is the task category returned by IAbsAopQuest.questType and passed to its Init.
/// </summary>
public enum QuestType
{
    Daily,
    Flash,
    GrowUp,
}

public enum RollBackType
{
    Default,
    DownLoadClassicFormula,
}

public enum RoomCreatStatus
{
    None,
    CreatEmptyFightRoom,
    CreatFightRoomWithFighter,
    EnterFightRoomAsFighter,
    EnterFightRoomAsViewer,
}

public enum ScrollViewSpringBackType
{
    HeadOneTailOne,
    HeadFullTailFull,
}

public static class StaticItemName
{
    public const string ExperienceCard = "ExperienceCard";
    public const string TranscribeCount = "TranscribeCount";
}

public enum Vector3Direction
{
    None,
    X,
    Y,
    Z,
}

public enum ViewFriendTab
{
    Friend,
    Search,
    Recommend,
    Request,
}

/// <summary>
/// Passed to view constructors: the float tip and loading views use Ignore, and the connection view
/// uses NotHave.
/// </summary>
public enum ViewHasFixedType
{
    Ignore,
    Have,
    NotHave,
}

public enum ViewTaskTab
{
    None,
    Daily,
    Flash,
    GrowUp,
}
