/*
 * Pairs a content string with an integer numscroll. Player collects these in vNotificationOnGame.
 */
namespace UnityPluginForWindowsPhone
{
    public class notificationongame
    {
        public string content;

        public int numscroll;

        public notificationongame(string content,int numscroll)
        {
            this.content = content;
            this.numscroll = numscroll;
        }
    }
}
