namespace UnityPluginForWindowsPhone
{
    /// <summary>The UDP link's send flag for game messages (the keep-alive goes with 0).</summary>
    public class ConnectionUDP
    {
        public const int BIT_udp = 1;
    }
}
