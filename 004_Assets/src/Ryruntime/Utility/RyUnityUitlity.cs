/*
 * Attaches one GameObject under another, either resetting the child's local transform or keeping
 * it.
 */
using UnityEngine;

namespace Ryruntime.Utility
{
    /// <summary>
    /// 挂载子节点
    /// </summary>
    public static class RyUnityUitlity
    {
        /// <summary>
        /// 挂到父节点下，并归零局部位置、旋转，缩放为1，层与父节点相同
        /// </summary>
        public static void AddChild(GameObject parent, GameObject child)
        {
            Transform childTransform = child.transform;
            childTransform.SetParent(parent.transform, false);
            childTransform.localPosition = Vector3.zero;
            childTransform.localRotation = Quaternion.identity;
            childTransform.localScale = Vector3.one;
            // Only the child object gets the parent's layer; its descendants keep theirs.
            child.layer = parent.layer;
        }

        /// <summary>
        /// 挂到父节点下，保持原有的局部位置、旋转和缩放
        /// </summary>
        public static void AddChildDontChange(GameObject parent, GameObject child)
        {
            // With false the local values stay, so the child's world pose moves with the new
            // parent.
            child.transform.SetParent(parent.transform, false);
        }
    }
}
