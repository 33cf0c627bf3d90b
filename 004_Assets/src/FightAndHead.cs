/*
 * Bundles one fight record with two optional head textures; the parameterless constructor leaves
 * all three fields null.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;

public class FightAndHead
{
    public Texture2D AcceptHead;
    public Texture2D SponsorHead;
    public DtoFightRecord FightRecord;

    public FightAndHead(DtoFightRecord record, Texture2D acceptHead=null, Texture2D sponsorHead=null)
    {
        FightRecord = record;
        AcceptHead = acceptHead;
        SponsorHead = sponsorHead;
    }
    public FightAndHead() { }
}
