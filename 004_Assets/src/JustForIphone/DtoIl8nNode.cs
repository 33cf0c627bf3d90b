/*
 * Serializable pair of an Il8n type string and its content.
 */
namespace JustForIphone
{
    [System.Serializable]
    public class DtoIl8nNode
    {
        public string Il8nType;
        public string Il8nContent;
    }
}
