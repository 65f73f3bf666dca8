// Stand-in game server: the friend-list web service (POST GetListFriendsOldVer with the form field nick): the
// JSON array of that player's friends, in the order they were added, as the client parses it.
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
                    list.Add(new { userId = f.userid, f.nick, f.name, f.xp, f.achievement, iLogin = f.login, f.vip });
                }
            }
            return JsonMapper.ToJson(list);
        }
    }
}
