/*
 * Tests the Game scene's menu on a logged-in guest against the local test server: the balance
 * labels, hourly and daily rewards, Facebook invites, operator-driven tournaments and maintenance,
 * the buttons that open scenes, the table picker and its join checks, the rate and level-up
 * dialogs, keep-alive, and pause. Menu builds the starting state and InMenu waits until the
 * welcome message has passed. Account reads the server's copy of the player, so the server side
 * and the client side can be compared directly. Object searches the scene list by name, which also
 * finds inactive objects. Printed captures console output where the game reports opened links and
 * posts.
 */
extern alias server;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using GameServer = server::GameServer;

namespace Tests
{
    /// <summary>The menu of the Game scene (PublicControl, MenuControl, SelectSimpleTour, LevelUp, OfflineControl,
    /// OfflineDisConnectManager) against the stand-in server.</summary>
    public class MenuTests
    {
        /// <summary>A guest who has seen the help already, in the menu.</summary>
        private static Harness Menu()
        {
            Harness h = new Harness();
            h.Start();
            // Set after Start and before the guest login, so the first login skips the help scene
            // and ends in the menu.
            PlayerPrefs.SetInt("chaygamelandau", 1);
            h.Do("click CallLoginQuest");
            InMenu(h);
            return h;
        }

        /// <summary>Waits for the menu and its welcome, so that no later message is covered by it.</summary>
        private static void InMenu(Harness h)
        {
            Assert.True(h.RunUntil(() => h.Active("FrameMenu") && h.Message.StartsWith("Welcome")));
        }

        private static GameServer.Account Account(Harness h)
        {
            return h.server.Accounts.ById(ShareNetWork.player.userid);
        }

        private static GameObject Object(string name)
        {
            // Searches PlayerLoop.sceneObjects rather than using GameObject.Find, so inactive
            // objects such as FrameLevelUp can be found and switched on. It throws if the name is
            // absent.
            return PlayerLoop.sceneObjects.First(go => go.name == name);
        }

        private static float CameraX
        {
            get { return Object("ViewCamera").transform.position.x; }
        }

        /// <summary>Runs the action with the console captured; returns what it printed.</summary>
        private static string Printed(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                action();
            }
            finally
            {
                // Restored in finally, so a failing action still gives the console back to later
                // tests.
                Console.SetOut(old);
            }
            return sw.ToString();
        }

        [Fact]
        public void KeepAliveHoldsTheLinkAndAStoppedServerShowsTheLostConnectionScreen()
        {
            using (Harness h = Menu())
            {
                // The stick list the server sent has one entry per row of the client's stick
                // table.
                Assert.Equal(ShareNetWork.arrStick.Count, PublicControl.StickTable.Length);
                h.Run(15);
                // Fifteen seconds yield 6 to 8 keep-alive replies. No more than one may still be
                // awaiting its reply.
                Assert.InRange(ShareNetWork.nhan105, 6, 8);
                Assert.InRange(ShareNetWork.gui105 - ShareNetWork.nhan105, 0, 1);
                Assert.False(ShareNetWork.disconnectudp);

                // The lost connection leads to the login screen, whose login (after its reconnect dialog) brings the menu back.
                h.server.Stop();
                // Stopping the server drops the player from the menu back to the login frame with
                // the public logo, and isLogin is cleared.
                Assert.True(h.RunUntil(() => h.Active("FrameLogin")));
                Assert.False(h.Active("FrameMenu"));
                Assert.True(h.Active("LogoPublic"));
                Assert.False(ShareNetWork.isLogin);
                h.server = Harness.StartServer();
                h.MapAddress();
                h.Do("click CallLoginQuest");
                Assert.True(h.Active("sFrameDialogReconnect"));
                h.Do("click CallYesReconnect");
                InMenu(h);
                Assert.False(h.Active("FrameLogin"));
            }
        }

        [Fact]
        public void TheMenuShowsGoldAndDiamondsOnEachEntryAndTheTablePickerThePlayer()
        {
            using (Harness h = Menu())
            {
                // A new guest starts with 5000 gold and 0 diamonds.
                Assert.Equal(("5000", "0"), (h.Label("tvMoney"), h.Label("tvJewel")));
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                Assert.Equal(("Guest 1", "1"), (h.Label("tvName"), h.Label("tvLevel")));
                h.Do("click CallBack");
                // The daily reward brings a diamond too; the menu shows it on the way back from the profile.
                h.Do("click CallFaceInviteFriend");
                // Claiming the daily reward adds 1000, giving 5000 + 1000 = 6000. The diamond
                // label only catches up after the round trip through the profile.
                Assert.True(h.RunUntil(() => h.Label("tvMoney") == "6000"));
                h.Do("click CallInfo");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Info"));
                h.Do("click CallBack");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Game" && h.Active("FrameMenu")));
                Assert.Equal(("6000", "1"), (h.Label("tvMoney"), h.Label("tvJewel")));
            }
        }

        [Fact]
        public void HourlyFreeGoldIsGivenByTheServerOnceAnHour()
        {
            using (Harness h = Menu())
            {
                Assert.True(h.RunUntil(() => h.Label("tvFreeGold") == "59:58"));
                h.Do("click CallDoneFreeGold");
                // An hour of frames is long: the countdown is put at its last second.
                ShareNetWork.minfreegold = 0;
                ShareNetWork.secfreegold = 1;
                // The label offers 500 before vip is raised on the server.
                Assert.True(h.RunUntil(() => h.Label("tvFreeGold") == VN.nhancach + "500 G"));
                // Only the server's copy gets the vip value. The server pays 1500, not the 500 the
                // label showed: 5000 + 1500 = 6500 on both sides.
                Account(h).vip = 100000;
                h.Do("click CallDoneFreeGold");
                Assert.True(h.RunUntil(() => h.Message == "You got 1500 free gold."));
                Assert.Equal("6500", h.Label("tvMoney"));
                Assert.Equal(6500, Account(h).moneys);
                Assert.True(h.RunUntil(() => h.Label("tvFreeGold") == "59:58"));
                h.Do("click CallDoneFreeGold");
                h.Run(1);
                // A tap right after a claim, while the countdown runs again, leaves the server
                // balance unchanged.
                Assert.Equal(6500, Account(h).moneys);

                // The device's stamp is not trusted: an old one makes the client ask, and the server refuses.
                PlayerPrefs.SetString("freegold", "1:0:0:0");
                h.Start();
                InMenu(h);
                Assert.Equal(VN.nhancach + "1500 G", h.Label("tvFreeGold"));
                h.Do("click CallDoneFreeGold");
                // The server still counts from its own last claim, refuses with its 60 min
                // message, and the client balance stays at 6500.
                Assert.True(h.RunUntil(() => h.Message.StartsWith("The free gold comes once an hour: 60 min")));
                Assert.Equal(6500, Account(h).moneys);
                Assert.Equal(6500, ShareNetWork.player.moneys);
            }
        }

        [Fact]
        public void TheDailyRewardIsClaimedOnceAndARewardNoLongerThereIsRefused()
        {
            using (Harness h = Menu())
            {
                Assert.Equal("Daily login reward", h.Label("tvcontentthuongbuttionanimation"));
                Assert.Equal("1000G", h.Label("tvmoneythuongbuttonanimation"));
                h.Do("click CallFaceInviteFriend");
                Assert.True(h.RunUntil(() => h.Message == VN.nhanthuongthanhcong));
                Assert.Equal("6000", h.Label("tvMoney"));
                Assert.Equal(1, ShareNetWork.player.jewel);
                Assert.Equal(1, Account(h).jewel);
                // Once claimed, the reward button is hidden.
                Assert.False(h.Active("scontentthuong"));

                h.Start();
                InMenu(h);
                // A relaunch on the same day brings no new reward.
                Assert.Empty(ShareNetWork.player.vThuong);

                // Clearing lastLoginDay on the server makes the next login count as a new day,
                // which queues exactly one reward.
                Account(h).lastLoginDay = 0;
                h.Start();
                InMenu(h);
                Assert.Single(ShareNetWork.player.vThuong);
                // The server forgets the queued reward while the client still lists it. The claim
                // is refused and the balance stays at 6000.
                Account(h).rewards.Clear();
                h.Do("click CallFaceInviteFriend");
                Assert.True(h.RunUntil(() => h.Message == "This reward is no longer there."));
                Assert.Equal(6000, Account(h).moneys);
            }
        }

        [Fact]
        public void AFacebookPlayersInviteOfFriendsBringsTheBonusAndNoFriendsSendNothing()
        {
            using (Harness h = Menu())
            {
                try
                {
                    // A guest is not offered the invite; a player signed in with Facebook is, on the rotating button.
                    Assert.False(h.Active("scontentInviteFriend"));
                    // Without this reset the relaunch would log the guest back in on its own
                    // instead of showing the Facebook button.
                    PlayerPrefs.SetInt("stylelogin", 0);
                    h.Start(faceIdentity: "100042:Erin Fb");
                    h.Do("click CallLoginFace");
                    InMenu(h);
                    Assert.True(h.Active("scontentInviteFriend"));
                    h.Do("click CallFaceInviteFriend");
                    Assert.True(h.Active("FrameDialogInvite"));
                    h.Do("click CallFaceRequest");
                    // With FACE_FRIENDS unset, no friends are invited: the dialog closes and the
                    // new Facebook account keeps its 5000.
                    h.Run(1);
                    Assert.False(h.Active("FrameDialogInvite"));
                    Assert.Equal(5000, Account(h).moneys);

                    Environment.SetEnvironmentVariable("FACE_FRIENDS", "f1,f2,f3,f4,f5");
                    h.Do("click CallFaceInviteFriend");
                    h.Do("click CallFaceRequest");
                    // Inviting the five listed friends brings a 500 bonus, 5000 + 500 = 5500, both
                    // on the label and on the server.
                    Assert.True(h.RunUntil(() => h.Label("tvMoney") == "5500"));
                    Assert.Equal(5500, Account(h).moneys);
                }
                finally
                {
                    // Cleared in finally so the friend list cannot leak into other tests.
                    Environment.SetEnvironmentVariable("FACE_FRIENDS", null);
                }
            }
        }

        [Fact]
        public void TheOperatorsTournamentInvitationAndMaintenanceReachTheMenu()
        {
            using (Harness h = Menu())
            {
                // The operator command returns false for this two-argument form and true for the
                // three-argument forms that follow.
                Assert.False(h.server.Operator("tour 0 5000"));
                // A final-round invitation: the cost label shows 20, the german badge is shown and
                // the jewel chip is visible.
                Assert.True(h.server.Operator("tour 1 20 3"));
                Assert.True(h.RunUntil(() => h.Label("tvtitleinvitetour") == LanguageScene.finalroundinvitation));
                Assert.Equal("20", h.Label("tvcointour"));
                Assert.Equal("thanhtich_german", Object("sicontour").GetComponent<UISprite>().spriteName);
                Assert.True(h.Active("schiptourjewel"));
                h.Do("click CallNoInviteTour");
                // Tournament invitations come at least 30 s apart.
                h.Run(31);
                Assert.True(h.server.Operator("tour 0 5000 1"));
                Assert.True(h.RunUntil(() => h.Label("tvtitleinvitetour") == LanguageScene.tournamentinvitation));
                h.Do("click CallYesInviteTour");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Tournament"));
                // Accepting opens the Tournament scene with tourId 1 and sets the flag for joining
                // the qualifying search.
                Assert.Equal(1, ShareNetWork.player.tourId);
                Assert.True(ShareNetWork.isclickdongytimtourvongloai);

                h.Start();
                InMenu(h);
                Assert.True(h.server.Operator("maintenance 15"));
                // Maintenance in 15 minutes is announced with a 30 s warning, then a 6 s warning
                // within 25 s, then the panel within 7 s. The panel shows the minutes and hides
                // the menu.
                Assert.True(h.RunUntil(() => h.Message == VN.hethongsebaotritrong30s));
                Assert.True(h.RunUntil(() => h.Message == VN.hethongsebaotritrong6s, 25));
                Assert.True(h.RunUntil(() => h.Active("PanelBaotri"), 7));
                Assert.Equal("15 phút nữa", h.Label("tvminbaotri"));
                Assert.False(h.Active("FrameMenu"));
                h.Do("click CallAcceptBaoTri");
                Assert.True(PlayerLoop.quitRequested);
            }
        }

        [Fact]
        public void TheMenuButtonsOpenTheirScenes()
        {
            using (Harness h = Menu())
            {
                foreach (string[] go in new[] { new[] { "CallInfo", "Info", "" }, new[] { "CallShop", "Shop", "0" }, new[] { "CallMuaGold", "Shop", "1" },
                    new[] { "CallMuaKimCuong", "Shop", "2" }, new[] { "CallRank", "Rank", "" }, new[] { "CallDefaultButtonAnimation", "TroGiup", "" } })
                {
                    // Reset before every click, so a value left from the previous button cannot
                    // satisfy the check. The shop buttons must set tabs 0, 1 and 2, and the others
                    // must leave -1.
                    ShareNetWork.iCallShop = -1;
                    h.Do("click " + go[0]);
                    Assert.Equal(go[2] == "" ? -1 : int.Parse(go[2]), ShareNetWork.iCallShop);
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == go[1]));
                    // Relaunching returns to the menu through the remembered login before the next
                    // button is tried.
                    h.Start();
                    InMenu(h);
                }
            }
        }

        [Fact]
        public void TheTablesAreBrowsedTheirCardsFlipAndBackGoesToTheMenu()
        {
            using (Harness h = Menu())
            {
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                Assert.True(h.RunUntil(() => h.Active("PanelTour")));
                Assert.False(h.Active("FrameMenu"));
                // iApps is 2 while the table picker is open and 1 in the menu.
                Assert.Equal(2, ShareNetWork.iApps);
                // The camera starts at x = 10, and each Next or Prev moves it by 10. At 0, Prev
                // has no effect, so a full second later x is still 0.
                Assert.Equal(10, CameraX);
                h.Do("click CallNext");
                Assert.True(h.RunUntil(() => CameraX == 20));
                h.Do("click CallPrev");
                Assert.True(h.RunUntil(() => CameraX == 10));
                h.Do("click CallPrev");
                Assert.True(h.RunUntil(() => CameraX == 0));
                h.Do("click CallPrev");
                h.Run(1);
                Assert.Equal(0, CameraX);

                h.Do("click CallInfoToronto");
                Assert.True(h.RunUntil(() => h.Active("sWorldInfo")));
                Assert.False(h.Active("sWorldContent"));
                // The info page of the Toronto table shows the LanguageScene.hanoi rules text.
                // Tapping the table itself then only switches to its content page and does not
                // leave the Game scene.
                Assert.Equal(LanguageScene.hanoi, h.Label("luatchoilonghanoi"));
                h.Do("click CallToronto");
                Assert.True(h.RunUntil(() => h.Active("sWorldContent")));
                Assert.False(h.Active("sWorldInfo"));
                Assert.Equal("Game", PlayerLoop.loadedScene);

                h.Do("click CallBack");
                Assert.True(h.Active("FrameMenu"));
                Assert.False(h.Active("PanelTour"));
                Assert.Equal(1, ShareNetWork.iApps);
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                // Escape closes the table picker like CallBack does.
                h.Do("key Escape");
                h.Run(0.1f);
                Assert.True(h.Active("FrameMenu"));
            }
        }

        [Fact]
        public void JoiningATableChecksMoneyAndLevel()
        {
            using (Harness h = Menu())
            {
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                h.Do("click CallJakata");
                // Jakata needs two stars and the guest has one. The request frame shows only an
                // accept button and hides the table list until Escape.
                Assert.True(h.Active("sFrameReq"));
                Assert.True(h.Active("sAccept"));
                Assert.False(h.Active("sYes"));
                Assert.Equal("2", h.Label("tvReqStar"));
                Assert.False(h.Active("ScrollTour"));
                h.Do("key Escape");
                h.Run(0.1f);
                Assert.False(h.Active("sFrameReq"));
                Assert.True(h.Active("ScrollTour"));

                h.Do("click CallHoChiMinh");
                Assert.True(h.Active("sYes"));
                // HoChiMinh shows ">=10000" with a Yes button. Tokyo asks 10000, which the 5000
                // balance does not reach, and its Yes sends the player to shop tab 1.
                Assert.Equal(">=10000", h.Label("tvReqMoney"));
                h.Do("click CallNo");
                h.Do("click CallTokyo");
                Assert.Equal("10000", h.Label("tvReqMoney"));
                Assert.Equal(VN.bankhongdutienthamgia, h.Label("tvReqContent"));
                h.Do("click CallYes");
                Assert.Equal(1, ShareNetWork.iCallShop);
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Shop"));

                h.Start();
                InMenu(h);
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                h.Do("click CallToronto");
                // Toronto accepts the new guest and starts a player search with simpleplayId 0.
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "FindPlayer"));
                Assert.Equal(0, ShareNetWork.player.simpleplayId);
            }
        }

        [Fact]
        public void DuringMaintenanceATableTapOnlyRefreshesTheAddress()
        {
            using (Harness h = Menu())
            {
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                h.server.Operator("maintenance 5");
                Assert.True(h.RunUntil(() => ShareNetWork.baotri == 1));
                ShareNetWork.defIP = "localhost";
                h.Do("click CallToronto");
                Assert.True(h.RunUntil(() => ShareNetWork.baotri == 0));
                Assert.Equal("127.0.0.1", ShareNetWork.defIP);
                Assert.True(h.RunUntil(() => h.Active("FrameLogin")));
                Assert.Equal("Game", PlayerLoop.loadedScene);
            }
        }

        [Fact]
        public void TheRatePromptComesAtItsCountsAndRatingEndsIt()
        {
            using (Harness h = Menu())
            {
                // A finished game counts once: back from the first, the table picker asks for a rating.
                ShareNetWork.player.table = new Table();
                // iGameOver 1 and a fresh table make reloading Game show the game-over frame, as
                // after a real game.
                ShareNetWork.iGameOver = 1;
                h.Do("scene Game");
                h.Run(0.1f);
                h.Do("click CallCloseGameOver");
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                Assert.True(h.Active("sDialogRate"));
                Assert.False(h.Active("ScrollTour"));
                h.Do("click CallNoRate");
                Assert.False(h.Active("sDialogRate"));
                Assert.True(h.Active("ScrollTour"));
                // Declining the prompt sets rateapp to 2.
                Assert.Equal(2, PlayerPrefs.GetInt("rateapp"));

                // A count of 5 brings the prompt back on the next visit to the picker.
                PlayerPrefs.SetInt("rateapp", 5);
                h.Do("click CallBack");
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                string printed = Printed(() => h.Do("click CallRate"));
                Assert.Contains("[open url] " + VN.linkgame, printed);
                // Rating opens the game's link and sets rateapp to 99.
                Assert.Equal(99, PlayerPrefs.GetInt("rateapp"));
                Assert.False(h.Active("sDialogRate"));
            }
        }

        [Fact]
        public void TheLevelUpDialogSharesAndClosesToTheRightGameOverFrame()
        {
            using (Harness h = Menu())
            {
                ShareNetWork.player.table = new Table();
                Object("FrameLevelUp").SetActive(true);
                string printed = Printed(() => h.Do("click CallShareTwiterLevelUp"));
                // The tweet text is the level, the player name and the diamond line, URL-escaped.
                Assert.Contains("[open url] https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(VN.capdo + "1 - Guest 1" + VN.vualencapnhan1kimcuong), printed);
                Assert.Contains("studio.example", printed);
                // The identity is set only around the Facebook share and cleared right after it.
                Environment.SetEnvironmentVariable("FACE_IDENTITY", "100042:Erin Fb");
                printed = Printed(() =>
                {
                    h.Do("click CallShareFaceBookLevelUp");
                    h.Run(0.2f);
                });
                Environment.SetEnvironmentVariable("FACE_IDENTITY", null);
                Assert.Contains("[facebook] post: " + VN.capdo + "1 | Guest 1" + VN.vualencapnhan1kimcuong, printed);

                // Closing the dialog returns to FrameGameOver. When isdangogameovertattay is set,
                // it returns to FrameGameOverTatTay instead.
                h.Do("click CallCloseDialogLevelUp");
                Assert.False(h.Active("FrameLevelUp"));
                Assert.True(h.Active("FrameGameOver"));
                Object("FrameGameOver").SetActive(false);
                Object("FrameLevelUp").SetActive(true);
                ShareNetWork.isdangogameovertattay = true;
                h.Do("click CallCloseDialogLevelUp");
                Assert.True(h.Active("FrameGameOverTatTay"));
                Assert.False(h.Active("FrameGameOver"));
            }
        }

        [Fact]
        public void PauseTellsTheServerItsNoticesReachTheConnectionManagerAndTheNextGameHasItsLink()
        {
            using (Harness h = Menu())
            {
                string log = string.Empty;
                // Every server log line is collected, so the away and back notices for this user
                // id can be found.
                h.server.Log = line => log += line + "\n";
                OfflineDisConnectManager manager = Object("OfflineDisConnectManager").GetComponent<OfflineDisConnectManager>();
                h.Do("pause");
                Assert.True(ShareNetWork.disconnectudp);
                // Pausing drops the UDP link at once, and the manager flags the disconnect. The
                // server logs the player away, then within 6 s the manager reconnects and the
                // server logs the player back.
                Assert.True(h.RunUntil(() => manager.disconnect && OfflineDisConnectManager.disconnectcase));
                Assert.Contains("away " + ShareNetWork.player.userid, log);
                Assert.True(h.RunUntil(() => manager.reconnect, 6));
                Assert.Contains("back " + ShareNetWork.player.userid, log);

                // The UDP link the pause dropped is up again for the next game.
                h.server.Settings.VirtualWait = 0.2;
                h.Do("click CallPlayWin");
                h.Run(0.1f);
                h.Do("click CallToronto");
                // With VirtualWait lowered to 0.2, the table tap leads into the game against the
                // computer within 60 s. Three more seconds there must not drop it back to another
                // scene.
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayVirUserComputerScene" && OfflineVirUserEightBallTimeLine.initflag, 60));
                h.Run(3);
                Assert.Equal("GamePlayVirUserComputerScene", PlayerLoop.loadedScene);
            }
        }
    }
}
