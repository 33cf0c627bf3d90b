/*
 * Logs, then destroys this object's parent GameObject and so this object too; a parent is
 * required.
 */
using System;
using UnityEngine;

public class MonoParentDestroy : MonoBehaviour
{
    public MonoParentDestroy()
    {

    }

    public void ParentDestroy()
    {
        Debug.LogError("自动删除");
        var par = transform.parent.gameObject;
        UnityEngine.Object.Destroy(par);
    }


}
