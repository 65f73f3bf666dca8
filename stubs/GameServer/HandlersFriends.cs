// Stand-in game server: the friend-list web service (POST GetListFriendsOldVer with the form field nick): the
// JSON array of that player's friends, in the order they were added, as the client parses it. The service's
// iLogin is 1 for a Facebook account (the client then loads that friend's Facebook picture), else 0.
using System.Collections.Generic;
using System.Web;
using LitJson;

namespace GameServer
{
    public partial class Handlers
    {
        private string Friends(string body)
        {
            Account a = this.server.Accounts.ByNick(HttpUtility.ParseQueryString(body)["nick"]);
            List<object> list = new List<object>();
            foreach (int id in a != null ? a.friends : new List<int>())
            {
                Account f = this.server.Accounts.ById(id);
                if (f != null)
                {
                    list.Add(new { userId = f.userid, f.nick, f.name, f.xp, f.achievement, iLogin = f.login == 0 ? 1 : 0, f.vip });
                }
            }
            return JsonMapper.ToJson(list);
        }
    }
}
