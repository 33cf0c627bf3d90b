/*
 * Wraps a GameObject's SetActive so that optional callbacks run just before and just after it is
 * shown or hidden. Setter methods overwrite callback slots and return the component for chaining,
 * and Destroy runs only the stored OnDestroy callback.
 */
using System;
using Velmelor.Frame;
using UnityEngine;

public class MonoActiveCallBack : MonoBehaviour,IRyRecycle
{
    private Action BeforeActive;
    private Action AfterActive;
    private Action BeforeUnActive;
    private Action AfterUnActive;
    private Action OnDestroy;

   
    public string InstanceName
    {
        // For an object named "Panel" this gives "Panel_ActiveCallBack".
        get{ return gameObject.name + "_ActiveCallBack";}
    }

    public void Destroy()
    {
        if (OnDestroy != null) OnDestroy();
    }

    public void Init()
    {
        
    }

    /// <summary>
    /// Each setter replaces both slots it names, and an omitted argument clears that slot to null.
    /// </summary>
    public MonoActiveCallBack SetBeforeAction(Action beforeActive = null, Action beforeUnActive = null)
    {
        BeforeActive = beforeActive;
        BeforeUnActive = beforeUnActive;
        return this;
    }

    public MonoActiveCallBack SetAfterAction(Action afterActive = null, Action afterUnActive = null)
    {
        AfterActive = afterActive;
        AfterUnActive = afterUnActive;
        return this;
    }

    /// <summary>
    /// Sets the before-show slot and the after-hide slot, leaving the other two unchanged.
    /// </summary>
    public MonoActiveCallBack SetActiveAction(Action beforeActive = null, Action afterUnActive = null)
    {
        BeforeActive = beforeActive;
        AfterUnActive = afterUnActive;
        return this;
    }

    public MonoActiveCallBack SetUnActiveAction(Action beforeUnActive = null, Action afterUnActive = null)
    {
        BeforeUnActive = beforeUnActive;
        AfterUnActive = afterUnActive;
        return this;
    }

    public void SetOnDestroy(Action onDestroy)
    {
        OnDestroy = onDestroy;
    }

    public void SetActive_CB(bool active)
    {
        // Callbacks run synchronously around SetActive, and a null slot is skipped.
        if(active)
        {
            if (BeforeActive != null) BeforeActive();
            gameObject.SetActive(true);
            if (AfterActive != null) AfterActive();
        }
        else
        {
            if (BeforeUnActive != null) BeforeUnActive();
            gameObject.SetActive(false);
            if (AfterUnActive != null) AfterUnActive();
        }
    }

}
