/*
 * Serializable Il8n entry: a version, body text, a parameter list, whether it needs formatting,
 * and a translate type.
 */
using System.Collections.Generic;
using System;

namespace JustForIphone
{
    [Serializable]
    public class Il8nFormat
    {
        public string il8nVersion;
        public string il8nBody;
        public List<string> param = new List<string>();
        public bool isFormat;
        public Com.Dorvilio.Model.McProtobufMessage.Il8nLocalTranslateType translateType;
    }
}
