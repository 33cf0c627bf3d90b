/*
 * Declares the RyViewDialog class in the UGUI view namespace; it has no members of its own.
 */
using Velmelor.Attribute;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Quadadex.BaseType.InheritEnum;
using Quadadex.Event;
using Quadadex.Module;
using Quadadex.Proxy;

namespace Velmelor.View.Ugui
{
    public class RyViewDialog
    {
    }
}
