/*
 * Checks what the profile scene shows after a login against the local test server, and what its
 * buttons do. Each test builds its own Harness, and LogIn writes the account's stats on the server
 * before the game logs in, so every shown value travels through the real login reply. OpenInfo
 * then loads the Info scene. The tests wait on labels or flags, because data reaches the scene
 * over later frames. The friend test also needs the WWW_URL_MAP variable, which routes the
 * Facebook graph address to the server's HTTP port.
 */
extern alias server;
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using Account = server::GameServer.Account;

namespace Tests
{
    /// <summary>The profile scene (PublicInfo, InfoPlayer) after a login, against the stand-in server.</summary>
    public class InfoTests
    {
        /// <summary>An account made on the server and set up there, logged in from the game (a first login: the help scene).</summary>
        private static void LogIn(Harness h, Action<Account> setup)
        {
            Account a = h.server.Accounts.Create(1, "alice", "Alice");
            a.password = "pw";
            // setup runs before h.Start and the login, so whatever it writes is part of the record
            // the server sends in its login reply.
            setup(a);
            h.Start();
            h.Login("alice", "pw");
            // A first login lands on the help scene, not the menu, so waiting for
            // GamePlayHelpScene confirms the login went through.
            Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
        }

        private static void OpenInfo(Harness h)
        {
            // Loads the scene directly. tvName turning active is taken as the sign that the scene
            // has been built.
            h.Do("scene Info");
            Assert.True(h.RunUntil(() => h.Active("tvName")));
        }

        [Fact]
        public void TheProfileShowsTheRecordTheServerSentAtLogin()
        {
            using (Harness h = new Harness())
            {
                LogIn(h, a =>
                {
                    a.xp = 3500;
                    a.moneys = 7300;
                    a.bestmoney = 2500;
                    a.moneymax = 12000;
                    a.moneyearn = 9000;
                    a.win = 7;
                    a.total = 9;
                    a.wintour = 1;
                    a.totaltour = 4;
                    a.winconsec = 3;
                    a.totalball = 120;
                    a.achievement = 320;
                    a.vip = 120000;
                    a.numwin = new[] { 2, 0, 3, 0, 1 };
                    a.shopstick = "1&0:3&1";
                    a.thanhtich = "win10:winconsec3:danhvaolo100:thamgiagiaidau1:vodichgiaidau1:win50";
                });
                OpenInfo(h);
                // The star sprite shows up a few frames after the scene opens. The screen text is
                // read only once it is there.
                Assert.True(h.RunUntil(() => h.Screen.Contains("sStar <")));
                string screen = h.Screen;
                foreach (string line in new[]
                {
                    "tvName: Alice", "tvLevel: 3", "sStar <star_2silver>", "sXp: 3500/4000", "tvMoney: 7300", "sCue <3_bac>",
                    "tvtrinhdo: " + VN.achiBeginner, "tienthanglonnhat: 2500", "tongtienlonnhat: 12000", "sotienkiemdc: 9000",
                    "wintour: 1/4", "chienthang: 7/9", "tile: 77%", "thanglientiep: 3", "bongvaolo: 120",
                    "shuyhieuvietnam <thanhtich_vietnam>", "tvnumhuyhieuvietnam: 2", "shuyhieuindia <thanhtich_india>", "tvnumhuyhieuindia: 1",
                    "arrObjectAchi0 <thanhtich_winconsec>", "arrtvNumAchi0: 3", "arrObjectAchi4 <thanhtich_win>", "arrtvNumAchi4: 50",
                })
                {
                    // The trailing newline anchors each label to the end of its line, so "tvLevel:
                    // 3" cannot match a line such as "tvLevel: 30".
                    Assert.Contains(line + "\n", screen);
                }
                // The two badges that do not appear must have no line at all, not a line with an
                // empty sprite.
                Assert.DoesNotContain("shuyhieuchina <", screen);
                Assert.DoesNotContain("shuyhieuamerica <", screen);
                // An exact float comparison. It holds because 0.6875 (11/16) is exactly
                // representable, so the game's result must match bit for bit.
                Assert.Equal(0.6875f, GameObject.Find("sBlue").transform.localScale.x);
            }
        }

        [Fact]
        public void TheFriendListComesFromTheServerOverHttpAndIsAskedAgainAfterAFailure()
        {
            using (Harness h = new Harness())
            {
                Account[] mates = new Account[6];
                for (int i = 0; i < mates.Length; i++)
                {
                    // Six accounts, all created before the login, so that their ids can go into
                    // alice's friend list inside the setup callback.
                    mates[i] = h.server.Accounts.Create(i % 2 == 0 ? 1 : 2, "friend" + i, "Friend " + i);
                    mates[i].xp = 100 * i;
                }
                mates[5].vip = 20000;
                mates[1].login = 0;
                LogIn(h, a => Array.ForEach(mates, f => a.friends.Add(f.userid)));
                // With no address map the graph request cannot reach the server. The first visit
                // must then end with no friends loaded and no friend slot shown.
                Environment.SetEnvironmentVariable("WWW_URL_MAP", null);
                OpenInfo(h);
                h.Run(1);
                Assert.False(ShareNetWork.isloadfriend);
                Assert.False(h.Active("arrObjectFriend0"));

                h.MapAddress();
                // Appends to whatever MapAddress has put in the variable, so the server's own
                // addresses stay mapped next to the graph one.
                Environment.SetEnvironmentVariable("WWW_URL_MAP", Environment.GetEnvironmentVariable("WWW_URL_MAP") + ";https://graph.facebook.com=http://127.0.0.1:" + h.server.HttpPort);
                OpenInfo(h);
                // Opening the scene again must start a new friend request; the failed one is not
                // remembered as done.
                Assert.True(h.RunUntil(() => ShareNetWork.isloadfriend));
                Assert.Equal(6, ShareNetWork.player.vFriends.Count);
                friends lastFriend = ShareNetWork.player.vFriends[5];
                // Friend 5 was created with xp 100 * 5 = 500 and vip 20000. The xp and vip values
                // arrive as longs, and ilogin arrives as 0.
                Assert.Equal(new object[] { mates[5].userid, "friend5", "Friend 5", 500L, 0, 20000L },
                    new object[] { lastFriend.userid, lastFriend.nick, lastFriend.name, lastFriend.xp, lastFriend.ilogin, lastFriend.vip });
                // The slots show friends 1..5; only the Facebook friend's avatar is asked of Facebook.
                Assert.True(h.RunUntil(() => GameObject.Find("arrObjectFriend0").GetComponent<UI2DSprite>().sprite2D.texture != null));
                // Slots 1 to 4 must keep no texture, because only the slot-0 avatar is fetched.
                for (int i = 1; i < 5; i++)
                {
                    Assert.Null(GameObject.Find("arrObjectFriend" + i).GetComponent<UI2DSprite>().sprite2D.texture);
                }
            }
        }

        [Fact]
        public void BackAndTheFullListsLeaveForTheirScenes()
        {
            using (Harness h = new Harness())
            {
                LogIn(h, a => { });
                OpenInfo(h);
                h.Do("key Escape");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Game"));
                // Escape from the profile returns to Game with iGameOver set to 2.
                Assert.Equal(2, ShareNetWork.iGameOver);

                foreach (string[] go in new[] { new[] { "CallBack", "Game" }, new[] { "CallFullAchievement", "Inbox" }, new[] { "CallFullFriends", "BanBe" } })
                {
                    OpenInfo(h);
                    h.Do("click " + go[0]);
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == go[1]));
                }
                // After the three visits, the last being through CallFullAchievement to Inbox,
                // MenuControl.numinbox holds 3.
                Assert.Equal(3, MenuControl.numinbox);
            }
        }
    }
}
