/*
 * Holds an item with integer id and hot values plus title and content strings. Player collects
 * these in vThongtin.
 */
namespace UnityPluginForWindowsPhone
{
    public class ThongTin
    {
        public int id;

        public int hot;

        public string title;

        public string content;

        public ThongTin(int id, int hot, string title, string content)
        {
            this.id = id;
            this.hot = hot;
            this.title = title;
            this.content = content;
        }
    }
}
