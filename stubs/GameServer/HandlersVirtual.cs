// Stand-in game server: the game against the virtual user. The player's client plays the virtual user's turns and
// rules on every shot; the server, once the tables seat the player against a virtual user (kept as an account of its
// own that nobody logs in as), keeps the game on the player's account, takes the report after
// each shot (msg 74: the balls each side potted count in its record), ends the game on the final report (msg 75: the
// stake goes to the winner, both records move, the player gets his money and record, then the outcome), and gives
// the profiles (msg 80) and keeps the friend (msg 90) the player asks for at the table. A player who left the game
// unfinished is seated in it again at his next login. All the answers go back to the datagram's sender.
using System;
using System.Net;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>
        /// The virtual user the tables seat is kept as an account of its own under its userid (below 0), made the first time,
        /// so that its record, its profile and the friendships with it last; it takes the identity chosen for this seating.
        /// </summary>
        private Account Keep(Account chosen)
        {
            Account v = this.server.Accounts.ById(chosen.userid);
            if (v == null)
            {
                v = this.server.Accounts.Create(chosen.login, chosen.nick, chosen.name);
                v.userid = chosen.userid;
            }
            v.name = chosen.name;
            v.xp = chosen.xp;
            v.shopstick = chosen.shopstick;
            this.server.Accounts.Save();
            return v;
        }

        /// <summary>The player is seated against the virtual user: the game is kept on his account, and counts in both records' totals from now.</summary>
        private void StartVirtual(GameTable t)
        {
            Account a = t.players[0], v = t.players[1];
            a.virtualgame = new VirtualGame { virtualid = v.userid, tourid = t.tourid, tableid = t.tableId, money = t.money };
            a.total++;
            v.total++;
            this.server.Accounts.Save();
        }

        /// <summary>PLAYWITHUSERVIRTUAL: the player's running game against the virtual user, the player first.</summary>
        private Message VirtualSeat(Account a)
        {
            VirtualGame g = a.virtualgame;
            Message m = new Message(MessageId.PLAYWITHUSERVIRTUAL);
            myIO.writeInt(g.tourid, m);
            myIO.writeInt(g.tableid, m);
            myIO.writeLong(g.money, m);
            myIO.writeBoolean(true, m);
            foreach (Account p in new[] { a, this.server.Accounts.ById(g.virtualid) })
            {
                int stick = 1;
                foreach (string item in p.shopstick.Split(':'))
                {
                    if (item.EndsWith("&1"))
                    {
                        stick = int.Parse(item.Split('&')[0]);
                    }
                }
                myIO.writeInt(p.userid, m);
                myIO.writeString(p.nick, m);
                myIO.writeString(p.name, m);
                myIO.writeLong(p.xp, m);
                myIO.writeInt(p.login, m);
                myIO.writeInt(stick, m);
                myIO.writeLong(p.vip, m);
            }
            return m;
        }

        /// <summary>The player's running game against the virtual user, or null.</summary>
        private VirtualGame Running(Account a)
        {
            return a != null && a.virtualgame != null && a.virtualgame.outcome == 0 ? a.virtualgame : null;
        }

        /// <summary>UDP 74: int userid, bool groups set, bool solids for the player, for the virtual user, bool each on the 8,
        /// 7 bools solids and 7 stripes left, bool the player shot, int balls potted, int both total clocks.</summary>
        private void VirtualInfo(IPEndPoint from, Message m)
        {
            Account a = this.server.Accounts.ById(myIO.readInt(m));
            for (int i = 0; i < 5; i++)
            {
                myIO.readBoolean(m);
            }
            bool[] left = new bool[14];
            for (int i = 0; i < 14; i++)
            {
                left[i] = myIO.readBoolean(m);
            }
            bool player = myIO.readBoolean(m);
            VirtualGame g = this.Running(a);
            if (g != null)
            {
                Account shooter = player ? a : this.server.Accounts.ById(g.virtualid);
                for (int i = 0; i < 14; i++)
                {
                    shooter.totalball += g.balls[i] && !left[i] ? 1 : 0;
                }
                g.balls = left;
                this.server.Accounts.Save();
            }
            Message reply = new Message(MessageId.DONEGOITIN74);
            myIO.writeByte(1, reply);
            this.server.SendUdp(from, reply);
        }

        /// <summary>UDP 75: int userid, byte outcome (1 the player shot and won, 2 shot and lost, 3 the virtual user shot
        /// and won, 4 shot and lost). Answered with the outcome (again, if the report comes twice), or 0 for no game.</summary>
        private void VirtualEnd(IPEndPoint from, Message m)
        {
            Account a = this.server.Accounts.ById(myIO.readInt(m));
            int outcome = myIO.readByte(m);
            VirtualGame g = this.Running(a);
            if (g != null && outcome >= 1 && outcome <= 4)
            {
                Account v = this.server.Accounts.ById(g.virtualid);
                bool won = outcome == 1 || outcome == 4;
                Account winner = won ? a : v, loser = won ? v : a;
                long stake = won ? g.money : Math.Min(g.money, a.moneys);
                winner.win++;
                winner.winconsec++;
                loser.winconsec = 0;
                winner.moneys += stake;
                loser.moneys -= stake;
                winner.moneyearn += stake;
                winner.bestmoney = Math.Max(winner.bestmoney, stake);
                Gain(winner, 100);
                Gain(loser, 30);
                this.Round(g.tourid, winner, loser);
                foreach (Account p in new[] { a, v })
                {
                    p.moneymax = Math.Max(p.moneymax, p.moneys);
                }
                g.outcome = outcome;
                this.Seated.Remove(a.userid);
                this.server.Accounts.Save();
                this.server.Log("virtual game over: " + winner.nick + " wins " + stake + " from " + loser.nick);
            }
            Message reply = new Message(MessageId.DONEQUITGAME);
            if (a != null && a.virtualgame != null && a.virtualgame.outcome != 0)
            {
                this.server.SendUdp(from, Money(a));
                Message r = new Message(MessageId.RECORD);
                myIO.writeInt(a.win, r);
                myIO.writeInt(a.total, r);
                myIO.writeInt(a.winconsec, r);
                foreach (long l in new[] { a.xp, a.totalball, a.bestmoney, a.moneyearn, a.moneymax })
                {
                    myIO.writeLong(l, r);
                }
                this.server.SendUdp(from, r);
                myIO.writeByte(a.virtualgame.outcome, reply);
            }
            else
            {
                myIO.writeByte(0, reply);
            }
            this.server.SendUdp(from, reply);
        }

        /// <summary>UDP 80: int userid, int the userid whose profile is asked for (the player's own or the opponent's).</summary>
        private void Profile(IPEndPoint from, Message m)
        {
            myIO.readInt(m);
            Account t = this.server.Accounts.ById(myIO.readInt(m));
            if (t == null)
            {
                return;
            }
            Message reply = new Message(MessageId.DONEPROFILE);
            myIO.writeInt(t.userid, reply);
            foreach (long l in new[] { t.moneymax, t.moneyearn, t.bestmoney, t.totalball, t.achievement })
            {
                myIO.writeLong(l, reply);
            }
            foreach (int i in new[] { t.win, t.total, t.winconsec, t.wintour, t.totaltour })
            {
                myIO.writeInt(i, reply);
            }
            myIO.writeLong(t.vip, reply);
            foreach (int i in t.numwin)
            {
                myIO.writeInt(i, reply);
            }
            this.server.SendUdp(from, reply);
        }

        /// <summary>UDP 90: int userid, byte 1 to add (0: already a friend), str the friend's nick, int the friend's userid.</summary>
        private void AddFriend(IPEndPoint from, Message m)
        {
            Account a = this.server.Accounts.ById(myIO.readInt(m));
            myIO.readByte(m);
            string nick = myIO.readString(m);
            Account f = this.server.Accounts.ById(myIO.readInt(m));
            string mess;
            if (a == null || f == null || f == a)
            {
                mess = nick + " cannot be added as a friend.";
            }
            else if (a.friends.Contains(f.userid))
            {
                mess = f.name + " is already your friend.";
            }
            else
            {
                a.friends.Add(f.userid);
                this.server.Accounts.Save();
                mess = f.name + " is now your friend.";
            }
            this.server.SendUdp(from, Text(MessageId.DONEADDFRIEND, mess));
        }
    }
}
