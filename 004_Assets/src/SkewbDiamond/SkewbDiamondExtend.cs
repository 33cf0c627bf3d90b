/*
 * Snaps positions to the -50/0/50 grid used for skewb diamond axis codes, and wraps each scene
 * piece with its kind and its "p" marker child.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SkewbDiamond
{
    public static class SkewbDiamondExtend
    {
        public static void ToStandardizedPosition(this Transform transform)
        {
            ToStandardizedPosition(transform.position);
        }
        public static Vector3 ToStandardizedPosition(this Vector3 twoP)
        {
            // A component beyond ±10 snaps to ±50 and anything else to 0, so (12, -5, -30) gives
            // (50, 0, -50).
            return new Vector3(
                    Mathf.Abs(twoP.x) - 10f > 0 ? (twoP.x > 0 ? 50 : -50) : 0,
                    Mathf.Abs(twoP.y) - 10f > 0 ? (twoP.y > 0 ? 50 : -50) : 0,
                    Mathf.Abs(twoP.z) - 10f > 0 ? (twoP.z > 0 ? 50 : -50) : 0);
        }
    }
    public class SkewbDiamondSingleElement
    {
        public GameObject OriGo;
        public GameObject SonPGo;
        public SD_ElementType SdElementType = SD_ElementType.Other;

        public SkewbDiamondSingleElement(GameObject go)
        {
            #region 判断是否为Center或Corner或face（大部分是face）
            // Name checks run in order Center, Corner, face; the first match wins, and pieces
            // matching none stay Other.
            if (go.name.Contains("Center"))
            {
                SdElementType = SD_ElementType.Center;
            }
            else if (go.name.Contains("Corner"))
            {
                SdElementType = SD_ElementType.Corner;
            }
            else if (go.name.Contains("face"))
            {
                SdElementType = SD_ElementType.Face;
            }
            #endregion
            OriGo = go;
            // Every wrapped object must have a "p" child, whose position the corner code uses.
            SonPGo = go.transform.FindChild("p").gameObject;
        }
    }



}
