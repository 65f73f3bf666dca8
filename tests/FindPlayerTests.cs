extern alias server;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using GameServer = server::GameServer;
using Wire = server::UnityPluginForWindowsPhone;

namespace Tests
{
    /// <summary>Finding an opponent (FindPlayerControl) and the invitations to a waiting game, against the stand-in server's tables.</summary>
    public class FindPlayerTests
    {
        /// <summary>A guest who has seen the help, in the menu.</summary>
        private static void Menu(Harness h)
        {
            h.Start();
            // This is set after Start because Start points PLAYERPREFS_FILE at this harness's file
            // and reloads it; a write made earlier could go to another run's file.
            PlayerPrefs.SetInt("chaygamelandau", 1);
            h.Do("click CallLoginQuest");
            // The guest login counts as done only when the menu frame is up and the message line
            // greets the player.
            Assert.True(h.RunUntil(() => h.Active("FrameMenu") && h.Message.StartsWith("Welcome")));
        }

        private static void ToTheTables(Harness h)
        {
            Menu(h);
            h.Do("click CallPlayWin");
            // Runs a few frames (0.1 game seconds) so the click takes effect before the caller's
            // next command.
            h.Run(0.1f);
        }

        private static GameServer.Account Account(Harness h, string device)
        {
            // Reads the server-side account for that device id, so a test can change or compare
            // what the server holds.
            return h.server.Accounts.ByDevice(device);
        }

        [Fact]
        public void AloneAtATableThePlayerMeetsTheVirtualUserAfterTheServersWait()
        {
            // The stake table Toronto, and the all-in table with 20000 gold at stake.
            foreach ((string table, int tourid, long stake) in new[] { ("CallToronto", 0, 500L), ("CallHoChiMinh", 7, 20000L) })
            {
                // Each table gets a fresh harness, so each round starts with its own server and
                // prefs file.
                using (Harness h = new Harness())
                {
                    // A one-second server wait, so a player left alone is given a virtual opponent
                    // soon.
                    h.server.Settings.VirtualWait = 1;
                    ToTheTables(h);
                    // The server account and the client's copy both get exactly the stake, so the
                    // table's money can be checked against it below.
                    Account(h, "device-1").moneys = ShareNetWork.player.moneys = stake;
                    // Frames run game time faster than the clock, so only a real stopwatch shows
                    // that the server actually waited its second.
                    Stopwatch waited = Stopwatch.StartNew();
                    h.Do("click " + table);
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "FindPlayer"));
                    Assert.Equal(VN.dangchodoithu, h.Label("tvFind"));
                    // Allows up to 300 game seconds for the server's wait to end in the
                    // virtual-opponent scene.
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayVirUserComputerScene", 300));
                    Assert.True(waited.Elapsed.TotalSeconds >= 1);

                    Table t = ShareNetWork.player.table;
                    // tourid is 0 for Toronto and 7 for HoChiMinh, and the table's money is the
                    // stake set above.
                    Assert.Equal((tourid, stake), (t.tourid, t.money));
                    Assert.Equal(ShareNetWork.player.nick, t.you.nick);
                    // The virtual opponent is marked by a negative userid, yet it still has a name
                    // and an idstick from 1 to 4.
                    Assert.True(t.sale.userid < 0 && t.sale.name.Length > 0 && t.sale.idstick >= 1 && t.sale.idstick <= 4);
                    // Listlayer holds this player first and the virtual opponent second.
                    Assert.Equal(new[] { t.you, t.sale }, t.Listlayer);
                    // The offline timeline must finish initialising before the first turn and the
                    // opponent's name label are read.
                    Assert.True(h.RunUntil(() => OfflineVirUserEightBallTimeLine.initflag));
                    Assert.Equal(ShareNetWork.virfirstturn, OfflineVirUserEightBallClientGamePlay.player1);
                    Assert.Equal(t.sale.name, h.Label("tvNameOther"));
                }
            }
        }

        [Fact]
        public void TwoPlayersAtOneTableBothReachTheOnlineGame()
        {
            using (Harness h = new Harness())
            {
                // A wait far longer than the test, so a lone player gets no virtual opponent and
                // must be matched with b.
                h.server.Settings.VirtualWait = 600;
                using (Opponent b = new Opponent(h, "device-b"))
                {
                    // b sits down first, so b is the one waiting when this client arrives.
                    b.ToToronto();
                    ToTheTables(h);
                    // The login answer counted the one waiting under the city.
                    Assert.Equal("1", h.Label("NumPlayer0"));
                    h.Do("click CallToronto");
                    // Allows up to 60 game seconds for the online scene and its gameplay's
                    // initflag.
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayScene" && EightBallClientGamePlay.initflag, 60));
                    Assert.True(b.Until("== GamePlayScene"));

                    Table t = ShareNetWork.player.table;
                    Assert.Equal(Account(h, "device-b").nick, t.sale.nick);
                    Assert.Equal(ShareNetWork.player.nick, t.you.nick);
                    // The table's money is the Toronto stake, as in the single-player test.
                    Assert.Equal(500, t.money);
                    // The one who waited is the host (seat 1); one of the two breaks.
                    Assert.Equal(2, playcontrol.hostplayer);
                    // b's message line must show the welcome that matches isshootable on this
                    // client, so the check holds whichever of the two breaks.
                    string welcome = EightBallClientGamePlay.isshootable ? VN.chaomungbanthamgiachoidoithuphabong : VN.chaomungbanthamgiachoibanphabong;
                    Assert.Contains("stvMessage: " + welcome, b.Screen);
                }
            }
        }

        [Fact]
        public void AnAcceptedInvitationSeatsTheInvitedPlayerAtTheWaitingTable()
        {
            using (Harness h = new Harness())
            {
                // A long server wait keeps b at its table, so its invitation is still open when
                // this client accepts.
                h.server.Settings.VirtualWait = 600;
                Menu(h);
                // An invitation to table -1 has no stake to show: it is dropped, and the next one comes.
                Wire.Message none = new Wire.Message(Wire.MessageId.DONEMOIDAU);
                Wire.myIO.writeString("nobody", none);
                Wire.myIO.writeString("Nobody", none);
                Wire.myIO.writeInt(-1, none);
                // Pushed to this client over the server's open connection for its userid.
                h.server.Online[ShareNetWork.player.userid].Send(none);
                // One game second lets the client take and drop this invitation before b's real
                // one is sent.
                h.Run(1);
                using (Opponent b = new Opponent(h, "device-b"))
                {
                    b.ToToronto();
                    Assert.True(h.RunUntil(() => !string.IsNullOrEmpty(h.Label("tvnamemoidau"))));
                    GameServer.Account inviter = Account(h, "device-b");
                    // The name is b's account name, not the dropped "nobody", and the chip label
                    // shows the Toronto stake.
                    Assert.Equal((inviter.name, "500"), (h.Label("tvnamemoidau"), h.Label("tvchipmoidau")));
                    h.Do("click CallYesInvite");
                    // Accepting first shows PanelInvite, with simpleplayId at 0, before the game
                    // scene loads.
                    Assert.True(h.RunUntil(() => h.Active("PanelInvite")));
                    Assert.Equal(0, ShareNetWork.player.simpleplayId);
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayScene", 60));
                    // The opponent at the table is the inviter.
                    Assert.Equal(inviter.nick, ShareNetWork.player.table.sale.nick);
                    Assert.True(b.Until("== GamePlayScene"));
                }
            }
        }

        [Fact]
        public void AnInvitationAcceptedAfterTheWaitIsRefused()
        {
            using (Harness h = new Harness())
            {
                // A one-second wait, so b's wait ends with a virtual opponent before this client
                // accepts.
                h.server.Settings.VirtualWait = 1;
                Menu(h);
                using (Opponent b = new Opponent(h, "device-b"))
                {
                    // b's wait ends in the virtual-opponent scene, so by the time this client
                    // accepts, b is no longer waiting.
                    b.ToToronto("GamePlayVirUserComputerScene");
                    Assert.True(h.RunUntil(() => !string.IsNullOrEmpty(h.Label("tvnamemoidau"))));
                    h.Do("click CallYesInvite");
                    // The refusal names b by its account nick.
                    Assert.True(h.RunUntil(() => h.Message == Account(h, "device-b").nick + " is no longer waiting."));
                    // Once refused, this client stays in the Game scene and the invitation panel
                    // does not open.
                    Assert.Equal("Game", PlayerLoop.loadedScene);
                    Assert.False(h.Active("PanelInvite"));
                }
            }
        }
    }
}
