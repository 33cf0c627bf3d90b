/*
 * Lists the selectable nationalities in a grid and submits the chosen one to the server. The grid
 * is built while fixed elements are initialized, and its click handler writes the choice into the
 * shared user extension record and sends a submit request carrying it. On a success code the
 * handler calls DataChange on that user data and closes the view. ViewVisitingCard subscribes to
 * the same user data's EventDataChanged to redraw its nationality sprite.
 */
using Rycommon;
using System;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Share_mc.Protocol;

public class ViewUserNationality : RyViewBase
{

    #region Instance

    [ThreadStatic]
    private static ViewUserNationality _instance;

    #endregion

    #region Ctor

    private ViewUserNationality()
        : base("view_user_nationality", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewUserNationality, ViewHasFixedType.NotHave, false, true, false)
    {
    }

    #endregion

    #region Property

    /// <summary>
    /// 具体ViewScript的访问只能通过该静态属性访问
    /// </summary>
    public static ViewUserNationality Instance
    {
        get { return _instance ?? (_instance = new ViewUserNationality()); }
    }

    #endregion

    #region Private method

    /// <summary>
    /// 初始化需要外部传入的数据
    /// </summary>
    protected override void InitData()
    {
    }

    /// <summary>
    /// 初始化需要外部传入的组件
    /// </summary>
    protected override void InitExternalUiElement()
    {
    }
    private Rygrid rygrid_user_nationality;
    protected override void InitFixdeElement()
    {
        rygrid_user_nationality = this.GetElement<Rygrid>("rygrid_user_nationality");
        SetRygrid();
    }

    /// <summary>
    /// Binds RyAppDataModel.NationalityList to the grid and adds a UserNationalityCell to any row
    /// missing one; each added cell is initialized once with the root name.
    /// </summary>
    private void SetRygrid()
    {
        rygrid_user_nationality.SetTemplate(RyAppDataModel.NationalityList, "button_user_nationality_cell", "ItemCell");

        rygrid_user_nationality.OnItemClick = OnCellItemClick;

        for (int i = 0; i < rygrid_user_nationality.transform.childCount; i++)
        {
            var item = rygrid_user_nationality.transform.GetChild(i);
            UserNationalityCell cell = item.GetComponent<UserNationalityCell>();
            if (cell == null)
            {
                cell = item.gameObject.AddComponent<UserNationalityCell>();
                cell.Init(ViewRoot.name);
            }
        }
    }

    private void OnCellItemClick(GridItemBase itemBase)
    {
        // Each row's data is the nationality string, which ViewVisitingCard later uses directly as
        // a sprite name.
        string nation = itemBase.data as string;


        Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend extend =
            RyAbsFrame.GetRyData<Implement.AbsUserData>().DtoUserExtend;
        // Written before sending, so the local record holds the new value whatever the server
        // answers.
        extend.Nationality = nation;

        var Protocol = Velmelor.Net.RyAbsProtocol.Init(McLogicCode.User_NationalitySubmit, null);
        Protocol
            .AppendData("nationality", nation)
            .SendProtocol((self) =>
            {
                // Only Common_Success refreshes the user data and closes the view; any other code
                // reaches Default(null), and the view stays open.
                self.ErrorCode.Swith(self)
                    .Case(Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value, (absProtocol) =>
                    {
                        //刷新userdata
                        RyAbsFrame.GetRyData<Implement.AbsUserData>().DataChange();
                        CloseAndReturn();
                    })
                    .Default(null);
            });
    }

    /// <summary>
    /// 初始化动态组件
    /// </summary>
    protected override void InitDynamicElement()
    {
    }

    /// <summary>
    /// 和固定元素相关的事件注册
    /// </summary>
    protected override void RegisterFixedEvent()
    {
    }

    /// <summary>
    /// 和动态元素相关的事件注册
    /// </summary>
    protected override void RegisterDynamicEvent()
    {
    }

    /// <summary>
    /// 和外部组件相关的事件注册
    /// </summary>
    protected override void RegisterExternalEvent()
    {
    }

    /// <summary>
    /// 绘制固定视图
    /// </summary>
    protected override void DrawFixedView()
    {
    }

    /// <summary>
    /// 绘制动态视图
    /// </summary>
    protected override void DrawDynamicView()
    {

    }

    #endregion
}
