// Stand-in game server: one online game between two players, and the ruling on each shot with the game's own rule
// class (OfflineVirUserEightBallGameRule, linked from src). Seat 0 is the host (player 1), seat 1 the guest: the clocks,
// the eight-ball flags and the two codes of a ruling are in that order.
using System;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public class Match
    {
        public readonly Account[] p;

        public readonly int tableId;

        public readonly int tourid;

        /// <summary>The stake.</summary>
        public readonly long money;

        /// <summary>The seat on turn.</summary>
        public int turn;

        /// <summary>The turn number (one up per ruling or turn run out), the shots taken, the rulings made (vn), the turns in a row run out.</summary>
        public int turnnum, hitnum, vn, idle;

        /// <summary>The pocket called for this turn (1..6), -1 for none.</summary>
        public int hole = -1;

        /// <summary>Each seat's total clock (s).</summary>
        public readonly int[] clock = { 180, 180 };

        public readonly OfflineVirUserEightBallGameRule rule = new OfflineVirUserEightBallGameRule(EightBallShotType.FIRST_SHOT);

        /// <summary>The groups are set, and the host's are the solids; each seat is on the 8.</summary>
        public bool grouped, hostsolids;

        public readonly bool[] eg = new bool[2];

        /// <summary>The cue ball in hand the seat on turn starts with (StatusOfEightBallTimeLine).</summary>
        public int firstmove = StatusOfEightBallTimeLine.ALWAYS_TIMELINE;

        /// <summary>When the open turn began; the shot under way (dx, dy, dz, hitx, hity, power, cuex, cuey), null between shots.</summary>
        public DateTime opened;

        public double[] shot;

        /// <summary>Each seat's report of the shot under way; the report last ruled on (the balls as they lie).</summary>
        public Report[] reports = new Report[2];

        public Report last;

        /// <summary>When each seat left (paused or dropped); null while it is there.</summary>
        public readonly DateTime?[] gone = new DateTime?[2];

        /// <summary>The seat a pending correction of the balls is for, -1 for none.</summary>
        public int correcting = -1;

        public bool over;

        public Match(Account host, Account guest, int tableId, int tourid, long money, int breaker)
        {
            this.p = new[] { host, guest };
            this.tableId = tableId;
            this.tourid = tourid;
            this.money = money;
            this.turn = breaker;
        }

        public int Seat(int userid)
        {
            return this.p[0].userid == userid ? 0 : 1;
        }

        /// <summary>The group of the seat: true for the solids (1..7).</summary>
        public bool Solids(int seat)
        {
            return this.grouped && this.hostsolids == (seat == 0);
        }

        /// <summary>
        /// Rules on the shot of the seat on turn from a report, as the game against the virtual user does on its client:
        /// the decision and the action of the rule class, then the stage (the break once over, the groups settled by a
        /// legal pocket of one group on the open table, a seat on the 8 once its group is down). Returns the host's and
        /// the guest's codes (StatusOfCodeAction; they differ only at the end: FOLD_TIMELINE the winner, FOLD_FOR_YOU the
        /// loser), the decision and the stage ruled in; the turn and the cue ball in hand move on, and the winner's seat
        /// is returned last (-1 while the game goes on).
        /// </summary>
        public int[] Rule(Report r)
        {
            int k = this.turn;
            this.rule.setAllParas(r.first, r.firstwall, r.newbih, r.ball0, r.n, r.b8, r.bih, r.nwall, r.small, r.big);
            int ost = this.rule.getshottype();
            int dec = this.rule.getDecision(this.eg[k], this.Solids(k));
            int ac = this.rule.getActionAfterDecision(dec, this.eg[k]);
            if (ost == EightBallShotType.SHOT_BALL_HAS_SPEC)
            {
                for (int s = 0; s < 2; s++)
                {
                    this.eg[s] |= !Array.Exists(this.Solids(s) ? this.rule.getsmallballcol() : this.rule.getbigballcol(), b => b);
                }
            }
            else if (ost == EightBallShotType.SHOT_BALL_NOT_SPEC && ac == 1 && r.n > 0 && (Array.TrueForAll(r.bih, b => b < 8) || Array.TrueForAll(r.bih, b => b > 8)))
            {
                this.rule.changeShotType();
                this.grouped = true;
                this.hostsolids = r.bih[0] < 8 == (k == 0);
                ac = this.hostsolids ? StatusOfCodeAction.START_TURN_SELECT_BALL : StatusOfCodeAction.START_TURN_SELECT_BALL_INZONE;
            }
            else if (ost == EightBallShotType.FIRST_SHOT)
            {
                this.rule.changeShotType();
            }
            if (ac == 2)
            {
                ac = r.ball0 ? StatusOfCodeAction.FOLD_INTIMELINE_CUECOLLECTION : StatusOfCodeAction.FOLD_INTIMELINE;
            }
            this.turnnum++;
            this.vn++;
            this.last = r;
            this.shot = null;
            if (ac == StatusOfCodeAction.FOLD_TIMELINE || ac == StatusOfCodeAction.FOLD_FOR_YOU)
            {
                int w = ac == StatusOfCodeAction.FOLD_TIMELINE ? k : 1 - k;
                return new[] { Result(w, 0), Result(w, 1), dec, ost, w };
            }
            if (ac != 1 && ac != 5 && ac != StatusOfCodeAction.START_TURN_SELECT_BALL && ac != StatusOfCodeAction.START_TURN_SELECT_BALL_INZONE)
            {
                this.turn = 1 - k;
            }
            this.firstmove = ac == StatusOfCodeAction.END_TURN_INTIMELINE ? StatusOfEightBallTimeLine.ALWAYS_TIMELINE
                : ac == StatusOfCodeAction.FOLL_AFTER_FOLD_INTIMELINE_INROUND || ac >= StatusOfCodeAction.FOLD_INTIMELINE_CUECOLLECTION ? StatusOfEightBallTimeLine.TIME_OUT_OF_AFTERSHOT
                : StatusOfEightBallTimeLine.STATUS_NOTHING;
            return new[] { ac, ac, dec, ost, -1 };
        }

        private static int Result(int winner, int seat)
        {
            return winner == seat ? StatusOfCodeAction.FOLD_TIMELINE : StatusOfCodeAction.FOLD_FOR_YOU;
        }

        /// <summary>A player's report of a shot (msg 8 after its userid, hitnum, turnnum and isshootable): the shot's facts and where the balls came to rest (metres x 1e7).</summary>
        public class Report
        {
            public int first, n, nwall;

            public bool firstwall, newbih, ball0, b8, small, big, sel, selbig, selsmall;

            public int[] bih = new int[0], x = new int[16], y = new int[16];

            public bool[] ingame = new bool[16];

            public static Report Read(Message m)
            {
                Report r = new Report();
                myIO.readInt(m);
                r.first = myIO.readInt(m);
                r.firstwall = myIO.readBoolean(m);
                r.newbih = myIO.readBoolean(m);
                r.ball0 = myIO.readBoolean(m);
                r.n = myIO.readInt(m);
                r.b8 = myIO.readBoolean(m);
                r.nwall = myIO.readInt(m);
                r.small = myIO.readBoolean(m);
                r.big = myIO.readBoolean(m);
                r.sel = myIO.readBoolean(m);
                r.selbig = myIO.readBoolean(m);
                r.selsmall = myIO.readBoolean(m);
                myIO.readByte(m);
                r.bih = new int[r.n];
                for (int i = 0; i < r.n; i++)
                {
                    r.bih[i] = myIO.readInt(m);
                }
                for (int i = 0; i < 48; i++)
                {
                    if (i < 32)
                    {
                        (i < 16 ? r.x : r.y)[i % 16] = myIO.readInt(m);
                    }
                    else
                    {
                        r.ingame[i - 32] = myIO.readBoolean(m);
                    }
                }
                return r;
            }

            /// <summary>The balls lie elsewhere, or another ball is down, in the other report.</summary>
            public bool Differs(Report o)
            {
                for (int i = 0; i < 16; i++)
                {
                    if (this.x[i] != o.x[i] || this.y[i] != o.y[i] || this.ingame[i] != o.ingame[i])
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
