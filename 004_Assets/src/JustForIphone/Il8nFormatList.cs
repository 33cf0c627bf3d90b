/*
 * Serializable wrapper holding a list of Il8nFormat entries, which starts empty.
 */
using System.Collections.Generic;

namespace JustForIphone
{
    [System.Serializable]
    public class Il8nFormatList
    {
        public List<Il8nFormat> il8nList = new List<Il8nFormat>();
    }
}
