/*
 * StaticCenterFaceAndSonP pairs a center face with its reference object under "Refrence" and
 * caches that object's position when constructed. A center named "face3", for example, looks up
 * "Refrence/center3_p". Vector3 is a struct, so SonPPosition does not follow later moves of the
 * reference object.
 */
using Rycommon;
using System;
using UnityEngine;

namespace Megaminx
{
    public class StaticCenterFaceAndSonP
    {
        public GameObject CenterFace;

        public Vector3 SonPPosition;

        public GameObject RefrenceObj;

        public StaticCenterFaceAndSonP(GameObject center)
        {
            CenterFace = center;
            RefrenceObj = Implement.Mc.AbsBaseClass.McRotateManager.Instance.McRoot.transform.FindChild("Refrence/" + string.Format("center{0}_p", center.name.Replace("face", string.Empty))).gameObject;
            SonPPosition = RefrenceObj.transform.position;
        }
    }

}
