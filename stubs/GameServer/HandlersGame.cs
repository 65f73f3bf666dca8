// Stand-in game server: the online game between two players (Match). The shooter's shot (msg 100) goes to the other
// player (SHOOTBALL), who replays it; both report the shot (msg 22, then msg 8), and once every player there has
// reported, the shooter's report is ruled on and both are answered (DONEAFTERSHOT); a player whose report disagrees gets
// the shooter's balls (DONECHINHBONG, again until his msg 10 says they were set). The server keeps the turn clock
// (DONEENDTIMELINE; DONEXULY6TIMELINE after six turns in a row without a shot, which ends the game) and the total clocks
// (the end of one ends the game: DONEREQENDGAME), echoes the pocket call (msg 101 -> CALLHOLE), and ends the game for a
// player who leaves (msg 10 "True" or a dropped connection) and is not back within the grace (DONEXINTHUA with his
// nick). At the end the stake moves (not after six idle turns) and both records change (MONEY, RECORD; each level gained
// brings a diamond), and at the all-in table the winner takes a round of the match; an award on the way counts in the
// record (msg 49). A player who logs in during his game is taken back into it (MATCHINFO, DONEVAOLAI, GAMECOUNT, then
// DONERECONNECTSTARTGAME, or its case 2 while the balls are racked).
// The game's messages go to the players' connections, which outlast their datagram sockets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>The game each seated player is in.</summary>
        private readonly Dictionary<int, Match> games = new Dictionary<int, Match>();

        /// <summary>Starts the game of two seated players, which counts in both records' totals from now: the breaker's turn opens.</summary>
        private void Begin(Match g)
        {
            foreach (Account a in g.p)
            {
                this.games[a.userid] = g;
                a.total++;
            }
            this.server.Accounts.Save();
            this.Open(g);
        }

        /// <summary>The game of the sender of a game message (who is there again), and his seat.</summary>
        private Match Playing(Message m, out int seat)
        {
            int userid = myIO.readInt(m);
            Match g;
            seat = 0;
            if (!this.games.TryGetValue(userid, out g))
            {
                return null;
            }
            seat = g.Seat(userid);
            g.gone[seat] = null;
            return g;
        }

        /// <summary>UDP 100: i userid, i turnnum, d dx, dy, dz, hitx, hity, power, cuex, cuey: the shooter's shot, relayed.</summary>
        private void Shot(IPEndPoint from, Message m)
        {
            int s;
            Match g = this.Playing(m, out s);
            if (g == null || s != g.turn || g.shot != null || myIO.readInt(m) != g.turnnum)
            {
                return;
            }
            g.shot = new double[8];
            for (int i = 0; i < 8; i++)
            {
                g.shot[i] = myIO.readDouble(m);
            }
            this.Spend(g);
            g.hitnum++;
            g.idle = 0;
            g.reports = new Match.Report[2];
            this.Send(g, 1 - s, Msg(MessageId.SHOOTBALL, g.turnnum, Array.ConvertAll(g.shot, d => (object)d)));
        }

        /// <summary>UDP 101: i userid, i turnnum, i hole: the shooter's pocket call, echoed to both.</summary>
        private void PocketCall(IPEndPoint from, Message m)
        {
            int s;
            Match g = this.Playing(m, out s);
            if (g != null && s == g.turn && g.shot == null && myIO.readInt(m) == g.turnnum)
            {
                g.hole = myIO.readInt(m);
                this.SendBoth(g, Msg(MessageId.CALLHOLE, g.turnnum, g.hole));
            }
        }

        /// <summary>UDP 22 before each report: i userid, the table, the counters and the values the game echoes; it tells the player is there.</summary>
        private void PreShot(IPEndPoint from, Message m)
        {
            int s;
            this.Playing(m, out s);
        }

        /// <summary>UDP 8: i userid, i hitnum, i turnnum, bool isshootable, the report (Match.Report).</summary>
        private void EndShot(IPEndPoint from, Message m)
        {
            int s;
            Match g = this.Playing(m, out s);
            myIO.readInt(m);
            if (g != null && g.shot != null && myIO.readInt(m) == g.turnnum)
            {
                myIO.readBoolean(m);
                g.reports[s] = Match.Report.Read(m);
                this.Rule(g);
            }
        }

        /// <summary>UDP 10: i userid, i turnnum, b what differed: the player's balls were set as sent.</summary>
        private void Corrected(IPEndPoint from, Message m)
        {
            int s;
            Match g = this.Playing(m, out s);
            if (g != null && g.correcting == s && myIO.readInt(m) == g.turnnum)
            {
                g.correcting = -1;
            }
        }

        /// <summary>UDP 49: i userid, b award (StatusOfThanhTich 0..6): the player's record counts it.</summary>
        private void Award(IPEndPoint from, Message m)
        {
            Account a = this.server.Accounts.ById(myIO.readInt(m));
            switch (a == null ? -1 : myIO.readByte(m))
            {
                case 0: a.danhghepbi++; break;
                case 1: a.danhgotbi++; break;
                case 2: a.danhhoibang++; break;
                case 3: a.numballinhit2++; break;
                case 4: a.numballinhit3++; break;
                case 5: a.numballinhit4++; break;
                case 6: a.numballinturn8++; break;
                default: return;
            }
            this.server.Accounts.Save();
        }

        /// <summary>Rules on the shot under way once every player there has reported it: on the shooter's report, else the other's.</summary>
        private void Rule(Match g)
        {
            for (int s = 0; s < 2; s++)
            {
                if (g.shot == null || g.reports[s] == null && g.gone[s] == null)
                {
                    return;
                }
            }
            int watcher = 1 - g.turn;
            Match.Report r = g.reports[g.turn] ?? g.reports[watcher];
            bool differs = g.reports[g.turn] != null && g.reports[watcher] != null && g.reports[watcher].Differs(r);
            int[] c = g.Rule(r);
            g.p[1 - watcher].totalball += Array.FindAll(r.bih, b => b != 0).Length;
            if (c[4] >= 0)
            {
                this.Finish(g, c[4], false);
            }
            this.SendBoth(g, Msg(MessageId.DONEAFTERSHOT, c[0], c[1], g.rule.getshottype(), g.eg[0], g.eg[1], c[2], c[3], g.vn, g.turnnum, (byte)g.clock[0], (byte)g.clock[1]));
            if (!g.over)
            {
                this.Open(g);
                if (differs)
                {
                    g.correcting = watcher;
                    this.Correct(g, watcher, g.turnnum);
                }
            }
        }

        /// <summary>Sends a player the balls as the ruling left them, every half second until he says they are set.</summary>
        private void Correct(Match g, int s, int turnnum)
        {
            if (g.over || g.correcting != s || g.turnnum != turnnum)
            {
                return;
            }
            Match.Report r = g.last;
            this.Send(g, s, Msg(MessageId.DONECHINHBONG, turnnum, Array.ConvertAll(r.x, v => v * 0.0000001), Array.ConvertAll(r.y, v => v * 0.0000001), Array.ConvertAll(r.ingame, b => b ? 1 : 0)));
            this.server.Later(0.5, () => this.Correct(g, s, turnnum));
        }

        /// <summary>Opens the turn of the seat on turn: it runs out after the turn's time, or sooner at the end of the player's total clock.</summary>
        private void Open(Match g)
        {
            g.opened = DateTime.UtcNow;
            g.hole = -1;
            g.reports = new Match.Report[2];
            int turnnum = g.turnnum;
            this.server.Later(Math.Min(this.server.Settings.TurnSeconds, g.clock[g.turn]), () =>
            {
                if (!g.over && g.turnnum == turnnum && g.shot == null)
                {
                    this.RunOut(g);
                }
            });
        }

        /// <summary>The time since the turn opened comes off the total clock of the player on turn.</summary>
        private void Spend(Match g)
        {
            g.clock[g.turn] = Math.Max(0, g.clock[g.turn] - (int)Math.Round((DateTime.UtcNow - g.opened).TotalSeconds));
        }

        /// <summary>The turn ran out: the other player's turn, with the cue ball in hand behind the head string; the sixth in a row ends the game, and so does the end of the total clock.</summary>
        private void RunOut(Match g)
        {
            this.Spend(g);
            int s = g.turn;
            if (g.clock[s] == 0)
            {
                this.Finish(g, 1 - s, false);
                this.Send(g, s, Msg(MessageId.DONEREQENDGAME, false));
                this.Send(g, 1 - s, Msg(MessageId.DONEREQENDGAME, true));
                return;
            }
            g.turnnum++;
            g.turn = 1 - s;
            g.firstmove = StatusOfEightBallTimeLine.ALWAYS_TIMELINE;
            if (++g.idle == 6)
            {
                this.Finish(g, -1, false);
                this.SendBoth(g, Msg(MessageId.DONEXULY6TIMELINE, (byte)g.idle));
                return;
            }
            this.SendBoth(g, Msg(MessageId.DONEENDTIMELINE, StatusOfCodeAction.END_TURN_INTIMELINE, g.turnnum, (byte)g.clock[0], (byte)g.clock[1]));
            this.Open(g);
        }

        /// <summary>
        /// A seated player left the app (msg 10 "True") or his connection dropped: a shot waiting for his report is ruled
        /// without it, and he loses the game unless he is back (a game message, or a login) within the grace.
        /// </summary>
        internal void Leave(int userid)
        {
            Match g;
            if (!this.games.TryGetValue(userid, out g) || g.gone[g.Seat(userid)] != null)
            {
                return;
            }
            int s = g.Seat(userid);
            DateTime left = DateTime.UtcNow;
            g.gone[s] = left;
            this.server.Log(g.p[s].nick + " left table " + g.tableId);
            this.server.Later(this.server.Settings.Grace, () =>
            {
                if (!g.over && g.gone[s] == left)
                {
                    this.Finish(g, 1 - s, true);
                    this.SendBoth(g, Msg(MessageId.DONEXINTHUA, g.p[s].nick));
                }
            });
            this.Rule(g);
        }

        /// <summary>The end (winner's seat, -1 for none): the seats are free, the stake goes from the loser to the winner, both records change and each player is told (MONEY, RECORD).</summary>
        private void Finish(Match g, int w, bool left)
        {
            g.over = true;
            foreach (Account a in g.p)
            {
                this.games.Remove(a.userid);
                this.Seated.Remove(a.userid);
            }
            if (w >= 0)
            {
                Account win = g.p[w], lose = g.p[1 - w];
                long stake = Math.Min(g.money, lose.moneys);
                lose.moneys -= stake;
                lose.winconsec = 0;
                lose.giveup += left ? 1 : 0;
                Gain(lose, 30);
                win.moneys += stake;
                win.win++;
                win.winconsec++;
                Gain(win, 100);
                win.bestmoney = Math.Max(win.bestmoney, stake);
                win.moneyearn += stake;
                win.moneymax = Math.Max(win.moneymax, win.moneys);
                this.Round(g.tourid, win, lose);
            }
            for (int s = 0; s < 2; s++)
            {
                Account a = g.p[s];
                this.Send(g, s, Money(a));
                this.Send(g, s, Msg(MessageId.RECORD, a.win, a.total, a.winconsec, a.xp, a.totalball, a.bestmoney, a.moneyearn, a.moneymax));
            }
            this.server.Accounts.Save();
            this.server.Log("game at table " + g.tableId + (w < 0 ? " ended with no winner" : " won by " + g.p[w].nick));
        }

        /// <summary>A game's experience: each level it takes the player up brings him one diamond (the level-up dialog's reward).</summary>
        private static void Gain(Account a, long xp)
        {
            a.jewel += Level(a.xp + xp) - Level(a.xp);
            a.xp += xp;
        }

        /// <summary>The level of that much experience, as the game's Player.getLevel works it out.</summary>
        private static int Level(long xp)
        {
            int level = 1;
            for (long max = 1000; xp > max; max = (level * 5 + level * (level + 1) / 2 - 1) * 200L)
            {
                level++;
            }
            return level;
        }

        /// <summary>At login: a player whose game is under way goes back into it; false when he has none.</summary>
        private bool Rejoin(Conn c, Account a)
        {
            Match g;
            if (!this.games.TryGetValue(a.userid, out g))
            {
                return false;
            }
            int s = g.Seat(a.userid);
            g.gone[s] = null;
            c.Send(MatchInfo(g.tourid, a, g.p[1 - s]));
            c.Send(new Message(MessageId.DONEVAOLAI));
            c.Send(Msg(MessageId.GAMECOUNT, g.turnnum, g.hitnum - (g.shot != null ? 1 : 0), (byte)g.clock[0], (byte)g.clock[1]));
            c.Send(this.Resume(g, s));
            return true;
        }

        /// <summary>
        /// The game as the seat finds it again: DONERECONNECTSTARTGAME with the balls as the last ruling left them, or its
        /// case 2 before the first ruling (the balls racked). The nicks are the host's and the player's own, then both names
        /// and the stake; the cue ball in hand is the player's when on turn, else the opponent's; a shot under way comes too.
        /// </summary>
        private Message Resume(Match g, int s)
        {
            Match.Report r = g.last;
            int fm = g.turn == s ? g.firstmove : 0, fmadv = g.turn == s ? 0 : g.firstmove;
            double timeline = 5 * Math.Max(0, this.server.Settings.TurnSeconds - (DateTime.UtcNow - g.opened).TotalSeconds);
            object[] head = { g.p[0].nick, g.p[s].nick, g.p[0].name, g.p[1].name, g.money.ToString(), g.turn == s, g.shot == null, s + 1, timeline };
            object[] hand = { fm != 0, fm, fmadv != 0, fmadv };
            List<object> table = new List<object> { g.tourid, g.tableId, g.money, true };
            foreach (Account a in g.p)
            {
                table.AddRange(new object[] { a.userid, a.nick, a.name, a.xp, a.login, Stick(a) });
            }
            object[] shot = { g.shot != null ? 1 : 0, Array.ConvertAll(g.shot ?? new double[8], d => (object)d) };
            if (r == null)
            {
                return Msg(MessageId.DONERECONNECTSTARTGAMECASE2, head, g.shot != null, hand, table.ToArray(), shot, new int[0], new double[0], g.p[0].vip, g.p[1].vip);
            }
            int[] bih = new int[Math.Max(6, r.n)];
            Array.Copy(r.bih, bih, r.n);
            return Msg(MessageId.DONERECONNECTSTARTGAME, head, Array.ConvertAll(r.x, v => v * 0.0000001), Array.ConvertAll(r.y, v => v * 0.0000001),
                Array.ConvertAll(r.ingame, b => b ? 1 : 0), g.rule.getsmallballcol(), g.rule.getbigballcol(), hand, r.n, bih,
                g.grouped && !g.hostsolids, g.grouped && g.hostsolids, g.eg[0], g.eg[1], g.grouped, r.first, r.firstwall, r.newbih, r.ball0, r.b8, r.nwall,
                r.small, r.big, r.sel, r.selbig, r.selsmall, table.ToArray(), shot, g.hole, false, g.p[0].vip, g.p[1].vip);
        }

        /// <summary>The id of the cue in use ("id&amp;1" in shopstick).</summary>
        private static int Stick(Account a)
        {
            string s = Array.Find(a.shopstick.Split(':'), x => x.EndsWith("&1"));
            return s == null ? 1 : int.Parse(s.Split('&')[0]);
        }

        private void Send(Match g, int seat, Message m)
        {
            Conn c;
            if (this.server.Online.TryGetValue(g.p[seat].userid, out c))
            {
                c.Send(m);
            }
        }

        private void SendBoth(Match g, Message m)
        {
            this.Send(g, 0, m);
            this.Send(g, 1, m);
        }

        /// <summary>A message of the values in order (nested object arrays spread out; int[], double[] and bool[] as arrays).</summary>
        private static Message Msg(int id, params object[] values)
        {
            Message m = new Message(id);
            Write(values, m);
            return m;
        }

        private static void Write(IEnumerable values, Message m)
        {
            foreach (object v in values)
            {
                if (v is object[])
                {
                    Write((object[])v, m);
                    continue;
                }
                if (v is Array)
                {
                    myIO.writeShort(((Array)v).Length, m);
                }
                foreach (object x in v is Array ? (IEnumerable)v : new[] { v })
                {
                    if (x is int) myIO.writeInt((int)x, m);
                    else if (x is long) myIO.writeLong((long)x, m);
                    else if (x is bool) myIO.writeBoolean((bool)x, m);
                    else if (x is byte) myIO.writeByte((byte)x, m);
                    else if (x is double) myIO.writeDouble((double)x, m);
                    else myIO.writeString((string)x, m);
                }
            }
        }
    }
}
