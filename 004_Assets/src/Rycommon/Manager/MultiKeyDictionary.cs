using System.Collections.Generic;

namespace Rycommon.Manager
{
    /// <summary>
    /// 双键字典：第一键 -> （第二键 -> 值）
    /// </summary>
    public class MultiKeyDictionary<K1, K2, V> : Dictionary<K1, Dictionary<K2, V>>
    {
    }
}
