/*
 * Wraps a server notice with its two downloadable images. The constructor splits the notice's
 * TextureName on '=' into a Chinese and an English file name. SaveTexture stores each image as it
 * arrives and sets isAllTextureDone. The getters return the texture for a language and fall back
 * to the other one when it is missing.
 */
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Il8n;
using Rycommon;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;

/// <summary>
/// Notice 添油加醋
/// </summary>
public class LocalNotice
{
    public DtoNotice notice;

    UnityEngine.Texture texture_chn;
    UnityEngine.Texture texture_eng;

    public string TextureName_CHN;
    public string TextureName_ENG;

    public bool isAllTextureDone;


    public LocalNotice() { }

    public LocalNotice( DtoNotice no)
    {
        this.notice = no;
        if (McUsing.IsNULL_Empty(no.TextureName))
        {
            isAllTextureDone = true;
            return;
        }

        // The name must contain '=', because temp[1] is always read. For example, "a.png=b.png"
        // gives Chinese a.png and English b.png, while "=b.png" gives b.png for both.
        string[] temp = no.TextureName.Split('=');
        TextureName_CHN = McUsing.IsNULL_Empty(temp[0])? temp[1] : temp[0];
        TextureName_ENG = McUsing.IsNULL_Empty(temp[1])? temp[0] : temp[1];
    }


    public Texture GetTextureByVersion(RyIl8nVersion version = RyIl8nVersion.Chinese)
    {
        if (version == RyIl8nVersion.Chinese)
            return texture_chn ?? texture_eng;
        else
            return texture_eng ?? texture_chn;
    }


    public Texture GetTexture()
    {
        RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        if (version == RyIl8nVersion.Chinese)
            return texture_chn ?? texture_eng;
        else
            return texture_eng ?? texture_chn;
    }


    /// <summary>
    /// 存储图片
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="isChn"></param>
    public void SaveTexture(UnityEngine.Texture texture, bool isChn = true)
    {
        if (isChn)
        {
            texture_chn = texture;
        }
        else
        {
            texture_eng = texture;
        }


        ///> 说明
        ///> 1，只含找其中一种语言版本的图片的，默认判为 可以显示（LoginPopNotice类下显示按钮）

        // 没有 名 就是 都有
        if (McUsing.IsNULL_Empty(TextureName_CHN) || RyCommonExtend.IsNullOrEmpty(TextureName_ENG))
            isAllTextureDone = true;
        else if (isChn)
        {// 之前判断另一个已下载（存储），说明，已全下载过啦
            if (texture_eng != null)
                isAllTextureDone = true;
        }
        else if (texture_chn != null)//反之
            isAllTextureDone = true;
    }
}
