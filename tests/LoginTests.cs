/*
 * Drives the login screen end to end against the local test server: connecting, registering,
 * password and remembered logins, per-device guests, Facebook, a login that is already active
 * elsewhere, version and maintenance refusals, offline play and quitting. Calling h.Start again
 * relaunches the client in the same harness while PlayerPrefs and the server's accounts persist.
 * Several tests rely on this to show what a second launch does. Whenever the server is replaced,
 * MapAddress must run before the client can reach it.
 */
using System.Net.Sockets;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

namespace Tests
{
    /// <summary>The login screen through LoginControl, the network layer and the stand-in server.</summary>
    public class LoginTests
    {
        [Fact]
        public void StartShowsTheButtonsOnceConnectedAndReconnectsWhenTheServerComesUp()
        {
            using (Harness h = new Harness())
            {
                h.Start();
                // Once Start returns the link is already up, so no frames have to run before these
                // checks.
                Assert.True(ShareNetWork.isConnect);
                Assert.True(h.Active("sButtonQuest"));

                h.server.Stop();
                // The relaunch runs with the server stopped, which leaves the client unconnected.
                h.Start();
                Assert.False(ShareNetWork.isConnect);
                // A login tap while disconnected opens the reconnect dialog instead of sending
                // anything.
                h.Do("click CallLoginQuest");
                Assert.True(h.Active("sFrameDialogReconnect"));
                h.server = Harness.StartServer();
                // The new server has new ports, and the client only reaches them after MapAddress.
                h.MapAddress();
                h.Do("click CallYesReconnect");
                Assert.True(h.RunUntil(() => !h.Active("sFrameDialogReconnect") && ShareNetWork.isConnect));
            }
        }

        [Fact]
        public void RegisterLogsTheNewAccountInAndRefusesBadForms()
        {
            using (Harness h = new Harness())
            {
                h.Start();
                h.Register("", "", "");
                // An empty form is refused on the client with its own message.
                Assert.True(h.RunUntil(() => h.Message == "Please enter an account name and a password."));
                h.Register("carol", "pw", "pw");
                // The first valid attempt right after start is met with the "retry in 10 s"
                // message, and the one-second limit shows it comes quickly. Each later attempt is
                // preceded by Run(11) to wait past that window.
                Assert.True(h.RunUntil(() => h.Message == VN.vuilongthuchienlaithaotacsau10s, 1));
                h.Run(11);
                h.Register("carol", "pw", "other");
                Assert.True(h.RunUntil(() => h.Message == "The two passwords differ."));
                h.Run(11);
                h.Register("carol", "pw", "pw");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
                Assert.Equal("carol", ShareNetWork.player.nick);

                // A second device relaunches with no remembered login. Registering the same name
                // there reaches the server's duplicate check.
                h.Start(device: "device-2");
                h.Register("carol", "x", "x");
                Assert.True(h.RunUntil(() => h.Message == "The account name carol is already taken."));
            }
        }

        [Fact]
        public void LoginByPasswordReachesTheMenuAndRememberedLoginComesBackByItself()
        {
            using (Harness h = new Harness())
            {
                                h.Start();
                h.Register("dave", "secret", "secret");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));

                h.Start();
                h.Login("dave", "wrong");
                // A wrong password keeps the client on the login screen with the server's message.
                Assert.True(h.RunUntil(() => h.Message == "Wrong password."));
                Assert.False(h.Active("FrameMenu"));

                // CallNote dismisses the message before the next attempt.
                h.Do("click CallNote");
                h.Login("dave", "secret");
                Assert.True(h.InMenu());
                Assert.True(h.RunUntil(() => h.Message == "Welcome, dave!"));
                // The hourly free-gold countdown starts at login. It has ticked two seconds by the
                // time it is read.
                Assert.True(h.RunUntil(() => h.Label("tvFreeGold") == "59:58"));

                h.Start();
                // The relaunch alone reaches the menu, so the successful password login was
                // remembered.
                Assert.True(h.InMenu());
                Assert.Equal("dave", ShareNetWork.player.nick);
            }
        }

        [Fact]
        public void TheSameDeviceGetsTheSameGuestAccount()
        {
            using (Harness h = new Harness())
            {
                h.Start(device: "phone-a");
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
                // The first guest login goes through the help scene. Later logins, even from
                // another device, go straight to the menu.
                int first = ShareNetWork.player.userid;

                h.Start(device: "phone-b");
                h.Do("click CallLoginQuest");
                Assert.True(h.InMenu());
                Assert.NotEqual(first, ShareNetWork.player.userid);

                // Relaunching on phone-a logs in again without a tap and gets back the first guest
                // id.
                h.Start(device: "phone-a");
                Assert.True(h.InMenu());
                Assert.Equal(first, ShareNetWork.player.userid);
            }
        }

        [Fact]
        public void FacebookLoginWithTheIdentityReachesTheServerAndWithoutItGivesTheButtonsBack()
        {
            using (Harness h = new Harness())
            {
                h.Start();
                h.Do("click CallLoginFace");
                // Without a Facebook identity, the login gives up: the loading panel closes, the
                // Facebook button's collider is enabled again, and no player is set.
                Assert.True(h.RunUntil(() => !h.Active("PanelLoading")));
                Assert.True(GameObject.Find("sButtonFace").GetComponent<BoxCollider>().enabled);
                Assert.Null(ShareNetWork.player);

                // The identity has the form id:name, and the name part becomes the player's name.
                h.Start(faceIdentity: "100042:Erin Fb");
                h.Do("click CallLoginFace");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
                Assert.Equal("Erin Fb", ShareNetWork.player.name);
            }
        }
    
        [Fact]
        public void AnAccountOnlineElsewhereIsRefused()
        {
            using (Harness h = new Harness())
            using (TcpClient other = new TcpClient("127.0.0.1", h.server.TcpPort))
            {
                // A hand-built LOGIN message on a second TCP connection, using the same device
                // string that the game uses below. The guest account behind that device is then
                // already online when the game tries it.
                Message m = new Message(MessageId.LOGIN);
                myIO.writeByte(2, m);
                foreach (string s in new[] { "android:27", "other", "en" })
                {
                    myIO.writeString(s, m);
                }
                myIO.writeByte(0, m);
                myIO.writeString("shared-device", m);
                myIO.writeString("", m);
                for (int i = 0; i < 4; i++)
                {
                    myIO.writeInt(-1, m);
                }
                byte[] payload = m.getBuffer().toArray();
                NetworkStream stream = other.GetStream();
                // Framing: one id byte, the payload length as written by int2Bytes, then the
                // payload.
                stream.WriteByte((byte)m.id);
                stream.Write(myIO.int2Bytes(payload.Length));
                stream.Write(payload);
                // Reading one reply byte makes sure the server has handled the first login before
                // the game starts.
                Assert.True(stream.Read(new byte[1], 0, 1) == 1);

                h.Start(device: "shared-device");
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => h.Message == "This account is already logged in on another device."));
                Assert.False(h.Active("FrameMenu"));
            }
        }

        [Fact]
        public void AnOldVersionIsAskedToUpdate()
        {
            // minVersion 28 lies above the version the client reports, so each login attempt ends
            // in the update dialog.
            using (Harness h = new Harness(minVersion: 28))
            {
                h.Start();
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => h.Active("sDialogUpdate")));
                h.Do("click CallNoUpdate");
                Assert.False(h.Active("sDialogUpdate"));
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => h.Active("sDialogUpdate")));
                // Accepting the update requests a quit.
                h.Do("click CallYesUpdate");
                Assert.True(PlayerLoop.quitRequested);
            }
        }

        [Fact]
        public void MaintenanceShowsItsMinutes()
        {
            using (Harness h = new Harness(maintenance: 30))
            {
                h.Start();
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => h.Active("PanelBaotri")));
                // The panel shows the server's maintenance minutes followed by VN.phutnua.
                Assert.Equal("30" + VN.phutnua, h.Label("tvminbaotri"));
            }
        }

        [Fact]
        public void OfflineGamesAreCountedAndPaidAtTheNextLogin()
        {
            using (Harness h = new Harness())
            {
                h.Start();
                h.Do("click CallLoginQuest");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "GamePlayHelpScene"));
                long money = ShareNetWork.player.moneys;
                // Clearing stylelogin keeps the relaunches below on the login screen, where the
                // offline button is shown, instead of going through the remembered login.
                PlayerPrefs.SetInt("stylelogin", 0);
                for (int i = 0; i < 10; i++)
                {
                    h.Start();
                    h.Do("click CallPlayOffline");
                    Assert.True(h.Active("DialogPlayOffline"));
                    h.Do(i % 2 == 0 ? "click CallComPlay" : "click Call2Play");
                    // Each offline game leaves the Game scene before the next relaunch. The ten
                    // games alternate between play against the computer and two players.
                    Assert.True(h.RunUntil(() => PlayerLoop.loadedScene != "Game"));
                }
                h.Start();
                h.Do("click CallPlayOffline");
                h.Do("click CallComPlay");
                // The eleventh offline game is refused with the message asking the player to log
                // in.
                Assert.True(h.RunUntil(() => h.Message == VN.bancandangnhapdetieptucchoi));
                h.Do("click CallCloseDialogOffline");
                Assert.False(h.Active("DialogPlayOffline"));

                h.Do("click CallLoginQuest");
                Assert.True(h.InMenu());
                // The ten offline games settle as a change of -500 at the next login. The
                // server-side value is polled, because it may be stored after the client has
                // updated.
                Assert.Equal(money - 500, ShareNetWork.player.moneys);
                Assert.True(h.RunUntil(() => h.server.Accounts.ByNick(ShareNetWork.player.nick).moneys == money - 500));
            }
        }

        [Fact]
        public void HelpAndQuit()
        {
            using (Harness h = new Harness())
            {
                h.Start();
                h.Do("key Escape");
                Assert.True(h.RunUntil(() => h.Active("sDialogQuit")));
                h.Do("click CallNo");
                Assert.False(h.Active("sDialogQuit"));
                // The quit dialog is already hidden here, yet a click on CallYes by name still
                // requests the quit.
                h.Do("click CallYes");
                Assert.True(PlayerLoop.quitRequested);
                h.Do("click CallTroGiup");
                Assert.True(h.RunUntil(() => PlayerLoop.loadedScene == "TroGiup"));
            }
        }
    }
}
