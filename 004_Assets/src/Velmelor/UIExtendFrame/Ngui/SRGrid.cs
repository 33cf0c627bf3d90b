using UnityEngine;

namespace Velmelor.UIExtendFrame.Ngui
{
    /// <summary>
    /// GridItemBase所属的滑动列表
    /// </summary>
    public class SRGrid : MonoBehaviour
    {
    }
}
