/*
 * Serializable container pairing a purpose description with an Il8n node list.
 */
using System.Collections.Generic;

namespace JustForIphone
{
    [System.Serializable]
    public class DtoIl8nDatNodeList
    {
        public string PurposeDesc;
        public List<DtoIl8nNode> Il8NNodeList = new List<DtoIl8nNode>();
    }
}
