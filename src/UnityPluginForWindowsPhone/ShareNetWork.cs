namespace UnityPluginForWindowsPhone
{
    /// <summary>What the screens share: the connection, the logged-in player and the state between scenes.</summary>
    public class ShareNetWork
    {
        public static Session session;
    }
}
