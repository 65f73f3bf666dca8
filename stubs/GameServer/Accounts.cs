// Stand-in game server: the accounts, kept in memory and, when the setting names a file, in that JSON file.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
    public class Accounts
    {
        /// <summary>The money a new account starts with.</summary>
        public const long StartMoney = 5000;

        private readonly string file;

        private readonly List<Account> list = new List<Account>();

        public Accounts(string file)
        {
            this.file = file;
            if (file != null && File.Exists(file))
            {
                this.list = JsonMapper.ToObject<List<Account>>(File.ReadAllText(file));
            }
        }

        public Account ById(int userid)
        {
            return this.list.Find(a => a.userid == userid);
        }

        public Account ByNick(string nick)
        {
            return this.list.Find(a => a.nick == nick);
        }

        public Account ByDevice(string deviceId)
        {
            return this.list.Find(a => a.login == 2 && a.deviceId == deviceId);
        }

        public Account ByFb(string fbId)
        {
            return this.list.Find(a => a.login == 0 && a.fbId == fbId);
        }

        /// <summary>A new account with the next userid; a null nick becomes "guest" + userid, a taken one gets "_" added.</summary>
        public Account Create(int login, string nick, string name)
        {
            Account a = new Account();
            a.userid = 1;
            foreach (Account other in this.list)
            {
                a.userid = System.Math.Max(a.userid, other.userid + 1);
            }
            a.login = login;
            a.nick = nick ?? "guest" + a.userid;
            while (this.ByNick(a.nick) != null)
            {
                a.nick += "_";
            }
            a.name = name ?? a.nick;
            this.list.Add(a);
            this.Save();
            return a;
        }

        public void Save()
        {
            if (this.file != null)
            {
                JsonWriter writer = new JsonWriter { PrettyPrint = true };
                JsonMapper.ToJson(this.list, writer);
                File.WriteAllText(this.file + ".tmp", writer.ToString());
                File.Move(this.file + ".tmp", this.file, true);
            }
        }
    }
}
