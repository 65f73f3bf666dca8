// Stand-in game server: the tables. A player asking for a game at a table (msg 102) takes the seat of the one waiting
// there, or waits: the idle players in the menu are invited (DONEMOIDAU; DONEMOIDAUTATTAY for the all-in table 7) and,
// after the wait setting, the virtual user takes the other seat. An accepted invitation (msg 120) holds the waiting
// player's table for the invited player, whose own request then takes the seat. Each seated player is told the score of
// the pair's all-in match (MATCHINFO), which ends when a side has won two rounds.
using System;
using System.Collections.Generic;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        private const int AllIn = 7;

        private const long AllInMinimum = 10000;

        private static readonly string[] VirtualNames = { "Alex Moore", "Mia Tran", "Leo Park", "Nora Silva", "Sam Kowalski", "Iris Novak" };

        /// <summary>The table each seated player is at; the end of its game (or the player's next request) frees the seat.</summary>
        public readonly Dictionary<int, GameTable> Seated = new Dictionary<int, GameTable>();

        private readonly List<Waiter> waiting = new List<Waiter>();

        private readonly Random random = new Random();

        private int lastTableId;

        private class Waiter
        {
            public Account a;

            public int tourid;

            /// <summary>The userid of the invited player the seat is held for; 0 when it is free.</summary>
            public int heldFor;

            /// <summary>Counts the waits started, so that only the last one's end seats the virtual user.</summary>
            public int wait;
        }

        /// <summary>Msg 102: int tourid.</summary>
        private void FindGame(Conn c, Message m)
        {
            int tourid = myIO.readInt(m);
            Account a = this.server.Accounts.ById(c.userid);
            if (a == null)
            {
                return;
            }
            this.waiting.RemoveAll(x => x.a == a);
            this.Seated.Remove(a.userid);
            Waiter w = this.waiting.Find(x => x.tourid == tourid && x.heldFor == a.userid)
                ?? this.waiting.Find(x => x.tourid == tourid && x.heldFor == 0 && this.server.Online.ContainsKey(x.a.userid));
            if (w != null)
            {
                this.waiting.Remove(w);
                this.Seat(tourid, w.a, a);
                return;
            }
            w = new Waiter { a = a, tourid = tourid };
            this.waiting.Add(w);
            this.server.Log(a.nick + " waits at table " + tourid);
            this.Wait(w);
            Message invite = new Message(tourid == AllIn ? MessageId.DONEMOIDAUTATTAY : MessageId.DONEMOIDAU);
            if (tourid != AllIn)
            {
                myIO.writeString(a.nick, invite);
                myIO.writeString(a.name, invite);
                myIO.writeInt(tourid, invite);
            }
            foreach (Conn idle in this.server.Online.Values)
            {
                Account b = this.server.Accounts.ById(idle.userid);
                if (b != a && !this.away.Contains(idle) && !this.Seated.ContainsKey(b.userid) && !this.waiting.Exists(x => x.a == b) && b.moneys >= Minimum(tourid))
                {
                    idle.Send(invite);
                }
            }
        }

        /// <summary>Msg 120: int tourid, str the waiting player's nick, str his name.</summary>
        private void AcceptInvite(Conn c, Message m)
        {
            int tourid = myIO.readInt(m);
            string nick = myIO.readString(m);
            Account a = this.server.Accounts.ById(c.userid);
            Waiter w = this.waiting.Find(x => x.tourid == tourid && x.a.nick == nick && x.heldFor == 0);
            if (a == null || w == null || a.moneys < Minimum(tourid))
            {
                c.Send(Text(MessageId.EXCEPTIONDAU, w == null ? nick + " is no longer waiting." : "You do not have enough money for this table."));
                return;
            }
            w.heldFor = a.userid;
            this.Wait(w);
            Message reply = new Message(MessageId.DONEDAU);
            myIO.writeInt(tourid, reply);
            c.Send(reply);
        }

        private static long Minimum(int tourid)
        {
            return tourid == AllIn ? AllInMinimum : Stakes[tourid];
        }

        /// <summary>Starts the wait; at its end the virtual user takes the other seat, unless the player was seated or waits anew.</summary>
        private void Wait(Waiter w)
        {
            int wait = ++w.wait;
            this.server.Later(this.server.Settings.VirtualWait, () =>
            {
                if (w.wait == wait && this.waiting.Remove(w))
                {
                    this.Seat(w.tourid, w.a, this.VirtualUser(w.a, w.tourid));
                }
            });
        }

        /// <summary>An opponent of about the player's level: a name, experience and a cue (ids 1..4) of the server's choosing;
        /// at the all-in table, the one of the player's match under way there.</summary>
        private Account VirtualUser(Account a, int tourid)
        {
            int i = this.random.Next(VirtualNames.Length);
            if (a.nick == "vu" + (i + 1))
            {
                i = (i + 1) % VirtualNames.Length;
            }
            foreach (string o in a.rounds.Keys)
            {
                if (tourid == AllIn && int.Parse(o) < 0)
                {
                    i = -1 - int.Parse(o);
                }
            }
            return this.Keep(new Account
            {
                userid = -1 - i, nick = "vu" + (i + 1), name = VirtualNames[i], login = 1,
                xp = a.xp / 2 + this.random.Next((int)Math.Min(a.xp + 1000, int.MaxValue)), shopstick = this.random.Next(1, 5) + "&1",
            });
        }

        /// <summary>Seats the two at a new table and tells the players (the virtual user has no connection); one breaks, drawn by lot.</summary>
        private void Seat(int tourid, Account host, Account guest)
        {
            GameTable t = new GameTable
            {
                tableId = ++this.lastTableId, tourid = tourid, virtualuser = guest.userid < 0, breaker = this.random.Next(1, 3),
                money = tourid == AllIn ? Math.Min(host.moneys, guest.userid < 0 ? host.moneys : guest.moneys) : Stakes[tourid],
            };
            t.players[0] = host;
            t.players[1] = guest;
            if (t.virtualuser)
            {
                this.StartVirtual(t);
            }
            else
            {
                this.Begin(new Match(host, guest, t.tableId, tourid, t.money, t.breaker - 1));
            }
            this.server.Log("table " + t.tableId + " at " + tourid + ": " + host.nick + " and " + guest.nick);
            for (int seat = 1; seat <= 2; seat++)
            {
                Conn c;
                if (this.server.Online.TryGetValue(t.players[seat - 1].userid, out c))
                {
                    this.Seated[t.players[seat - 1].userid] = t;
                    c.Send(MatchInfo(tourid, t.players[seat - 1], t.players[2 - seat]));
                    c.Send(StartGame(t, seat));
                }
            }
        }

        /// <summary>MATCHINFO for the player against the other: "nick:a:b" with the rounds each has won of their all-in match, then a and b; 0:0 at the other tables.</summary>
        private static Message MatchInfo(int tourid, Account p, Account o)
        {
            int a = tourid == AllIn ? Rounds(p, o) : 0, b = tourid == AllIn ? Rounds(o, p) : 0;
            return Msg(MessageId.MATCHINFO, p.nick + ":" + a + ":" + b, a, b);
        }

        private static int Rounds(Account p, Account o)
        {
            int n;
            return p.rounds.TryGetValue(o.userid.ToString(), out n) ? n : 0;
        }

        /// <summary>The winner of a game at the all-in table takes a round of the pair's match; two end it.</summary>
        private void Round(int tourid, Account win, Account lose)
        {
            if (tourid != AllIn)
            {
                return;
            }
            string w = win.userid.ToString(), l = lose.userid.ToString();
            win.rounds[l] = Rounds(win, lose) + 1;
            lose.rounds[w] = Rounds(lose, win);
            this.server.Log("all-in match " + win.nick + " " + win.rounds[l] + " : " + lose.rounds[w] + " " + lose.nick);
            if (win.rounds[l] == 2)
            {
                win.rounds.Remove(l);
                lose.rounds.Remove(w);
            }
        }

        /// <summary>The players waiting (still online) and seated at each table 0..7, as the login answer counts them.</summary>
        private int[] TablePlayers()
        {
            int[] n = new int[AllIn + 1];
            foreach (Waiter w in this.waiting.FindAll(x => this.server.Online.ContainsKey(x.a.userid)))
            {
                n[w.tourid]++;
            }
            foreach (GameTable t in this.Seated.Values)
            {
                n[t.tourid]++;
            }
            return n;
        }

        private static Message StartGame(GameTable t, int seat)
        {
            Message m = new Message(MessageId.DONEFINDPLAYER);
            myIO.writeInt(t.tourid, m);
            myIO.writeInt(t.tableId, m);
            myIO.writeLong(t.money, m);
            myIO.writeBoolean(true, m);
            myIO.writeBoolean(t.virtualuser, m);
            myIO.writeInt(seat, m);
            myIO.writeBoolean(t.breaker == seat, m);
            foreach (Account p in t.players)
            {
                myIO.writeInt(p.userid, m);
                myIO.writeString(p.nick, m);
                myIO.writeString(p.name, m);
                myIO.writeLong(p.xp, m);
                myIO.writeInt(p.login, m);
                myIO.writeInt(int.Parse((Array.Find(p.shopstick.Split(':'), s => s.EndsWith("&1")) ?? "1").Split('&')[0]), m);
                myIO.writeLong(p.vip, m);
            }
            return m;
        }
    }
}
