/*
 * Unity entry point that initialises the frame with the McFrame instance when the component
 * starts.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Frame;
using Velmelor.LocalData;
using UnityEngine;

namespace Implement
{
    public sealed class McLauncher : MonoBehaviour
    {
        private void Start()
        {
            RyAbsFrame.Init(McFrame.Instance);
        }
    }
}
