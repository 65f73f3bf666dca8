// Stand-in game server: the shop — store purchases confirmed by product id (msg 119), gift codes (msg 117), and the
// re-login of a client that reconnects from the shop (msg 58). Purchase and gift-code answers go back by UDP.
using System;
using System.Collections.Generic;
using System.Net;
using UnityPluginForWindowsPhone;

namespace GameServer
{
    public partial class Handlers
    {
        /// <summary>The price list: product id -> 0 gold / 1 diamonds, the amount at VIP tier 0, the VIP points it earns.</summary>
        private static readonly Dictionary<string, long[]> Prices = new Dictionary<string, long[]>
        {
            { "gold099", new long[] { 0, 25000, 1 } }, { "gold299", new long[] { 0, 80000, 3 } },
            { "gold699", new long[] { 0, 200000, 7 } }, { "gold999", new long[] { 0, 300000, 10 } },
            { "jewel099", new long[] { 1, 20, 1 } }, { "jewel299", new long[] { 1, 70, 3 } },
            { "jewel699", new long[] { 1, 160, 7 } }, { "jewel999", new long[] { 1, 250, 10 } },
        };

        /// <summary>The amount bought, in tenths, per VIP tier 0..5: gold, then diamonds (as the shop panels show it).</summary>
        private static readonly int[][] VipRates = { new[] { 10, 15, 18, 22, 30, 40 }, new[] { 10, 12, 14, 16, 18, 20 } };

        /// <summary>VIP points (10000 of vip each) that reach tiers 1..5.</summary>
        private static readonly long[] VipTiers = { 1, 10, 50, 200, 500 };

        private static readonly string[] Currency = { "gold", "diamonds" };

        /// <summary>The shop's panels that show gold and diamonds, as they are titled.</summary>
        private static readonly string[] Panels = { "Buy Golds", "Buy Diamond" };

        /// <summary>Msg 58: str nick, int userid, str language, int login type, str name, byte 0, 4 ints. The account
        /// is logged in again on this connection, answered as a login with no game to rejoin.</summary>
        private void Relogin(Conn c, Message m)
        {
            string nick = myIO.readString(m);
            int userid = myIO.readInt(m);
            Account a = this.server.Accounts.ById(userid);
            Conn other;
            if (a == null || a.nick != nick)
            {
                this.server.Log("relogin refused: " + nick + " (" + userid + ")");
                return;
            }
            if (this.server.Online.TryGetValue(userid, out other) && other != c && other.Alive)
            {
                c.Send(Text(MessageId.DONEDANGNHAPTRUNG, "This account is already logged in on another device."));
                return;
            }
            this.server.LogOut(c);
            c.userid = userid;
            this.server.Online[userid] = c;
            this.server.Log("relogin " + nick + " (" + userid + ")");
            c.Send(new Message(MessageId.EXCEPTIONVAOLAI));
        }

        /// <summary>UDP 119: int userid, byte panel (0 gold, 1 diamonds), str nick, str product id, int promotion %. The
        /// product's grant comes from the price list, times the player's VIP tier; the client's promotion is not taken.</summary>
        private void Purchase(IPEndPoint from, Message m)
        {
            int userid = myIO.readInt(m);
            myIO.readByte(m);
            string nick = myIO.readString(m);
            string product = myIO.readString(m);
            Account a = this.server.Accounts.ById(userid);
            long[] price;
            if (a == null || a.nick != nick)
            {
                this.server.Log("purchase for an unknown player " + nick + " (" + userid + ")");
            }
            else if (!Prices.TryGetValue(product, out price))
            {
                this.Refuse(from, a, "Purchase", "Unknown product " + product + ".");
            }
            else
            {
                long amount = price[1] * VipRates[price[0]][VipTier(a.vip)] / 10;
                a.vip += price[2] * 10000;
                this.Grant(from, a, (int)price[0], amount, "Thank you for your purchase");
                this.server.Accounts.Save();
            }
        }

        /// <summary>UDP 117 from the gold panel: int userid, byte 0, str nick, str code; the diamond panel sends it without
        /// the userid. A code of the settings gives its gold or diamonds once per player, in the panel that shows them.</summary>
        private void GiftCode(IPEndPoint from, Message m)
        {
            byte[] bytes = m.getBuffer().toArray();
            bool withUserid = !TwoStrings(bytes, 1);
            int userid = withUserid ? myIO.readInt(m) : 0;
            myIO.readByte(m);
            string nick = myIO.readString(m);
            string code = myIO.readString(m);
            Account a = this.server.Accounts.ByNick(nick);
            if (a == null || withUserid && a.userid != userid)
            {
                this.server.Log("gift code from an unknown player " + nick);
                return;
            }
            foreach (string entry in this.server.Settings.GiftCodes.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = entry.Trim().Split('=', ':');
                if (kv.Length == 3 && kv[0] == code)
                {
                    int style = kv[1] == "jewel" ? 1 : 0;
                    if (style != (withUserid ? 0 : 1))
                    {
                        this.Refuse(from, a, "Gift code " + code, "The gift code " + code + " gives " + Currency[style] + ": enter it in the " + Panels[style] + " panel.");
                        return;
                    }
                    if (a.giftcodes.Contains(code))
                    {
                        this.Refuse(from, a, "Gift code " + code, "You have already used the gift code " + code + ".");
                        return;
                    }
                    a.giftcodes.Add(code);
                    this.Grant(from, a, style, long.Parse(kv[2]), "Gift code " + code);
                    this.server.Accounts.Save();
                    return;
                }
            }
            this.Refuse(from, a, "Gift code " + code, "The gift code " + code + " is not valid.");
        }

        /// <summary>Refuses a purchase or a gift code (exceptionnapthe), logged as a grant is.</summary>
        private void Refuse(IPEndPoint to, Account a, string what, string why)
        {
            this.server.Log(what + " refused: " + a.nick + " (" + why + ")");
            this.server.SendUdp(to, Text(MessageId.EXCEPTIONNAPTHE, why));
        }

        /// <summary>Adds the gold (style 0) or diamonds (1) to the account and answers donenapthe.</summary>
        private void Grant(IPEndPoint to, Account a, int style, long amount, string why)
        {
            if (style == 0)
            {
                a.moneys += amount;
            }
            else
            {
                a.jewel += amount;
            }
            this.server.Log(why + ": " + a.nick + " +" + amount + " " + Currency[style]);
            Message m = new Message(MessageId.DONENAPTHE);
            myIO.writeByte(style, m);
            myIO.writeLong(amount, m);
            myIO.writeLong(a.vip, m);
            myIO.writeString(why + ": +" + amount + " " + Currency[style] + ".", m);
            this.server.SendUdp(to, m);
        }

        private static int VipTier(long vip)
        {
            int tier = 0;
            while (tier < VipTiers.Length && vip / 10000L >= VipTiers[tier])
            {
                tier++;
            }
            return tier;
        }

        /// <summary>Whether two strings (a short length, then two bytes a char) fill the bytes from at to the end.</summary>
        private static bool TwoStrings(byte[] b, int at)
        {
            int n = 0;
            for (; n < 2 && at + 2 <= b.Length; n++)
            {
                at += 2 + 2 * ((b[at] << 8) | b[at + 1]);
            }
            return n == 2 && at == b.Length;
        }
    }
}
