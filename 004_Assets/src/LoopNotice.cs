/*
 * Holds a notice's titles and contents keyed by language name. Each getter looks up the requested
 * language and falls back to the English entry.
 */
using System.Collections.Generic;
using Rycommon;
using Velmelor.Enum;

/// <summary>这个类仅仅是一个DTO</summary>
public class LoopNotice
{
    /// <summary>每种语言的title</summary>
    private Dictionary<string, string> TitleDictionary;
    /// <summary>每种语言的内容</summary>
    private Dictionary<string, string> ContentDictionary;


    /// <summary>构造器</summary>
    public LoopNotice(Dictionary<string,string> title,Dictionary<string,string> content)
    {
        // Both references are kept as given. A null or empty dictionary makes the matching getter
        // return null.
        TitleDictionary = title;
        ContentDictionary = content;

    }


    /// <summary>获取对应语言的title,没有则为英语的通知</summary>
    public string GetTitle(RyIl8nVersion il8nVersion = RyIl8nVersion.Chinese)
    {
        if (TitleDictionary.IsNull() || TitleDictionary.Count==0)
        {
            return null;
        }
        //不需要try, 因为如果找不到对应语言的话,服务器会返回完的Dictionary
        if (TitleDictionary.ContainsKey(il8nVersion.ToString()))
        {
            return TitleDictionary[il8nVersion.ToString()];
        }
        // If neither the requested key nor the English key is present, the dictionary indexer
        // throws KeyNotFoundException.
        return TitleDictionary[RyIl8nVersion.English.ToString()];
    }

    /// <summary>获取对应语言的Content,没有则为英语的通知</summary>
    public string GetContent(RyIl8nVersion il8nVersion = RyIl8nVersion.Chinese)
    {
        if (ContentDictionary.IsNull() || ContentDictionary.Count==0)
        {
            return null;
        }
        
        //不需要try, 因为如果找不到对应语言的话,服务器会返回完的Dictionary
        if (ContentDictionary.ContainsKey(il8nVersion.ToString()))
        {
            return ContentDictionary[il8nVersion.ToString()];
        }
        return ContentDictionary[RyIl8nVersion.English.ToString()];
    }
}
