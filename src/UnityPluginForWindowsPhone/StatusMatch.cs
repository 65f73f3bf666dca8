/*
 * Pairs a match id with a status message; idm and mess map to idmatch and status.
 */
namespace UnityPluginForWindowsPhone
{
    public class StatusMatch
    {
        public int idmatch;

        public string status;

        public StatusMatch(int idm, string mess)
        {
            this.idmatch = idm;
            this.status = mess;
        }
    }
}
