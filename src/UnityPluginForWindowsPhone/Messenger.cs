/*
 * Turns each received Message into either a listener callback or an update of shared static state.
 * onMessage takes a lock and hands the message to decode, which switches on m.id, reads the
 * payload fields strictly in wire order through myIO and the local array helpers, then calls the
 * matching listener if one is set. Other messages instead write the public statics of this class,
 * or fields of ShareNetWork and playcontrol, and raise a bool flag once the values are stored, so
 * code polling that flag finds them already in place. Listeners are wired in beforehand through
 * the set methods, and resetstaticvar (also reached through resetvalue) clears the polled statics.
 * An exception thrown while reading or inside a listener is logged with the message id and does
 * not leave onMessage.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityPluginForWindowsPhone
{
    /// <summary>
    /// Decodes each incoming message (ids and payloads in MessageId) and calls the registered
    /// listener, or sets the statics the game polls. It runs on the Session's receive threads, one
    /// message at a time.
    /// </summary>
    public class Messenger
    {
        /// <summary>
        /// Raised only when a DONERECONNECTSTARTGAME message is decoded; resetstaticvar is the only
        /// place in this class that lowers it.
        /// </summary>
        public static bool isrecv17;

        /// <summary>
        /// Set true only after a SHOOTBALL message has stored shootturnnum and all eight shot
        /// doubles, so a poller that sees it can read them; only resetstaticvar clears it here.
        /// </summary>
        public static bool isrecvforshootball;

        /// <summary>
        /// Turn number carried by the last SHOOTBALL message; 0 after a reset.
        /// </summary>
        public static int shootturnnum;

        /// <summary>
        /// Shot values from the last SHOOTBALL, stored in the wire order dx, dy, dz, hitx, hity,
        /// power, cuex, cuey, and all zero after a reset. The reconnect messages carry their own
        /// copies straight to a listener and leave these untouched.
        /// </summary>
        public static double dx, dy, dz, hitx, hity, power, cuex, cuey;

        /// <summary>
        /// Raised by CALLHOLE only after the turn number and the hole have both been stored.
        /// </summary>
        public static bool isrecvforcallhole;

        /// <summary>
        /// Holds an int turn number read from CALLHOLE, not a flag; 0 after a reset.
        /// </summary>
        public static int isrecvforcallholeturnnum;

        /// <summary>
        /// Hole value from the last CALLHOLE; the reset puts -1 here rather than 0, unlike every
        /// other numeric static.
        /// </summary>
        public static int calledhole;

        /// <summary>
        /// Set by XINTHUA when its leading bool is false; nickxinthua is always stored before it.
        /// </summary>
        public static bool isrecvforxinthua;

        /// <summary>
        /// Set by XINTHUA when its leading bool is true. One message raises only one of the two
        /// flags, but a later XINTHUA can raise the other while this one stays true.
        /// </summary>
        public static bool isrecvnormalxinthua;

        /// <summary>
        /// Initialised and reset to string.Empty; otherwise holds the nick from the last XINTHUA,
        /// whichever flag that message raised.
        /// </summary>
        public static string nickxinthua = string.Empty;

        /// <summary>
        /// Written together by SHOTVALUES in the order v1 to v5, then v6, then hsb; no flag marks
        /// their arrival, so a reader cannot tell new values from old ones through this class.
        /// </summary>
        public static short v1, v2, v3, v4, v5, hsb;

        /// <summary>
        /// Read as an int between v5 and hsb, which are shorts, so its width on the wire differs
        /// from its neighbours.
        /// </summary>
        public static int v6;

        /// <summary>
        /// Listener fields start null. decode reads a message's whole payload before checking them,
        /// so an unset listener means the message is consumed and dropped, not left half read.
        /// </summary>
        private actioncodeListener actioncode;
        private endgameListener endgame;
        /// <summary>
        /// Called for DONEXINTHUA; the separate XINTHUA message never reaches it and only sets the
        /// statics.
        /// </summary>
        private xinthuaListener xinthua;
        private endtimelineListener endtimeline;
        private xuly6timelineListener xuly6timeline;
        private chinhbongListener chinhbong;
        private loginListener login;
        private updateversionListener updateversion;
        /// <summary>
        /// Serves three messages: DONEVAOLAI, EXCEPTIONVAOLAI and PLAYWITHUSERVIRTUAL.
        /// </summary>
        private disvaolaiListner disvaolai;
        private reconnectstartgameListener reconnectstartgame;
        private reconnectstartgamecase4Listener reconnectstartgamecase4;
        private reconnectstartgamecase2Listener reconnectstartgamecase2;
        private dangnhaptrungListener dangnhaptrung;
        private registerListener register;
        private naptheListener napthe;
        private outhomeListener outhome;
        private disconnectListener disconnect;
        private reconnectListener reconnect;
        private profilegameplayListener profile;
        private addfriendListener addfriend;
        private viruserendcodeListener viruserendcode;
        private goitin74Listener goitin74;
        private nhanthuongListener nhanthuong;
        private nhanfreegoldListener freegold;
        private moidautattayListener moidautattay;
        /// <summary>
        /// The type is written with its namespace because inside this class the simple name
        /// moidauListener refers to the setter method below, which shares it.
        /// </summary>
        private UnityPluginForWindowsPhone.moidauListener moidau;
        private moidautourListener moidautour;
        private publicsyninvitefriendListner syninvite;
        private findplayerListener findplayer;

        /// <summary>
        /// A private object, so no outside code can lock the same monitor; every dispatch on this
        /// instance is serialized on it.
        /// </summary>
        private readonly object dispatchlock = new object();

        /// <summary>
        /// Each setter only replaces the reference; passing null switches the callback off while
        /// the matching messages are still read and discarded.
        /// </summary>
        public void setActionCodeListener(actioncodeListener l) { this.actioncode = l; }
        public void setEndgameListener(endgameListener l) { this.endgame = l; }
        public void setXinthuaListener(xinthuaListener l) { this.xinthua = l; }
        public void setEndTimeLineListener(endtimelineListener l) { this.endtimeline = l; }
        /// <summary>
        /// Despite its name this setter wires the listener that DONEXULY6TIMELINE calls.
        /// </summary>
        public void setgoitin126Listener(xuly6timelineListener l) { this.xuly6timeline = l; }
        public void setchinhbongListener(chinhbongListener l) { this.chinhbong = l; }
        public void setLoginListener(loginListener l) { this.login = l; }
        public void setUpdateVersionListener(updateversionListener l) { this.updateversion = l; }
        public void setDisVaoLaiListener(disvaolaiListner l) { this.disvaolai = l; }
        public void setReConnectStartGameListener(reconnectstartgameListener l) { this.reconnectstartgame = l; }
        public void setReConnectStartGameCase4Listener(reconnectstartgamecase4Listener l) { this.reconnectstartgamecase4 = l; }
        public void setReConnectStartGameCase2Listener(reconnectstartgamecase2Listener l) { this.reconnectstartgamecase2 = l; }
        public void setDangNhapTrungListener(dangnhaptrungListener l) { this.dangnhaptrung = l; }
        public void setRegisterListener(registerListener l) { this.register = l; }
        public void setNaptheListner(naptheListener l) { this.napthe = l; }
        public void setOutHomeListener(outhomeListener l) { this.outhome = l; }
        public void setDisConnectListener(disconnectListener l) { this.disconnect = l; }
        public void setReConnectListener(reconnectListener l) { this.reconnect = l; }
        public void setGetProfileGamePlayListener(profilegameplayListener l) { this.profile = l; }
        public void setAddFriendListener(addfriendListener l) { this.addfriend = l; }
        public void setVirUserEndCodeListener(viruserendcodeListener l) { this.viruserendcode = l; }
        public void setgoitin74Listener(goitin74Listener l) { this.goitin74 = l; }
        public void setNhanThuongListener(nhanthuongListener l) { this.nhanthuong = l; }
        public void setDoneFreeGoldListener(nhanfreegoldListener l) { this.freegold = l; }
        public void setMoiDauTatTayListener(moidautattayListener l) { this.moidautattay = l; }
        /// <summary>
        /// Unlike the set-prefixed setters this one carries the listener type's name; it wires
        /// DONEMOIDAU, DONEDAU and EXCEPTIONDAU.
        /// </summary>
        public void moidauListener(UnityPluginForWindowsPhone.moidauListener l) { this.moidau = l; }
        public void setmoidautourListner(moidautourListener l) { this.moidautour = l; }
        public void setPublicInviteFriend(publicsyninvitefriendListner l) { this.syninvite = l; }
        public void setFindPlayerListener(findplayerListener l) { this.findplayer = l; }

        /// <summary>The login screen: clears what a former login or game left.</summary>
        public static void resetvalue()
        {
            // Adds nothing of its own, so both entry points clear exactly the same fields.
            resetstaticvar();
        }

        /// <summary>A game ends: clears the per-game flags and values.</summary>
        public static void resetstaticvar()
        {
            // Flags go back to false and numbers to 0 so a poller sees nothing pending; calledhole
            // is the one exception at -1, and nickxinthua returns to the empty string.
            isrecv17 = false;
            isrecvforshootball = false;
            shootturnnum = 0;
            dx = dy = dz = hitx = hity = power = cuex = cuey = 0;
            isrecvforcallhole = false;
            isrecvforcallholeturnnum = 0;
            calledhole = -1;
            isrecvforxinthua = false;
            isrecvnormalxinthua = false;
            nickxinthua = string.Empty;
            v1 = v2 = v3 = v4 = v5 = hsb = 0;
            v6 = 0;
        }

        /// <summary>Called by the Session's receive threads.</summary>
        public void onMessage(Message m, bool udp)
        {
            // One lock for all receive threads: a UDP and a non-UDP message never decode at once,
            // so the statics and ShareNetWork fields are written by one message at a time.
            // Listeners also run under this lock, so a listener that blocks stalls every later
            // message.
            lock (this.dispatchlock)
            {
                try
                {
                    // If reading fails midway, fields already assigned keep their new values; a
                    // SHOOTBALL cut off after dx and dy leaves those two updated but
                    // isrecvforshootball unset.
                    this.decode(m, udp);
                }
                catch (Exception e)
                {
                    // Logs the id and the exception text through myDebug.mDebug and then returns
                    // normally, so neither a malformed message nor a throwing listener escapes to
                    // the receive thread.
                    myDebug.mDebug(1, "message " + m.id + ": " + e);
                }
            }
        }

        /// <summary>
        /// Called only from onMessage, so it always runs under dispatchlock; it catches nothing and
        /// leaves every failure to onMessage's handler.
        /// </summary>
        private void decode(Message m, bool udp)
        {
            // Each case must read fields in exactly the order and width the sender wrote them; one
            // wrong read shifts every later field of that message.
            switch (m.id)
            {
                case MessageId.DONELOGIN:
                    {
                        // The Player block comes first and its length depends on its own two
                        // counts, so the message string is reachable only after readPlayer
                        // consumes the whole block.
                        Player p = readPlayer(m);
                        string mess = myIO.readString(m);
                        if (this.login != null) this.login.doneLogin(p, mess);
                        break;
                    }
                case MessageId.EXCEPTIONLOGIN:
                    {
                        string mess = myIO.readString(m);
                        if (this.login != null) this.login.exceptionLogin(mess);
                        break;
                    }
                case MessageId.EXCEPTIONREGISTER:
                    {
                        string mess = myIO.readString(m);
                        if (this.register != null) this.register.exceptionRegister(mess);
                        break;
                    }
                case MessageId.DONEUPDATEVERSION:
                    {
                        string link = myIO.readString(m);
                        if (this.updateversion != null) this.updateversion.doneupdateversion(link);
                        break;
                    }
                case MessageId.DONEDANGNHAPTRUNG:
                    {
                        string mess = myIO.readString(m);
                        if (this.dangnhaptrung != null) this.dangnhaptrung.donedangnhaptrung(mess);
                        break;
                    }
                case MessageId.DONEVAOLAI:
                    // No payload to read for either VAOLAI result.
                    if (this.disvaolai != null) this.disvaolai.donevaolai();
                    break;
                case MessageId.EXCEPTIONVAOLAI:
                    if (this.disvaolai != null) this.disvaolai.exceptionvaolai();
                    break;
                case MessageId.PLAYWITHUSERVIRTUAL:
                    {
                        // Table header, then two player blocks of seven fields each (int, string,
                        // string, long, int, int, long), the same player layout DONEFINDPLAYER
                        // reads.
                        int tourid = myIO.readInt(m); int tableid = myIO.readInt(m); long money = myIO.readLong(m); bool simple = myIO.readBoolean(m);
                        int userid1 = myIO.readInt(m); string nick1 = myIO.readString(m); string name1 = myIO.readString(m); long xp1 = myIO.readLong(m);
                        int login1 = myIO.readInt(m); int idstick1 = myIO.readInt(m); long vip1 = myIO.readLong(m);
                        int userid2 = myIO.readInt(m); string nick2 = myIO.readString(m); string name2 = myIO.readString(m); long xp2 = myIO.readLong(m);
                        int login2 = myIO.readInt(m); int idstick2 = myIO.readInt(m); long vip2 = myIO.readLong(m);
                        if (this.disvaolai != null) this.disvaolai.playwithuservirtual(tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, vip1, userid2, nick2, name2, xp2, login2, idstick2, vip2);
                        break;
                    }
                case MessageId.DONERECONNECTSTARTGAME:
                    {
                        // Largest layout here: five strings, turn state, ball arrays and flags,
                        // table, both players without vip, isaftershot, the eight shot doubles,
                        // then hshr, ishr and both vip values at the very end rather than inside
                        // the player blocks.
                        string sml = myIO.readString(m); string ssl = myIO.readString(m); string ml = myIO.readString(m); string sl = myIO.readString(m); string tc = myIO.readString(m);
                        // The timeline value travels as a double and is narrowed to float, so
                        // values beyond float precision are rounded.
                        bool sishootable = myIO.readBoolean(m); bool sisnewshot = myIO.readBoolean(m); int hostplayerin = myIO.readInt(m); float sxtimeline = (float)myIO.readDouble(m);
                        // Positions are double arrays in this variant; CASE4 reads the same fields
                        // as float arrays.
                        double[] sposx = readArrayDouble(m); double[] sposy = readArrayDouble(m); int[] singame = myIO.readArrayInt(m);
                        bool[] ssmallball = readArrayBool(m); bool[] sbigball = readArrayBool(m);
                        bool spenalty = myIO.readBoolean(m); int sfirstmove = myIO.readInt(m); bool spenaltyadv = myIO.readBoolean(m); int sfirstmoveadv = myIO.readInt(m);
                        int snbih = myIO.readInt(m); int[] slocalbih = myIO.readArrayInt(m);
                        bool sselectballforfirstplayer = myIO.readBoolean(m); bool sselectballforsecondplayer = myIO.readBoolean(m);
                        bool sendgameplayer1 = myIO.readBoolean(m); bool sendgameplayer2 = myIO.readBoolean(m); bool sisselectball = myIO.readBoolean(m);
                        int slocalballfirsttouch = myIO.readInt(m); bool localballfirstcontactinwall = myIO.readBoolean(m); bool localnewballinhole = myIO.readBoolean(m);
                        bool localball0inhole = myIO.readBoolean(m); bool localball8inhole = myIO.readBoolean(m); int localnumberballinwall = myIO.readInt(m);
                        bool localsmallballinwall = myIO.readBoolean(m); bool localbigballinwall = myIO.readBoolean(m); bool localselectholehasball = myIO.readBoolean(m);
                        bool localselectholehasbigball = myIO.readBoolean(m); bool localselectholehassmallball = myIO.readBoolean(m);
                        int tourid = myIO.readInt(m); int tableid = myIO.readInt(m); long money = myIO.readLong(m); bool simple = myIO.readBoolean(m);
                        int userid1 = myIO.readInt(m); string nick1 = myIO.readString(m); string name1 = myIO.readString(m); long xp1 = myIO.readLong(m); int login1 = myIO.readInt(m); int idstick1 = myIO.readInt(m);
                        int userid2 = myIO.readInt(m); string nick2 = myIO.readString(m); string name2 = myIO.readString(m); long xp2 = myIO.readLong(m); int login2 = myIO.readInt(m); int idstick2 = myIO.readInt(m);
                        int isaftershot = myIO.readInt(m);
                        double sdx = myIO.readDouble(m); double sdy = myIO.readDouble(m); double sdz = myIO.readDouble(m); double shitx = myIO.readDouble(m);
                        double shity = myIO.readDouble(m); double spower = myIO.readDouble(m); double scuex = myIO.readDouble(m); double scuey = myIO.readDouble(m);
                        int hshr = myIO.readInt(m); bool ishr = myIO.readBoolean(m); long vip1 = myIO.readLong(m); long vip2 = myIO.readLong(m);
                        // Raised before the listener runs, so the flag is set even when no
                        // listener is registered or the listener throws.
                        isrecv17 = true;
                        if (this.reconnectstartgame != null) this.reconnectstartgame.donereconnectstartgame(sml, ssl, ml, sl, tc, sishootable, sisnewshot, hostplayerin, sxtimeline, sposx, sposy, singame, ssmallball, sbigball, spenalty, sfirstmove, spenaltyadv, sfirstmoveadv, snbih, slocalbih, sselectballforfirstplayer, sselectballforsecondplayer, sendgameplayer1, sendgameplayer2, sisselectball, slocalballfirsttouch, localballfirstcontactinwall, localnewballinhole, localball0inhole, localball8inhole, localnumberballinwall, localsmallballinwall, localbigballinwall, localselectholehasball, localselectholehasbigball, localselectholehassmallball, tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, userid2, nick2, name2, xp2, login2, idstick2, isaftershot, sdx, sdy, sdz, shitx, shity, spower, scuex, scuey, hshr, ishr, vip1, vip2);
                        break;
                    }
                case MessageId.DONERECONNECTSTARTGAMECASE2:
                    {
                        // CASE2 has no ball arrays and no per-ball or hole flags; it adds
                        // hasshoted after the timeline and ends with newpos, newarc and both vip
                        // values.
                        string sml = myIO.readString(m); string ssl = myIO.readString(m); string ml = myIO.readString(m); string sl = myIO.readString(m); string tc = myIO.readString(m);
                        bool sishootable = myIO.readBoolean(m); bool sisnewshot = myIO.readBoolean(m); int hostplayerin = myIO.readInt(m); float sxtimeline = (float)myIO.readDouble(m);
                        bool hasshoted = myIO.readBoolean(m);
                        bool spenalty = myIO.readBoolean(m); int sfirstmove = myIO.readInt(m); bool spenaltyadv = myIO.readBoolean(m); int sfirstmoveadv = myIO.readInt(m);
                        int tourid = myIO.readInt(m); int tableid = myIO.readInt(m); long money = myIO.readLong(m); bool simple = myIO.readBoolean(m);
                        int userid1 = myIO.readInt(m); string nick1 = myIO.readString(m); string name1 = myIO.readString(m); long xp1 = myIO.readLong(m); int login1 = myIO.readInt(m); int idstick1 = myIO.readInt(m);
                        int userid2 = myIO.readInt(m); string nick2 = myIO.readString(m); string name2 = myIO.readString(m); long xp2 = myIO.readLong(m); int login2 = myIO.readInt(m); int idstick2 = myIO.readInt(m);
                        int isaftershot = myIO.readInt(m);
                        double sdx = myIO.readDouble(m); double sdy = myIO.readDouble(m); double sdz = myIO.readDouble(m); double shitx = myIO.readDouble(m);
                        double shity = myIO.readDouble(m); double spower = myIO.readDouble(m); double scuex = myIO.readDouble(m); double scuey = myIO.readDouble(m);
                        // Unlike the NEWPOS message, these arrays go only to the listener;
                        // ShareNetWork.newpos and newarc stay as they were.
                        int[] newpos = myIO.readArrayInt(m); double[] newarc = readArrayDouble(m); long vip1 = myIO.readLong(m); long vip2 = myIO.readLong(m);
                        if (this.reconnectstartgamecase2 != null) this.reconnectstartgamecase2.donereconnectstartgamecase2(sml, ssl, ml, sl, tc, sishootable, sisnewshot, hostplayerin, sxtimeline, hasshoted, spenalty, sfirstmove, spenaltyadv, sfirstmoveadv, tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, idstick1, userid2, nick2, name2, xp2, login2, idstick2, isaftershot, sdx, sdy, sdz, shitx, shity, spower, scuex, scuey, newpos, newarc, vip1, vip2);
                        break;
                    }
                case MessageId.DONERECONNECTSTARTGAMECASE4:
                    {
                        // CASE4 drops localballfirstcontactinwall, the localselecthole flags,
                        // idstick, isaftershot, the shot values and both vip values; each player
                        // block here has five fields.
                        string sml = myIO.readString(m); string ssl = myIO.readString(m); string ml = myIO.readString(m); string sl = myIO.readString(m); string tc = myIO.readString(m);
                        bool sishootable = myIO.readBoolean(m); bool sisnewshot = myIO.readBoolean(m); int hostplayerin = myIO.readInt(m); float sxtimeline = (float)myIO.readDouble(m);
                        // Each element is still a double on the wire and is narrowed by
                        // readArrayFloat.
                        float[] sposx = readArrayFloat(m); float[] sposy = readArrayFloat(m); int[] singame = myIO.readArrayInt(m);
                        bool[] ssmallball = readArrayBool(m); bool[] sbigball = readArrayBool(m);
                        bool spenalty = myIO.readBoolean(m); int sfirstmove = myIO.readInt(m); bool spenaltyadv = myIO.readBoolean(m); int sfirstmoveadv = myIO.readInt(m);
                        int snbih = myIO.readInt(m); int[] slocalbih = myIO.readArrayInt(m);
                        bool sselectballforfirstplayer = myIO.readBoolean(m); bool sselectballforsecondplayer = myIO.readBoolean(m);
                        bool sendgameplayer1 = myIO.readBoolean(m); bool sendgameplayer2 = myIO.readBoolean(m); bool sisselectball = myIO.readBoolean(m);
                        int slocalballfirsttouch = myIO.readInt(m); bool localnewballinhole = myIO.readBoolean(m);
                        bool localball0inhole = myIO.readBoolean(m); bool localball8inhole = myIO.readBoolean(m); int localnumberballinwall = myIO.readInt(m);
                        bool localsmallballinwall = myIO.readBoolean(m); bool localbigballinwall = myIO.readBoolean(m);
                        int tourid = myIO.readInt(m); int tableid = myIO.readInt(m); long money = myIO.readLong(m); bool simple = myIO.readBoolean(m);
                        int userid1 = myIO.readInt(m); string nick1 = myIO.readString(m); string name1 = myIO.readString(m); long xp1 = myIO.readLong(m); int login1 = myIO.readInt(m);
                        int userid2 = myIO.readInt(m); string nick2 = myIO.readString(m); string name2 = myIO.readString(m); long xp2 = myIO.readLong(m); int login2 = myIO.readInt(m);
                        if (this.reconnectstartgamecase4 != null) this.reconnectstartgamecase4.donereconnectstartgamecase4(sml, ssl, ml, sl, tc, sishootable, sisnewshot, hostplayerin, sxtimeline, sposx, sposy, singame, ssmallball, sbigball, spenalty, sfirstmove, spenaltyadv, sfirstmoveadv, snbih, slocalbih, sselectballforfirstplayer, sselectballforsecondplayer, sendgameplayer1, sendgameplayer2, sisselectball, slocalballfirsttouch, localnewballinhole, localball0inhole, localball8inhole, localnumberballinwall, localsmallballinwall, localbigballinwall, tourid, tableid, money, simple, userid1, nick1, name1, xp1, login1, userid2, nick2, name2, xp2, login2);
                        break;
                    }
                case MessageId.DONEOUTHOME:
                    {
                        bool og = myIO.readBoolean(m);
                        if (this.outhome != null) this.outhome.doneouthome(og);
                        break;
                    }
                case MessageId.DONEDISCONNECT:
                    {
                        bool dcn = myIO.readBoolean(m);
                        if (this.disconnect != null) this.disconnect.donedisconnect(dcn);
                        break;
                    }
                case MessageId.DONERECONNECT:
                    {
                        bool drn = myIO.readBoolean(m);
                        if (this.reconnect != null) this.reconnect.donereconnect(drn);
                        break;
                    }
                case MessageId.DONENAPTHE:
                    {
                        // style is a single byte ahead of the two longs; money and vip reach the
                        // listener as sent.
                        byte style = myIO.readByte(m); long money = myIO.readLong(m); long vip = myIO.readLong(m); string mess = myIO.readString(m);
                        if (this.napthe != null) this.napthe.donenapthe(style, money, vip, mess);
                        break;
                    }
                case MessageId.EXCEPTIONNAPTHE:
                    {
                        string mess = myIO.readString(m);
                        if (this.napthe != null) this.napthe.exceptionnapthe(mess);
                        break;
                    }
                case MessageId.DONEPROFILE:
                    {
                        // Seventeen values in fixed order, the five ints w0 to w4 coming after
                        // vip.
                        int userid = myIO.readInt(m); long moneymax = myIO.readLong(m); long moneyearn = myIO.readLong(m); long bestmoney = myIO.readLong(m);
                        long totalball = myIO.readLong(m); long achi = myIO.readLong(m); int win = myIO.readInt(m); int total = myIO.readInt(m); int winconsec = myIO.readInt(m);
                        int wtour = myIO.readInt(m); int ttour = myIO.readInt(m); long vip = myIO.readLong(m);
                        int w0 = myIO.readInt(m); int w1 = myIO.readInt(m); int w2 = myIO.readInt(m); int w3 = myIO.readInt(m); int w4 = myIO.readInt(m);
                        if (this.profile != null) this.profile.doneprofile(userid, moneymax, moneyearn, bestmoney, totalball, achi, win, total, winconsec, wtour, ttour, vip, w0, w1, w2, w3, w4);
                        break;
                    }
                case MessageId.DONEADDFRIEND:
                    {
                        string mess = myIO.readString(m);
                        if (this.addfriend != null) this.addfriend.doneaddfriend(mess);
                        break;
                    }
                case MessageId.DONENHANTHUONG:
                    // No payload here; only the error variant carries a string.
                    if (this.nhanthuong != null) this.nhanthuong.donenhanthuong();
                    break;
                case MessageId.EXCEPTIONNHANTHUONG:
                    {
                        string mess = myIO.readString(m);
                        if (this.nhanthuong != null) this.nhanthuong.exceptionnhanthuong(mess);
                        break;
                    }
                case MessageId.DONEFREEGOLD:
                    {
                        int id = myIO.readInt(m); string mess = myIO.readString(m);
                        if (this.freegold != null) this.freegold.donefreegold(id, mess);
                        break;
                    }
                case MessageId.DONEMOIDAU:
                    {
                        string nick = myIO.readString(m); string name = myIO.readString(m); int tourid = myIO.readInt(m);
                        // DONEMOIDAU, DONEDAU and EXCEPTIONDAU all go to the one moidau listener.
                        if (this.moidau != null) this.moidau.donemoidau(nick, name, tourid);
                        break;
                    }
                case MessageId.DONEDAU:
                    {
                        int tourid = myIO.readInt(m);
                        if (this.moidau != null) this.moidau.donedau(tourid);
                        break;
                    }
                case MessageId.EXCEPTIONDAU:
                    {
                        string mess = myIO.readString(m);
                        if (this.moidau != null) this.moidau.exceptiondau(mess);
                        break;
                    }
                case MessageId.DONEMOIDAUTATTAY:
                    if (this.moidautattay != null) this.moidautattay.donemoidautattay();
                    break;
                case MessageId.DONEMOIDAUTOUR:
                    {
                        byte style = myIO.readByte(m); long money = myIO.readLong(m); int tourid = myIO.readInt(m);
                        if (this.moidautour != null) this.moidautour.donemoidautour(style, money, tourid);
                        break;
                    }
                case MessageId.DONEPUBLICSYNINVITEFRIEND:
                    {
                        byte idmoi = myIO.readByte(m); int syn = myIO.readInt(m); int simpleid = myIO.readInt(m); long money = myIO.readLong(m);
                        string name = myIO.readString(m); long level = myIO.readLong(m); long vip = myIO.readLong(m);
                        if (this.syninvite != null) this.syninvite.donepublicsyninvitefriend(idmoi, syn, simpleid, money, name, level, vip);
                        break;
                    }
                case MessageId.EXCEPTIONSYNINVITEFRIEND:
                    {
                        string mess = myIO.readString(m);
                        if (this.syninvite != null) this.syninvite.exceptionsyninvitefriend(mess);
                        break;
                    }
                case MessageId.DONEFINDPLAYER:
                    {
                        // Object initializer assignments run in textual order, so tourid, tableId,
                        // money and simple consume the stream in that sequence; reordering them
                        // would change which wire field each gets.
                        Table t = new Table { tourid = myIO.readInt(m), tableId = myIO.readInt(m), money = myIO.readLong(m), simple = myIO.readBoolean(m) };
                        bool virtualuser = myIO.readBoolean(m); int hostplayer = myIO.readInt(m); bool isshootable = myIO.readBoolean(m);
                        // Exactly two player blocks follow with no count on the wire; each is
                        // added to t.Listlayer in arrival order.
                        for (int i = 0; i < 2; i++)
                        {
                            // C# evaluates constructor arguments left to right, so the seven reads
                            // follow the wire order int, string, string, long, int, int, long.
                            t.Listlayer.Add(new Player(myIO.readInt(m), myIO.readString(m), myIO.readString(m), myIO.readLong(m), myIO.readInt(m), myIO.readInt(m), myIO.readLong(m)));
                        }
                        if (this.findplayer != null) this.findplayer.donefindplayer(virtualuser, hostplayer, isshootable, t);
                        break;
                    }
                case MessageId.DONEAFTERSHOT:
                    {
                        // Nine values read as int or bool, then the byte pair tt1 and tt2, the
                        // same pair that ends DONEENDTIMELINE.
                        int ac = myIO.readInt(m); int ac2 = myIO.readInt(m); int sac = myIO.readInt(m); bool eg1 = myIO.readBoolean(m); bool eg2 = myIO.readBoolean(m);
                        int dec = myIO.readInt(m); int ost = myIO.readInt(m); int vn = myIO.readInt(m); int trangthaiban = myIO.readInt(m);
                        byte tt1 = myIO.readByte(m); byte tt2 = myIO.readByte(m);
                        // DONEAFTERSHOT is the only message sent to the listener set by
                        // setActionCodeListener.
                        if (this.actioncode != null) this.actioncode.doneaftershot(ac, ac2, sac, eg1, eg2, dec, ost, vn, trangthaiban, tt1, tt2);
                        break;
                    }
                case MessageId.DONECHINHBONG:
                    {
                        // Two double arrays and an int array, each with its own short length
                        // prefix, so nothing forces their lengths to match.
                        int turnnum = myIO.readInt(m); double[] posx = readArrayDouble(m); double[] posy = readArrayDouble(m); int[] ingame = myIO.readArrayInt(m);
                        if (this.chinhbong != null) this.chinhbong.donechinhbong(turnnum, posx, posy, ingame);
                        break;
                    }
                case MessageId.DONEREQENDGAME:
                    {
                        bool reg = myIO.readBoolean(m);
                        if (this.endgame != null) this.endgame.donereqendgame(reg);
                        break;
                    }
                case MessageId.DONEENDTIMELINE:
                    {
                        int ac = myIO.readInt(m); int tn = myIO.readInt(m); byte tt1 = myIO.readByte(m); byte tt2 = myIO.readByte(m);
                        if (this.endtimeline != null) this.endtimeline.doneendtimeline(ac, tn, tt1, tt2);
                        break;
                    }
                case MessageId.DONEXINTHUA:
                    {
                        string nick = myIO.readString(m);
                        // Only notifies the listener; the XINTHUA message further down is what
                        // sets nickxinthua and the two flags.
                        if (this.xinthua != null) this.xinthua.donexinthua(nick);
                        break;
                    }
                case MessageId.DONEGOITIN74:
                    {
                        byte bt = myIO.readByte(m);
                        if (this.goitin74 != null) this.goitin74.donegoitin74(bt);
                        break;
                    }
                case MessageId.DONEQUITGAME:
                    {
                        byte ac = myIO.readByte(m);
                        // DONEQUITGAME is routed to the viruserendcode listener with its single
                        // byte passed unchanged.
                        if (this.viruserendcode != null) this.viruserendcode.donequitgame(ac);
                        break;
                    }
                case MessageId.DONEXULY6TIMELINE:
                    {
                        byte bt = myIO.readByte(m);
                        if (this.xuly6timeline != null) this.xuly6timeline.donexuly6timeline(bt);
                        break;
                    }
                case MessageId.PONG:
                    // Counted only when the message came over UDP, and nothing is read from a
                    // PONG. Interlocked keeps the increment atomic against any code that touches
                    // the counter outside this lock.
                    if (udp) Interlocked.Increment(ref ShareNetWork.nhan105);
                    break;
                case MessageId.LOBBYINFO:
                    {
                        // Counts are shorts: 0 gives an empty array, and a negative count makes
                        // new long[n] throw OverflowException, which onMessage logs.
                        short n = myIO.readShort(m);
                        long[] moneysimple = new long[n];
                        for (int i = 0; i < n; i++) moneysimple[i] = myIO.readLong(m);
                        // n is reused for the stick count; a negative value here just skips the
                        // loop and leaves the list empty.
                        n = myIO.readShort(m);
                        List<OStick> sticks = new List<OStick>();
                        for (int i = 0; i < n; i++)
                        {
                            int id = myIO.readInt(m); string name = myIO.readString(m); long money = myIO.readLong(m); long jewel = myIO.readLong(m); string image = myIO.readString(m);
                            int sm = myIO.readInt(m); int dd = myIO.readInt(m); int dx_ = myIO.readInt(m); int lv = myIO.readInt(m);
                            // OStick takes its nine fields in wire order; dx_ is a local and
                            // leaves the static dx from SHOOTBALL untouched.
                            sticks.Add(new OStick(id, name, money, jewel, image, sm, dd, dx_, lv));
                        }
                        // Both collections are built in locals and published only once the whole
                        // message is read, so a read that throws leaves the previous lobby data in
                        // ShareNetWork unchanged.
                        ShareNetWork.moneysimple = moneysimple;
                        ShareNetWork.arrStick = sticks;
                        break;
                    }
                case MessageId.CALLHOLE:
                    // Turn number and hole are stored before the flag is raised, so a poller
                    // reacting to the flag finds both already written.
                    isrecvforcallholeturnnum = myIO.readInt(m);
                    calledhole = myIO.readInt(m);
                    isrecvforcallhole = true;
                    break;
                case MessageId.SHOOTBALL:
                    // Nine fields: the turn number, then the eight doubles in the same order the
                    // statics are declared.
                    shootturnnum = myIO.readInt(m);
                    dx = myIO.readDouble(m); dy = myIO.readDouble(m); dz = myIO.readDouble(m); hitx = myIO.readDouble(m);
                    hity = myIO.readDouble(m); power = myIO.readDouble(m); cuex = myIO.readDouble(m); cuey = myIO.readDouble(m);
                    isrecvforshootball = true;
                    break;
                case MessageId.SHOTVALUES:
                    // No flag accompanies these values; each SHOTVALUES overwrites all seven.
                    v1 = myIO.readShort(m); v2 = myIO.readShort(m); v3 = myIO.readShort(m); v4 = myIO.readShort(m); v5 = myIO.readShort(m);
                    v6 = myIO.readInt(m); hsb = myIO.readShort(m);
                    break;
                case MessageId.NEWPOS:
                    {
                        // newpos is read into a local because it comes first on the wire, yet
                        // ShareNetWork.newpos is assigned after newarc, so by the time newpos
                        // changes its matching newarc is already stored.
                        int[] newpos = myIO.readArrayInt(m);
                        ShareNetWork.newarc = readArrayDouble(m);
                        ShareNetWork.newpos = newpos;
                        break;
                    }
                case MessageId.XINTHUA:
                    {
                        // The leading bool picks the flag: true raises isrecvnormalxinthua, false
                        // raises isrecvforxinthua, and the nick is stored before either.
                        bool normal = myIO.readBoolean(m);
                        nickxinthua = myIO.readString(m);
                        if (normal) isrecvnormalxinthua = true; else isrecvforxinthua = true;
                        break;
                    }
                case MessageId.THANGLUON:
                    // No payload; this class only ever sets this flag and never clears it.
                    ShareNetWork.thangluon = true;
                    break;
                case MessageId.BAOTRI:
                    {
                        // Same read-into-local pattern: baotri comes first on the wire but
                        // ShareNetWork.baotri is written after timebaotri.
                        int baotri = myIO.readInt(m);
                        ShareNetWork.timebaotri = myIO.readInt(m);
                        ShareNetWork.baotri = baotri;
                        break;
                    }
                case MessageId.TOURINFO:
                    {
                        // vao is read first and published last, after the stage, the numwin array
                        // and issetnumwintour.
                        bool vao = myIO.readBoolean(m);
                        ShareNetWork.stagetournament = myIO.readInt(m);
                        ShareNetWork.numwin = myIO.readArrayInt(m);
                        ShareNetWork.issetnumwintour = true;
                        // Assigns the same array reference, so the player and ShareNetWork share
                        // one numwin array rather than separate copies.
                        if (ShareNetWork.player != null) ShareNetWork.player.numwin = ShareNetWork.numwin;
                        ShareNetWork.vaoscenetournament = vao;
                        break;
                    }
                case MessageId.MATCHINFO:
                    // A string then two ints, stored straight into ShareNetWork with no flag.
                    ShareNetWork.ratio = myIO.readString(m);
                    ShareNetWork.virratio1 = myIO.readInt(m);
                    ShareNetWork.virratio2 = myIO.readInt(m);
                    break;
                case MessageId.REVINVITE:
                    {
                        int userid = myIO.readInt(m); string name = myIO.readString(m); int simpleid = myIO.readInt(m);
                        Player p = ShareNetWork.player;
                        // With no logged-in player or no invite list, the payload is read and
                        // discarded and issreadyhowinvitefriend stays as it was.
                        if (p != null && p.vRevInvite != null)
                        {
                            p.vRevInvite.Add(new RevInvite(userid, name, simpleid));
                            ShareNetWork.issreadyhowinvitefriend = true;
                        }
                        break;
                    }
                case MessageId.MONEY:
                    // MONEY replaces both balances; INVITEBONUS below replaces only moneys and
                    // raises isvuacongtieninvite.
                    ShareNetWork.player.moneys = myIO.readLong(m);
                    ShareNetWork.player.jewel = myIO.readLong(m);
                    break;
                case MessageId.INVITEBONUS:
                    ShareNetWork.player.moneys = myIO.readLong(m);
                    ShareNetWork.isvuacongtieninvite = true;
                    break;
                case MessageId.RECORD:
                    {
                        Record r = ShareNetWork.player.record;
                        r.setWin(myIO.readInt(m)); r.setTotal(myIO.readInt(m)); r.setWinconsec(myIO.readInt(m));
                        long xp = myIO.readLong(m);
                        // The gain is taken before setXp overwrites the old value: an old xp of
                        // 1200 and a new 1350 give addxp 150. The long difference is cast to int,
                        // so a gap beyond int range wraps in the default unchecked context.
                        ShareNetWork.addxp = (int)(xp - r.getXp());
                        // The total-ball and best-money values are read as arguments here, so they
                        // still follow xp in wire order.
                        r.setXp(xp); r.setTotalball(myIO.readLong(m)); r.setBestmoney(myIO.readLong(m));
                        ShareNetWork.player.moneyearn = myIO.readLong(m);
                        ShareNetWork.player.moneymax = myIO.readLong(m);
                        break;
                    }
                case MessageId.GAMECOUNT:
                    // Four fields into playcontrol: two ints, then two single bytes.
                    playcontrol.turnnum = myIO.readInt(m);
                    playcontrol.hitnum = myIO.readInt(m);
                    playcontrol.totaltime1 = myIO.readByte(m);
                    playcontrol.totaltime2 = myIO.readByte(m);
                    break;
                default:
                    // Unknown ids are logged and their payload ignored; no listener is called.
                    myDebug.mDebug(1, "unknown message " + m.id);
                    break;
            }
        }

        /// <summary>The logged-in player, laid out as MessageId says.</summary>
        private static Player readPlayer(Message m)
        {
            // Ten header fields in wire order feed the Player constructor; the record, arrays and
            // lists follow them.
            string nick = myIO.readString(m); string name = myIO.readString(m); string status = myIO.readString(m); int userid = myIO.readInt(m);
            long moneys = myIO.readLong(m); long jewel = myIO.readLong(m); int numspin = myIO.readInt(m); string shopstick = myIO.readString(m);
            int login = myIO.readInt(m); long vip = myIO.readLong(m);
            Player p = new Player(nick, name, status, userid, moneys, jewel, numspin, shopstick, login, vip);
            // Seventeen reads in argument order: four ints, four longs, then nine ints;
            // left-to-right argument evaluation is what keeps them aligned with the wire.
            p.record = new Record(myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readLong(m), myIO.readLong(m), myIO.readLong(m), myIO.readLong(m),
                myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readInt(m));
            p.moneyearn = myIO.readLong(m);
            p.moneymax = myIO.readLong(m);
            p.thanhtich = myIO.readString(m);
            // Four length-prefixed arrays: three int arrays through myIO, then a bool array
            // through readArrayBool.
            p.numwin = myIO.readArrayInt(m);
            p._simplenumberplayer = myIO.readArrayInt(m);
            p._tournumberplayer = myIO.readArrayInt(m);
            p.isdcchoichungkettour = readArrayBool(m);
            // A short count, then that many five-field entries appended to p.vThuong; a count of 0
            // or below adds none.
            short n = myIO.readShort(m);
            for (int i = 0; i < n; i++)
            {
                p.vThuong.Add(new Thuong(myIO.readInt(m), myIO.readLong(m), myIO.readLong(m), myIO.readString(m), myIO.readString(m)));
            }
            // n is reused for the second count, here of six-field entries appended to
            // p.vKhuyenMai.
            n = myIO.readShort(m);
            for (int i = 0; i < n; i++)
            {
                p.vKhuyenMai.Add(new KhuyenMai(myIO.readInt(m), myIO.readInt(m), myIO.readInt(m), myIO.readString(m), myIO.readString(m), myIO.readString(m)));
            }
            return p;
        }

        /// <summary>
        /// Reads a short length, then that many doubles. Length 0 returns an empty array, a
        /// negative length makes the allocation throw OverflowException, and 32767 elements is the
        /// most one array can hold.
        /// </summary>
        private static double[] readArrayDouble(Message m)
        {
            double[] a = new double[myIO.readShort(m)];
            for (int i = 0; i < a.Length; i++) a[i] = myIO.readDouble(m);
            return a;
        }

        /// <summary>
        /// Wire layout is identical to readArrayDouble; only the stored type differs, each double
        /// being narrowed to float.
        /// </summary>
        private static float[] readArrayFloat(Message m)
        {
            float[] a = new float[myIO.readShort(m)];
            for (int i = 0; i < a.Length; i++) a[i] = (float)myIO.readDouble(m);
            return a;
        }

        /// <summary>
        /// A short length, then that many booleans, with the same empty and negative-length
        /// behaviour as readArrayDouble.
        /// </summary>
        private static bool[] readArrayBool(Message m)
        {
            bool[] a = new bool[myIO.readShort(m)];
            for (int i = 0; i < a.Length; i++) a[i] = myIO.readBoolean(m);
            return a;
        }
    }
}
