/*
 * Pairs a friend application with an optional head texture and exposes the applicant's user id.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Velmelor.Extend;
using UnityEngine;

/// <summary>
/// 用户申请头像对象
/// </summary>
public class FriendApplyAndHead
{
    public FriendApplyAndHead() { }
    public DtoFriendApply dtoFriendApply;
    /// <summary>
    /// Reads through to dtoFriendApply on every access, so it needs an application assigned after
    /// the parameterless constructor.
    /// </summary>
    public int ApplyID { get { return dtoFriendApply.UserId; } }

    public Texture2D texture;


    public FriendApplyAndHead(DtoFriendApply apply, Texture2D head=null)
    {
        dtoFriendApply = apply;
        texture = head;
    }
}
