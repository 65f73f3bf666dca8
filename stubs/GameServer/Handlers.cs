// Stand-in game server: what it does with each message. A reply's payload is the client callback's parameters
// in order (MessageId.cs); the replies go back on the connection, or to the datagram's sender, they came from.
using System;
using System.Collections.Generic;
using System.Net;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        public const string UpdateLink = "http://update.example/";

        private readonly Server server;

        public readonly Dictionary<int, Action<Conn, Message>> Tcp = new Dictionary<int, Action<Conn, Message>>();

        public readonly Dictionary<int, Action<IPEndPoint, Message>> Udp = new Dictionary<int, Action<IPEndPoint, Message>>();

        public Handlers(Server server)
        {
            this.server = server;
            this.Tcp[MessageId.LOGIN] = this.Login;
            this.Tcp[MessageId.REGISTER] = this.Register;
            this.Tcp[MessageId.OFFLINEMONEY] = this.OfflineMoney;
            this.Tcp[MessageId.PING] = this.KeepAlive;
            this.Udp[MessageId.PING] = this.Ping;
            this.Tcp[MessageId.RELOGIN] = this.Relogin;
            this.Udp[MessageId.PURCHASE] = this.Purchase;
            this.Udp[MessageId.GIFTCODE] = this.GiftCode;
            this.Tcp[MessageId.FREEGOLD] = this.FreeGold;
            this.Tcp[MessageId.CLAIMREWARD] = this.ClaimReward;
            this.Tcp[MessageId.FBINVITE] = this.FbInvite;
            this.Tcp[MessageId.OUTHOME] = this.OutHome;
            this.Tcp[MessageId.FINDGAME] = this.FindGame;
            this.Tcp[MessageId.ACCEPTINVITE] = this.AcceptInvite;
            this.Udp[MessageId.VIRTUALINFO] = this.VirtualInfo;
            this.Udp[MessageId.VIRTUALEND] = this.VirtualEnd;
            this.Udp[MessageId.PROFILE] = this.Profile;
            this.Udp[MessageId.ADDFRIEND] = this.AddFriend;
            this.Udp[MessageId.SHOT] = this.Shot;
            this.Udp[MessageId.HOLECALL] = this.PocketCall;
            this.Udp[MessageId.PRESHOT] = this.PreShot;
            this.Udp[MessageId.ENDSHOT] = this.EndShot;
            this.Udp[MessageId.CHINHBONGACK] = this.Corrected;
            this.Udp[MessageId.ACHIEVEMENT] = this.Award;
        }

        internal void Handle<T>(Dictionary<int, Action<T, Message>> table, T from, Message m)
        {
            Action<T, Message> handler;
            if (!table.TryGetValue(m.id, out handler))
            {
                this.server.Log("unhandled " + (typeof(T) == typeof(Conn) ? "tcp" : "udp") + " message " + m.id);
                return;
            }
            try
            {
                handler(from, m);
            }
            catch (IndexOutOfRangeException)
            {
                this.server.Log("message " + m.id + " is shorter than its payload");
            }
        }

        internal string Http(string method, string path, string body)
        {
            if (path.EndsWith("readFile.jsp"))
            {
                return "127.0.0.1:" + this.server.TcpPort;
            }
            if (path.EndsWith("GetListFriendsOldVer"))
            {
                return this.Friends(body);
            }
            return null;
        }

        /// <summary>Msg 1: byte type (0 Facebook, 1 account, 2 guest), the client's fields, the credentials, 4 ints.</summary>
        private void Login(Conn c, Message m)
        {
            int type = myIO.readByte(m);
            string version = myIO.readString(m);
            myIO.readString(m);
            myIO.readString(m);
            myIO.readByte(m);
            string deviceId = myIO.readString(m);
            myIO.readString(m);
            string uid = type != 2 ? myIO.readString(m) : null;
            string second = type != 2 ? myIO.readString(m) : null;
            if (!this.Admit(c, version))
            {
                return;
            }
            Account a;
            if (type == 1)
            {
                a = this.server.Accounts.ByNick(uid);
                if (a == null || a.login != 1)
                {
                    c.Send(Text(MessageId.EXCEPTIONLOGIN, "The account " + uid + " does not exist."));
                    return;
                }
                if (a.password != second)
                {
                    c.Send(Text(MessageId.EXCEPTIONLOGIN, "Wrong password."));
                    return;
                }
            }
            else if (type == 2)
            {
                a = this.server.Accounts.ByDevice(deviceId);
                if (a == null)
                {
                    a = this.server.Accounts.Create(2, null, null);
                    a.name = "Guest " + a.userid;
                    a.deviceId = deviceId;
                }
            }
            else
            {
                a = this.server.Accounts.ByFb(uid) ?? this.server.Accounts.Create(0, uid, second);
                a.fbId = uid;
                a.name = second;
            }
            this.server.Accounts.Save();
            this.LogIn(c, a);
        }

        /// <summary>Msg 3: byte 0, version, device, language, device id, push token, name, password, password again.</summary>
        private void Register(Conn c, Message m)
        {
            myIO.readByte(m);
            string version = myIO.readString(m);
            myIO.readString(m);
            myIO.readString(m);
            string deviceId = myIO.readString(m);
            myIO.readString(m);
            string uid = myIO.readString(m).Trim();
            string pass = myIO.readString(m);
            string repass = myIO.readString(m);
            if (!this.Admit(c, version))
            {
                return;
            }
            string refusal = uid.Length == 0 || pass.Length == 0 ? "Please enter an account name and a password."
                : pass != repass ? "The two passwords differ."
                : this.server.Accounts.ByNick(uid) != null ? "The account name " + uid + " is already taken."
                : null;
            if (refusal != null)
            {
                c.Send(Text(MessageId.EXCEPTIONREGISTER, refusal));
                return;
            }
            Account a = this.server.Accounts.Create(1, uid, uid);
            a.password = pass;
            a.deviceId = deviceId;
            this.server.Accounts.Save();
            this.server.Log("registered " + uid + " (" + a.userid + ")");
            this.LogIn(c, a);
        }

        /// <summary>Refuses the login with the maintenance notice or the update link; true lets it go on.</summary>
        private bool Admit(Conn c, string version)
        {
            if (this.server.Settings.Maintenance >= 0)
            {
                Message notice = new Message(MessageId.BAOTRI);
                myIO.writeInt(1, notice);
                myIO.writeInt(this.server.Settings.Maintenance, notice);
                c.Send(notice);
                return false;
            }
            int code;
            int.TryParse(version.Substring(version.LastIndexOf(':') + 1), out code);
            if (code < this.server.Settings.MinVersion)
            {
                c.Send(Text(MessageId.DONEUPDATEVERSION, UpdateLink));
                return false;
            }
            return true;
        }

        /// <summary>Logs the account in on this connection unless it is online on another live one.</summary>
        private void LogIn(Conn c, Account a)
        {
            Conn other;
            if (this.server.Online.TryGetValue(a.userid, out other) && other != c && other.Alive)
            {
                c.Send(Text(MessageId.DONEDANGNHAPTRUNG, "This account is already logged in on another device."));
                return;
            }
            this.server.LogOut(c);
            c.userid = a.userid;
            this.server.Online[a.userid] = c;
            this.server.Log("login " + a.nick + " (" + a.userid + ")");
            c.Send(LobbyInfo());
            this.DailyReward(a);
            c.Send(this.DoneLogin(a, "Welcome, " + a.name + "!"));
            if (!this.Rejoin(c, a))
            {
                c.Send(a.virtualgame != null && a.virtualgame.outcome == 0 ? this.VirtualSeat(a) : new Message(MessageId.EXCEPTIONVAOLAI));
            }
        }

        private Message DoneLogin(Account a, string mess)
        {
            Message m = new Message(MessageId.DONELOGIN);
            myIO.writeString(a.nick, m);
            myIO.writeString(a.name, m);
            myIO.writeString(a.status, m);
            myIO.writeInt(a.userid, m);
            myIO.writeLong(a.moneys, m);
            myIO.writeLong(a.jewel, m);
            myIO.writeInt(a.numspin, m);
            myIO.writeString(a.shopstick, m);
            myIO.writeInt(a.login, m);
            myIO.writeLong(a.vip, m);
            foreach (int i in new[] { a.win, a.total, a.giveup, a.winconsec })
            {
                myIO.writeInt(i, m);
            }
            foreach (long l in new[] { a.xp, a.totalball, a.bestmoney, a.achievement })
            {
                myIO.writeLong(l, m);
            }
            foreach (int i in new[] { a.wintour, a.totaltour, a.numballinhit2, a.numballinhit3, a.numballinhit4, a.numballinturn8, a.danhgotbi, a.danhhoibang, a.danhghepbi })
            {
                myIO.writeInt(i, m);
            }
            myIO.writeLong(a.moneyearn, m);
            myIO.writeLong(a.moneymax, m);
            myIO.writeString(a.thanhtich, m);
            myIO.writeArrayInt(a.numwin, m);
            myIO.writeArrayInt(this.TablePlayers(), m);
            myIO.writeArrayInt(new int[5], m);
            myIO.writeShort(a.isdcchoichungkettour.Length, m);
            foreach (bool b in a.isdcchoichungkettour)
            {
                myIO.writeBoolean(b, m);
            }
            myIO.writeShort(a.rewards.Count, m);
            foreach (Reward r in a.rewards)
            {
                myIO.writeInt(r.id, m);
                myIO.writeLong(r.money, m);
                myIO.writeLong(r.jewel, m);
                myIO.writeString(r.title, m);
                myIO.writeString(r.idimage, m);
            }
            myIO.writeShort(0, m);
            myIO.writeString(mess, m);
            return m;
        }

        /// <summary>The stakes of the tables 0..6 (table 7 is all-in).</summary>
        public static readonly long[] Stakes = { 500, 1000, 2500, 5000, 10000, 25000, 50000 };

        /// <summary>LOBBYINFO: the stakes of the tables 0..6 and the cue sticks (id 1 is every new account's cue).</summary>
        private static Message LobbyInfo()
        {
            Message m = new Message(MessageId.LOBBYINFO);
            myIO.writeShort(Stakes.Length, m);
            foreach (long stake in Stakes)
            {
                myIO.writeLong(stake, m);
            }
            // id, name, gold, diamonds, image, force, aim, spin, level.
            string[] sticks = { "1 Standard 0 0 1_tieu_chuan 1 1 1 1", "2 Bronze 20000 0 2_dong 2 2 1 3", "3 Silver 0 50 3_bac 3 2 2 6", "4 Gold 0 150 4_vang 4 3 3 10" };
            myIO.writeShort(sticks.Length, m);
            foreach (string stick in sticks)
            {
                string[] f = stick.Split(' ');
                myIO.writeInt(int.Parse(f[0]), m);
                myIO.writeString(f[1], m);
                myIO.writeLong(long.Parse(f[2]), m);
                myIO.writeLong(long.Parse(f[3]), m);
                myIO.writeString(f[4], m);
                for (int i = 5; i < 9; i++)
                {
                    myIO.writeInt(int.Parse(f[i]), m);
                }
            }
            return m;
        }

        /// <summary>Msg 79: long money, the player's money after the offline games, as the client worked it out.</summary>
        private void OfflineMoney(Conn c, Message m)
        {
            long money = myIO.readLong(m);
            Account a = this.server.Accounts.ById(c.userid);
            if (a != null)
            {
                a.moneys = money;
                this.server.Accounts.Save();
            }
        }

        /// <summary>UDP 105: int userid, byte 1; answered to the sender.</summary>
        private void Ping(IPEndPoint from, Message m)
        {
            this.server.SendUdp(from, new Message(MessageId.PONG));
        }

        private static Message Text(int id, string text)
        {
            Message m = new Message(id);
            myIO.writeString(text, m);
            return m;
        }
    }
}
