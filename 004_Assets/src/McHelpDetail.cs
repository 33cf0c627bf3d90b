/*
 * Pairs a description text with a callback that takes a bool.
 */
using System;

public class McHelpDetail
{
    public Action<bool> HelpAction;
    public string Desc;
    public McHelpDetail()
    {

    }
    public McHelpDetail(Action<bool> helpAction, string desc)
    {
        HelpAction = helpAction;
        Desc = desc;
    }
}
