// Stand-in game server: the menu — hourly free gold (msg 95), rewards (msg 68) with the daily login reward, the
// Facebook invite bonus (msg 85), the player leaving the app (msg 10) and coming back, and the operator's
// tournament invitation and maintenance notice. A money change goes out as MONEY before the reply.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>The connections whose player has left the app (msg 10) and not come back.</summary>
        private readonly HashSet<Conn> away = new HashSet<Conn>();

        /// <summary>On the first login of a day the account gets the day's reward (its id is the day's number).</summary>
        private void DailyReward(Account a)
        {
            int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
            if (a.lastLoginDay != today)
            {
                a.lastLoginDay = today;
                a.rewards.Add(new Reward { id = today, money = 1000, jewel = 1, title = "Daily login reward", idimage = "thuong_dangnhap" });
                this.server.Accounts.Save();
            }
        }

        /// <summary>Msg 95: byte 1. 500 x (VIP tier + 1) gold once an hour; DONEFREEGOLD id 1 given, 0 refused.</summary>
        private void FreeGold(Conn c, Message m)
        {
            Account a = this.server.Accounts.ById(c.userid);
            if (a == null)
            {
                return;
            }
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long wait = a.lastFreeGold + 3600 - now;
            Message reply = new Message(MessageId.DONEFREEGOLD);
            if (wait > 0)
            {
                myIO.writeInt(0, reply);
                myIO.writeString("The free gold comes once an hour: " + (wait + 59) / 60 + " min to go.", reply);
            }
            else
            {
                long gold = 500L * (VipTier(a.vip) + 1);
                a.lastFreeGold = now;
                a.moneys += gold;
                this.server.Accounts.Save();
                c.Send(Money(a));
                myIO.writeInt(1, reply);
                myIO.writeString("You got " + gold + " free gold.", reply);
            }
            c.Send(reply);
        }

        /// <summary>Msg 68: int reward id, long money, long jewel (the server's own amounts are given).</summary>
        private void ClaimReward(Conn c, Message m)
        {
            int id = myIO.readInt(m);
            Account a = this.server.Accounts.ById(c.userid);
            Reward r = a == null ? null : a.rewards.Find(x => x.id == id);
            if (r == null)
            {
                c.Send(Text(MessageId.EXCEPTIONNHANTHUONG, "This reward is no longer there."));
                return;
            }
            a.rewards.Remove(r);
            a.moneys += r.money;
            a.jewel += r.jewel;
            this.server.Accounts.Save();
            c.Send(Money(a));
            c.Send(new Message(MessageId.DONENHANTHUONG));
        }

        /// <summary>Msg 85: byte tier (1, 5, 10, 20, 30 by the number of friends invited); the bonus is 100 gold a tier step.</summary>
        private void FbInvite(Conn c, Message m)
        {
            int tier = myIO.readByte(m);
            Account a = this.server.Accounts.ById(c.userid);
            if (a != null)
            {
                a.moneys += 100L * tier;
                this.server.Accounts.Save();
                Message reply = new Message(MessageId.INVITEBONUS);
                myIO.writeLong(a.moneys, reply);
                c.Send(reply);
            }
        }

        /// <summary>TCP msg 10: str "True" when the player leaves the app: answered, and the player is away until
        /// its next keep-alive (or a "False"), which brings the reconnect notice.</summary>
        private void OutHome(Conn c, Message m)
        {
            bool og = myIO.readString(m) == "True";
            c.Send(Bool(MessageId.DONEOUTHOME, og));
            if (!og)
            {
                this.KeepAlive(c, m);
            }
            else if (this.away.Add(c))
            {
                this.Leave(c.userid);
                this.server.Log("away " + c.userid);
                c.Send(Bool(MessageId.DONEDISCONNECT, true));
            }
        }

        /// <summary>TCP 105: byte 1.</summary>
        private void KeepAlive(Conn c, Message m)
        {
            if (this.away.Remove(c))
            {
                this.server.Log("back " + c.userid);
                c.Send(Bool(MessageId.DONERECONNECT, true));
            }
        }

        /// <summary>An operator's line: "tour STYLE MONEY TOURID" (style 0 gold qualifying, 1 diamond final) invites every
        /// player online; "maintenance MINUTES" announces maintenance to them. False for anything else.</summary>
        internal bool Operator(string line)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            long[] n = new long[w.Length];
            for (int i = 1; i < w.Length; i++)
            {
                if (!long.TryParse(w[i], out n[i]))
                {
                    return false;
                }
            }
            Message m;
            if (w.Length == 4 && w[0] == "tour")
            {
                m = new Message(MessageId.DONEMOIDAUTOUR);
                myIO.writeByte((int)n[1], m);
                myIO.writeLong(n[2], m);
                myIO.writeInt((int)n[3], m);
            }
            else if (w.Length == 2 && w[0] == "maintenance")
            {
                m = new Message(MessageId.BAOTRI);
                myIO.writeInt(1, m);
                myIO.writeInt((int)n[1], m);
            }
            else
            {
                return false;
            }
            foreach (Conn c in this.server.Online.Values)
            {
                c.Send(m);
            }
            this.server.Log(w[0] + " sent to " + this.server.Online.Count + " player(s)");
            return true;
        }

        private static Message Money(Account a)
        {
            Message m = new Message(MessageId.MONEY);
            myIO.writeLong(a.moneys, m);
            myIO.writeLong(a.jewel, m);
            return m;
        }

        private static Message Bool(int id, bool b)
        {
            Message m = new Message(id);
            myIO.writeBoolean(b, m);
            return m;
        }
    }
}
