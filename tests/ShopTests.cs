/*
 * Drives the Shop scene through the harness against a game server started in this process: each
 * test logs a guest in on a device, sets ShareNetWork.iCallShop to pick the frame the Shop opens
 * at, loads Shop, then clicks, types and runs frames while checking labels, active frames, the
 * client's player and the server's account. Account only works after EnterShop, since it looks the
 * account up by ShareNetWork.player's userid. Purchases go through Unibiller's test hooks, and
 * gift codes come from the server's settings. The last test replaces h.server twice to drop and
 * restore the connection.
 */
extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using GameServer = server::GameServer;

namespace Tests
{
    /// <summary>The Shop scene (ShopControl, ShopPublic, MuaGoldControl, MuaKimCuong, ShopRecon) against the stand-in server.</summary>
    public class ShopTests
    {
        /// <summary>Logs a guest in on the device, then loads the Shop at the frame iCallShop asks for.</summary>
        private static void EnterShop(Harness h, int frame, string device = "device-1")
        {
            // The device id picks which guest account logs in, so an account created beforehand
            // with that deviceId, as in VipInfoShowsThePlayersTierAndName, is the one the Shop
            // shows.
            h.Start(device);
            h.Do("click CallLoginQuest");
            // Login is done once a player exists and, if the Game scene is loaded, its menu is up;
            // iCallShop is set only after this, right before the Shop loads.
            Assert.True(h.RunUntil(() => ShareNetWork.player != null && (PlayerLoop.loadedScene != "Game" || h.Active("FrameMenu"))));
            ShareNetWork.iCallShop = frame;
            h.Do("scene Shop");
            Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Shop"));
        }

        private static GameServer.Account Account(Harness h)
        {
            // Reads the server's record rather than the client's copy, so a test can check that
            // both agree after a grant; with device-2 logged in later it returns that player's
            // account.
            return h.server.Accounts.ById(ShareNetWork.player.userid);
        }

        private static void SendGiftCode(Harness h, string code)
        {
            // The code is typed into the field and sent at once; an empty code still sends, as the
            // refusal test relies on.
            h.Do("type sMaSoGiftCode " + code);
            h.Do("click CallSendGiftCode");
        }

        [Fact]
        public void TheShopOpensAtTheAskedFrameKeepsItsUdpAliveAndGoesBackToGame()
        {
            using (Harness h = new Harness())
            {
                // Frame 1 opens FrameMuaGold, the second entry of the frames list further down; a
                // new guest starts with 5000 gold and no diamonds.
                EnterShop(h, 1);
                Assert.True(h.Active("FrameMuaGold"));
                Assert.Equal("5000", h.Label("tvTotalMoney"));
                Assert.Equal("0", h.Label("totalJewel"));
                Assert.True(h.RunUntil(() => ShareNetWork.gui105 == 1));
                float first = Time.time;
                // Going from the first to the third 105 send is two intervals, and 4 to 4.3
                // seconds between them puts each near 2 seconds; nhan105 reaching 3 shows the
                // answers came back too.
                Assert.True(h.RunUntil(() => ShareNetWork.gui105 == 3));
                Assert.InRange(Time.time - first, 4f, 4.3f);
                Assert.True(h.RunUntil(() => ShareNetWork.nhan105 >= 3));

                // Escape leaves the gold frame for FrameShop inside the same scene; only CallBack
                // loads Game, setting iGameOver to 2, where losing the server further down leaves
                // it 0.
                h.Do("key Escape");
                Assert.True(h.RunUntil(() => h.Active("FrameShop")));
                Assert.False(h.Active("FrameMuaGold"));
                h.Do("click CallBack");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Game"));
                Assert.Equal(2, ShareNetWork.iGameOver);

                string[] frames = { "FrameShop", "FrameMuaGold", "FrameKimCuong", "FrameBuyStick" };
                // The frames list is indexed by iCallShop, so each reload must show exactly the
                // one frame that index names and hide the other three; index 1 was checked above.
                foreach (int i in new[] { 0, 2, 3 })
                {
                    ShareNetWork.iCallShop = i;
                    h.Do("scene Shop");
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Shop"));
                    foreach (string frame in frames)
                    {
                        Assert.Equal(frame == frames[i], h.Active(frame));
                    }
                }
                Assert.Equal("Force", h.Label("force"));
            }
        }

        [Fact]
        public void TheStoreAnswersUnpaidSoEveryBuyButtonGrantsNothing()
        {
            // The event is static, so the handler is removed in finally to keep it from collecting
            // ids in later tests.
            List<string> unpaid = new List<string>();
            Action<string> cancelled = id => unpaid.Add(id);
            Unibiller.onPurchaseCancelled += cancelled;
            try
            {
                using (Harness h = new Harness())
                {
                    EnterShop(h, 1);
                    foreach (string panel in new[] { "CallMuaGold", "CallMuaKimCuong" })
                    {
                        h.Do("click " + panel);
                        foreach (string price in new[] { "099", "299", "699", "999" })
                        {
                            h.Do("click CallBilling" + price);
                        }
                        // Gives the store time to answer all four buys; the 0.99 button's collider
                        // being enabled afterwards shows the panel took input again.
                        h.Run(4);
                        Assert.True(GameObject.Find("Button099").GetComponent<BoxCollider>().enabled);
                    }
                    // Ids come back in click order, the gold panel's four before the diamond
                    // panel's four, and none of them changed the balance on either side.
                    Assert.Equal(new[] { "gold099", "gold299", "gold699", "gold999", "jewel099", "jewel299", "jewel699", "jewel999" }, unpaid);
                    Assert.Empty(WinphoneBilling.vdamua);
                    Assert.Equal(5000, ShareNetWork.player.moneys);
                    Assert.Equal(0, ShareNetWork.player.jewel);
                    Assert.Equal(5000, Account(h).moneys);
                    Assert.Equal(0, Account(h).jewel);
                }
            }
            finally
            {
                Unibiller.onPurchaseCancelled -= cancelled;
            }
        }

        [Fact]
        public void APaidPurchaseIsConfirmedByTheServerWhichGrantsItsPriceAtTheVipTier()
        {
            using (Harness h = new Harness())
            {
                EnterShop(h, 1);
                // A paid gold099 adds 25000 to the 5000 start, 30000 on both client and server,
                // and leaves 10000 VIP points, which the label shows as a multiplier of x 1.5.
                Unibiller.completePurchaseForTest("gold099");
                Assert.True(h.RunUntil(() => ShareNetWork.player.moneys == 30000));
                Assert.True(h.RunUntil(() => h.Message == "Thank you for your purchase: +25000 gold."));
                Assert.Equal("30000", h.Label("tvTotalMoney"));
                Assert.Empty(WinphoneBilling.vdamua);
                Assert.Equal(30000, Account(h).moneys);
                Assert.Equal(10000, ShareNetWork.player.vip);
                Assert.Equal("x 1.5", h.Label("tvvaluevip"));

                h.Do("click CallMuaKimCuong");
                // jewel999 grants 300 diamonds and raises the account's VIP points from 10000 to
                // 110000.
                Unibiller.completePurchaseForTest("jewel999");
                Assert.True(h.RunUntil(() => ShareNetWork.player.jewel == 300));
                Assert.True(h.RunUntil(() => h.Label("totalJewel") == "300"));
                Assert.Equal(300, Account(h).jewel);
                Assert.Equal(110000, Account(h).vip);
            }
        }

        [Fact]
        public void AGiftCodeAddsItsGoldOrDiamondsOnlyInThePanelShowingThemAndTheHiddenCodesSetCheatGame()
        {
            using (Harness h = new Harness())
            {
                // Codes are listed as NAME=kind:amount separated by commas; the kind decides which
                // panel accepts the code.
                h.server.Settings.GiftCodes = "WELCOME=gold:10000, SHINY=jewel:20";
                EnterShop(h, 1);
                h.Do("click CallGiftCode");
                Assert.True(h.Active("FrameGiftCodeDialog"));
                // While the gift code dialog is open, the 0.99 button takes no clicks; closing the
                // dialog enables it again.
                Assert.False(GameObject.Find("Button099").GetComponent<BoxCollider>().enabled);
                SendGiftCode(h, "@@@1");
                // Checked with no frames run after the send, so this code takes effect on the
                // click itself rather than through the server.
                Assert.True(CheatGame.ischeatcode);
                Assert.Equal("@@@1", CheatGame.smesscheatcode);
                // A code of the other panel is refused there, not granted.
                SendGiftCode(h, "SHINY");
                Assert.True(h.RunUntil(() => h.Message == "The gift code SHINY gives diamonds: enter it in the Buy Diamond panel."));
                Assert.Equal(0, Account(h).jewel);
                h.Do("click CallCloseDialogGiftCode");
                Assert.False(h.Active("FrameGiftCodeDialog"));
                Assert.True(GameObject.Find("Button099").GetComponent<BoxCollider>().enabled);

                h.Do("click CallMuaKimCuong");
                h.Do("click CallGiftCode");
                SendGiftCode(h, "SHINY");
                Assert.True(h.RunUntil(() => h.Message == "Gift code SHINY: +20 diamonds."));
                Assert.Equal(20, ShareNetWork.player.jewel);
                Assert.Equal("20", h.Label("totalJewel"));
                Assert.Equal(20, Account(h).jewel);
                SendGiftCode(h, "WELCOME");
                Assert.True(h.RunUntil(() => h.Message == "The gift code WELCOME gives gold: enter it in the Buy Golds panel."));
                h.Do("click CallCloseDialogGiftCode");
                h.Do("click CallMuaGold");
                h.Do("click CallGiftCode");
                SendGiftCode(h, "WELCOME");
                Assert.True(h.RunUntil(() => h.Message == "Gift code WELCOME: +10000 gold."));
                // WELCOME's 10000 on top of the 5000 start gives 15000.
                Assert.Equal("15000", h.Label("tvTotalMoney"));
                Assert.Equal(15000, Account(h).moneys);
            }
        }

        [Fact]
        public void AnEmptyWrongOrUsedGiftCodeIsRefusedAndEachCodeIsOncePerPlayer()
        {
            using (Harness h = new Harness())
            {
                h.server.Settings.GiftCodes = "WELCOME=gold:10000";
                // Frame 2 opens the diamond panel, where WELCOME, a gold code, is sent after the
                // empty and unknown ones.
                EnterShop(h, 2);
                h.Do("click CallGiftCode");
                SendGiftCode(h, "");
                Assert.True(h.RunUntil(() => h.Message == VN.masokhongderong));
                SendGiftCode(h, "NOPE");
                Assert.True(h.RunUntil(() => h.Message == "The gift code NOPE is not valid."));
                SendGiftCode(h, "WELCOME");
                // This third send in a row is answered with VN.guimacachnhau1phut, not the
                // wrong-panel message seen when a single code is sent from the other panel.
                Assert.True(h.RunUntil(() => h.Message == VN.guimacachnhau1phut));

                h.Do("click CallCloseDialogGiftCode");
                h.Do("click CallMuaGold");
                h.Do("click CallGiftCode");
                SendGiftCode(h, "WELCOME");
                Assert.True(h.RunUntil(() => h.Message == "Gift code WELCOME: +10000 gold."));
                SendGiftCode(h, "WELCOME");
                // The second use is refused and grants nothing: gold stays at 15000 on both sides.
                Assert.True(h.RunUntil(() => h.Message == "You have already used the gift code WELCOME."));
                Assert.Equal(15000, ShareNetWork.player.moneys);
                Assert.Equal(15000, Account(h).moneys);

                // A second guest on device-2 in the same harness redeems WELCOME again and also
                // reaches 15000, so a code is used up per player, not once for everyone.
                EnterShop(h, 1, "device-2");
                h.Do("click CallGiftCode");
                SendGiftCode(h, "WELCOME");
                Assert.True(h.RunUntil(() => h.Message == "Gift code WELCOME: +10000 gold."));
                Assert.Equal(15000, Account(h).moneys);
            }
        }

        [Fact]
        public void VipInfoShowsThePlayersTierAndName()
        {
            using (Harness h = new Harness())
            {
                GameServer.Account a = h.server.Accounts.Create(2, null, null);
                a.deviceId = "device-1";
                // 120000 VIP points show as the Silver tier sprite, x 1.8, and "Your VIP Points:
                // 12", the points divided by 10000; 45000 is the 25000 granted by gold099 times
                // 1.8.
                a.vip = 120000;
                EnterShop(h, 1);
                Assert.Equal("vip_2Silver", GameObject.Find("sStar").GetComponent<UISprite>().spriteName);
                Assert.Equal("x 1.8", h.Label("tvvaluevip"));
                Assert.Equal("45000", h.Label("tvsale099"));
                h.Do("click CallInfoVip");
                Assert.True(h.Active("FrameDialogInfoVip"));
                Assert.False(h.Active("FrameMainGold"));
                Assert.Equal(VN.vipbac, h.Label("tvyournamvip"));
                Assert.Equal("Your VIP Points: 12", h.Label("tvyourvaluevip"));
                Assert.True(h.Active("scurrvip"));
                h.Do("click CallCloseInfoVip");
                Assert.True(h.Active("FrameMainGold"));
                Assert.False(h.Active("FrameDialogInfoVip"));
            }
        }

        [Fact]
        public void AfterAServerRestartTheShopLogsInAgainAndWithNoServerGoesBackToGame()
        {
            // Only the unused path is kept: the first server starts with no file there, and the
            // restarted one reads the same file back.
            string data = Path.GetTempFileName();
            File.Delete(data);
            using (Harness h = new Harness())
            {
                h.server.Stop();
                // Port 0 lets the system choose a free port; the chosen TCP port is read after
                // login so the restarted server listens where the client reconnects.
                h.server = GameServer.Server.Start(new GameServer.Settings { Port = 0, HttpPort = 0, DataFile = data });
                h.server.Log = line => { };
                EnterShop(h, 0);
                int port = h.server.TcpPort;
                h.server.Stop();
                Assert.True(h.RunUntil(() => h.Active("PanelRecon")));
                Assert.False(h.Active("FrameShop"));
                h.server = GameServer.Server.Start(new GameServer.Settings { Port = port, HttpPort = 0, DataFile = data });
                h.server.Log = line => { };
                // Reconnecting brings FrameShop back, registers the player online on the new
                // server, and 16 more seconds keep the Shop loaded.
                Assert.True(h.RunUntil(() => h.Active("FrameShop")));
                Assert.False(h.Active("PanelRecon"));
                Assert.True(h.server.Online.ContainsKey(ShareNetWork.player.userid));
                h.Run(16);
                Assert.Equal("Shop", PlayerLoop.loadedScene);

                h.server.Stop();
                Assert.True(h.RunUntil(() => h.Active("PanelRecon")));
                float lost = Time.time;
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "Game"));
                // With no server coming back, about 15 seconds after the reconnect panel appears
                // the client gives up and loads Game, leaving iGameOver at 0.
                Assert.InRange(Time.time - lost, 14.9f, 15.5f);
                Assert.Equal(0, ShareNetWork.iGameOver);
            }
            // Deleted after the harness is disposed, once the server no longer uses the file.
            File.Delete(data);
        }
    }
}
