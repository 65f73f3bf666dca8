namespace UnityPluginForWindowsPhone
{
    /// <summary>The connection to the game server.</summary>
    public class Session
    {
        public int ID;
    }
}
