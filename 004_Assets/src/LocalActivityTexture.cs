/*
 * Holds one activity's downloaded image together with the image file name chosen for the current
 * language.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Enum;
using UnityEngine;

public class LocalActivityTexture
{
    public Texture texture;

   public string textureName;

   public int activityID;

   public LocalActivityTexture()
    {
        
    }

    public LocalActivityTexture(DtoActivityInfo info, RyIl8nVersion version)
    {
        activityID = info.ActivityID;
        textureName = TryGetTextureName(info.ActivityTexture,version);
    }

    /// <summary>
    /// Splits the texture field on '='. Chinese uses the first part; other languages use the second
    /// part unless it is the literal "NULL". For example, "a.png=b.png" gives b.png for
    /// non-Chinese.
    /// </summary>
    string TryGetTextureName(string s,RyIl8nVersion version)
    {
        string[] textureNames = s.Split(new[] { '=' });

        if (version == RyIl8nVersion.Chinese)
        {
            return textureNames[0];      
        }
        else
        {
            return textureNames[1].Equals("NULL") ? textureNames[0] : textureNames[1];
        }
    }
}
