/*
 * Pairs a friend record with an optional head texture; both stay null after the parameterless
 * constructor.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;

public class FriendAndHead
{
    public DtoFriend Friend;
    public Texture2D Head;

    public FriendAndHead(DtoFriend friend, Texture2D head = null)
    {
        Friend = friend;
        Head = head;
    }

    public FriendAndHead() { }
}
