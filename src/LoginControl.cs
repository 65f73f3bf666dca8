/*
 * Runs the login screen as a MonoBehaviour. It fetches the server address and connects, then logs
 * the player in by saved credentials, Facebook, a request with no credentials, or registration,
 * and passes them to the menu or back into a match. Button handlers build a Message and register
 * this component as listener on ShareNetWork.session.itsMessenger. The listener callbacks only
 * store results in fields, and Update polls those fields every frame to change the UI and load
 * scenes. Time.time stamps act as timeouts that clear the loading panel when no reply comes. State
 * crosses scenes through static ShareNetWork and ShareNative fields and PlayerPrefs, which
 * OnEnable resets before each new login.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Implements eight Messenger listener interfaces so the login, register, update, duplicate-login
/// and rejoin replies all come back to this one component once the Call*ToServer methods register
/// it.
/// </summary>
public class LoginControl : MonoBehaviour, dangnhaptrungListener, disvaolaiListner, loginListener, reconnectstartgameListener, reconnectstartgamecase2Listener, reconnectstartgamecase4Listener, registerListener, updateversionListener
{
    /// <summary>
    /// Inspector-wired scene objects; Awake and goivaomenu switch FrameLogin, FrameMenu, ScrollMenu
    /// and FrameGameOver so the login view, the menu or the game-over view shows.
    /// </summary>
    public GameObject FrameLogin;
    public GameObject FrameMenu;
    public GameObject FrameGameOver;
    public GameObject ScrollMenu;
    public GameObject DialogLoginUser;
    /// <summary>
    /// Hidden while the user-name dialog is open and shown again by CallBack and after a successful
    /// login.
    /// </summary>
    public GameObject ButtonLogin;
    public GameObject DialogSignUp;
    public GameObject LogoPublic;
    public GameObject Bottom;
    public GameObject TopTotalMoney;
    /// <summary>
    /// Note and NoteBut mirror the remember-credentials toggle: Note is active when the PlayerPrefs
    /// key "loginnote" is 1, NoteBut otherwise.
    /// </summary>
    public GameObject Note;
    public GameObject NoteBut;
    public GameObject sBack;
    public GameObject sQuit;
    public GameObject sBotton;
    public GameObject sPivotBotton;
    public GameObject DialogPlayOffline;
    public GameObject DialogInvite;
    public GameObject DialogInviteTatTay;
    /// <summary>
    /// Activated each time a login or register message is prepared, just before it is sent.
    /// </summary>
    public GameObject ackcontrol;
    public GameObject sButtonFace;
    public GameObject sButtonUser;
    public GameObject sButtonQuest;
    public GameObject sButtonGoogle;
    public GameObject sUserName;
    public GameObject sPass;
    public GameObject sRUserName;
    public GameObject sRPass;
    public GameObject sRRePass;
    /// <summary>
    /// Covers the screen while a request or connection is pending; every timeout branch in Update
    /// hides it again.
    /// </summary>
    public GameObject PanelLoading;
    public GameObject sFrameDialogReconnect;
    public GameObject sDialogQuit;
    public GameObject sTroGiup;
    public GameObject sShare;
    public GameObject sDialogUpdate;
    public GameObject PanelBaotri;
    public GameObject tvminbaotri;
    public GameObject sButtonLogin;
    public GameObject sButtonRegister;
    public GameObject tvFreeGold;
    private float logintime = -1;
    /// <summary>
    /// -1 means no registration yet; CallRegister accepts a new attempt only when this is -1 or
    /// more than 10 seconds old.
    /// </summary>
    private float last_timeregister;
    /// <summary>
    /// Time.time when the pending login or register request started, or -1 when idle; Update
    /// abandons the request after 23 seconds.
    /// </summary>
    private float last_timelogin;
    /// <summary>
    /// Set when a reconnect succeeds; Update gives the replayed login 20 seconds before it gives
    /// up.
    /// </summary>
    private float last_timereconnectyes;
    /// <summary>
    /// Filled by sendInfofromPref from ShareNative prefs, -1 until a login message is built;
    /// goivaomenu shows a different message when both the table and tour ids are 0 or more.
    /// </summary>
    private int tableidloadpref;
    private int touridloadpref;
    private int idtournamentpref;
    /// <summary>
    /// Replaced by the link from doneupdateversion; CallYesUpdate falls back to a store page only
    /// when this is empty.
    /// </summary>
    private string linkupdate = "http://update.example/";
    private bool isreconnectyes;
    private bool isNote;
    private bool isbaotri;
    /// <summary>
    /// One-shot guard so the rejoin scene load is issued once, even though Update keeps running
    /// during the fade.
    /// </summary>
    private bool isvaolaidi;
    private bool isvaoscenetournamentdi;
    private bool isexceptionregister;
    private bool isnotconnected;
    /// <summary>
    /// True while the user-name dialog is open; Escape then closes the dialog instead of asking to
    /// quit.
    /// </summary>
    private bool iscallloginuser;
    private bool isplayreconnectvirtualuser;
    private bool isupdateversion;
    /// <summary>
    /// Set by GetTexture or exceptionvaolai, not by doneLogin; Update finishes the login only when
    /// this is true and ShareNetWork.player is set.
    /// </summary>
    private bool isLoginSucess = false;
    private bool isLoginException;
    private bool isloadAvatar;
    /// <summary>
    /// isLoginFace, isloginuser, isregister and isloginquest record which kind of request was last
    /// made; falsestylelogin clears them before one is set, and Update reads them to replay that
    /// request after a reconnect.
    /// </summary>
    private bool isLoginFace;
    private bool isloginuser;
    private bool isregister;
    private bool isloginquest;
    /// <summary>
    /// Armed in Start when an auto-login is due, consumed by Update once the connection is up.
    /// </summary>
    private bool issansanglogin;
    /// <summary>
    /// True while the doccong started by Awake has not reported ShareNetWork.isdoccongxong; Update
    /// clears it on success or after 20 seconds.
    /// </summary>
    private bool ischuadocxongcong;
    /// <summary>
    /// The "no" defaults stay when reading SystemInfo throws; the three values are joined into the
    /// "androideng:name:model:os" string sent with each login.
    /// </summary>
    private string devicename = "no";
    private string devicemodel = "no";
    private string osname = "no";
    private string messExceptionLogin;
    private string messLoginSuccess;
    private string iddevice;
    private string messregisterexception;
    /// <summary>
    /// Sent after the channel as "channel:27" in every login and register message.
    /// </summary>
    private string versioncode = "27";
    /// <summary>
    /// Caption and description passed to the Facebook share in CallShare.
    /// </summary>
    private string cap = VN.duongcohuyenao;
    private string des = VN.gamebiadinhcao;
    /// <summary>
    /// Time.time when an auto-login was armed, or -1; Update hides the loading panel if the
    /// auto-login has not finished within 12 seconds.
    /// </summary>
    private float last_autologin;
    /// <summary>
    /// Time.time when Awake started doccong, measured against the 20-second limit in Update.
    /// </summary>
    private float last_doccong;
    private bool isdangnhaptrung;
    private string messdangnhaptrung;
    /// <summary>
    /// Label texts are filled from LanguageScene in Awake, and only on the not-logged-in path.
    /// </summary>
    public UILabel login;
    public UILabel accountlogin;
    public UILabel passlogin;
    public UILabel remembertlogin;
    public UILabel inputaccountherelogin;
    public UILabel inputpasswordherelogin;
    public UILabel register;
    public UILabel accountregister;
    public UILabel passwordregister;
    public UILabel retypasswordgegister;
    public UILabel inputaccounthereregister;
    public UILabel inputpasswordhereregister;
    public UILabel inputretypasswordhereregister;
    public UILabel gamemode;
    public UILabel entryfee50;
    /// <summary>
    /// Hides the reconnect, quit and update dialogs so callers can then show exactly one of them.
    /// </summary>
    private void closedialog()
    {
        this.sFrameDialogReconnect.SetActive(false);
        this.sDialogQuit.SetActive(false);
        this.sDialogUpdate.SetActive(false);
    }
    private void Awake()
    {
        if (ShareNetWork.isLogin && ShareNetWork.player != null)
        {
            // Back from another scene while logged in (ShareNetWork.iGameOver tells from where): the menu shows, not the login frame,
            // or after a game that ended (1, or an online game's StatusOfStartGame) its game-over frame.
            bool over = ShareNetWork.iGameOver == 1 || ShareNetWork.iGameOver == StatusOfStartGame.OTHER_FOLD || ShareNetWork.iGameOver == StatusOfStartGame.GAMEOVER_INROUND || ShareNetWork.iGameOver == StatusOfStartGame.GAMEOVER_ERROR;
            // Only one of the menu and the game-over frame is active; the early return skips the
            // server lookup and the label setup below, since the login frame stays hidden.
            this.FrameLogin.SetActive(false);
            this.FrameMenu.SetActive(!over);
            this.ScrollMenu.SetActive(!over);
            this.FrameGameOver.SetActive(over);
            this.Bottom.SetActive(true);
            this.TopTotalMoney.SetActive(true);
            return;
        }
        // When the server address has not been read yet in this process, doccong starts and the
        // screen stays locked behind the loading panel until Update sees
        // ShareNetWork.isdoccongxong or 20 seconds pass.
        this.ischuadocxongcong = false;
        if (!ShareNetWork.isdoccongxong)
        {
            this.ischuadocxongcong = true;
            this.last_doccong = UnityEngine.Time.time;
            this.PanelLoading.SetActive(true);
            this.DisButton();
            this.StartCoroutine(this.doccong());
        }
        // The same account and password strings serve both the login and the register dialogs.
        this.login.text = LanguageScene.login;
        this.accountlogin.text = LanguageScene.account;
        this.passlogin.text = LanguageScene.password;
        this.remembertlogin.text = LanguageScene.remembertlogin;
        this.register.text = LanguageScene.register;
        this.accountregister.text = LanguageScene.account;
        this.passwordregister.text = LanguageScene.password;
        this.retypasswordgegister.text = LanguageScene.retypepass;
        this.inputaccounthereregister.text = LanguageScene.inputaccounthere;
        this.inputpasswordhereregister.text = LanguageScene.inputpasswordhere;
        this.inputretypasswordhereregister.text = LanguageScene.inputpasswordhere;
        this.gamemode.text = LanguageScene.gamemode;
        this.entryfee50.text = LanguageScene.entryfee50;
        this.inputaccountherelogin.text = LanguageScene.inputaccounthere;
        this.inputpasswordherelogin.text = LanguageScene.inputpasswordhere;
    }
    private void Start()
    {
        Provider.setprovider(1);
        // Clears the notification statics so a dialog left over from another scene does not
        // reappear here.
        this.issansanglogin = false;
        this.isdangnhaptrung = false;
        this.last_autologin = -1;
        ShareNetWork.isshowdialognotification = false;
        ShareNetWork.iscalldrawiconpublicinvite = false;
        ShareNetWork.iscontentdialognotification = string.Empty;
        ShareNetWork.linkdialognotification = string.Empty;
        // SystemInfo failures are swallowed so the "no" defaults are sent instead.
        try
        {
            this.devicename = SystemInfo.deviceName;
            this.devicemodel = SystemInfo.deviceModel;
            this.osname = SystemInfo.operatingSystem;
        }
        catch (Exception ex)
        {
        }
        // Auto-login runs only when a style was saved (stylelogin 1, 2 or 3) and
        // ShareNetWork.isBackLogin is still false. It also needs an existing session or a pending
        // doccong; for example, the first launch after a Facebook login arms it, while a later
        // Start in the same process does not, because the last line sets isBackLogin to true.
        if (PlayerPrefs.GetInt("stylelogin") > 0 && !ShareNetWork.isBackLogin && (ShareNetWork.session != null || this.ischuadocxongcong))
        {
            this.issansanglogin = true;
            this.PanelLoading.SetActive(true);
            this.DisButton();
            // Starts the 12-second limit after which Update releases the screen if the auto-login
            // never completes.
            this.last_autologin = UnityEngine.Time.time;
        }
        this.isbaotri = false;
        ShareNetWork.isBackLogin = true;
    }
    private void OnEnable()
    {
        // Resets the shared per-login and per-match state, such as the rejoin arrays and ball
        // positions, so nothing from an earlier session leaks into this login.
        ShareNetWork.resetpck();
        if (ShareNetWork.player != null)
        {
            // A non-zero numvaolai together with iswaitvaolai triggers the rejoin scene in Update,
            // so both are cleared here.
            ShareNetWork.player.numvaolai = 0;
            ShareNetWork.player.iswaitvaolai = false;
        }
        ShareNative.textFb2 = null;
        ShareNative.textFbOther = null;
        ShareNetWork.vaoscenetournament = false;
        ShareNetWork.newarc = null;
        ShareNetWork.newpos = null;
        ShareNetWork.reconnewarc = null;
        ShareNetWork.reconnewpos = null;
        ShareNetWork.sposx = null;
        ShareNetWork.sposy = null;
        ShareNetWork.singame = null;
        ShareNetWork.guigoitin5roi = false;
        ShareNetWork.startgamenum = -1;
        Messenger.resetvalue();
        // Unity's Time.time at enable; the timeout fields below are set to -1, which the Update
        // checks treat as idle.
        this.logintime = UnityEngine.Time.time;
        this.last_timereconnectyes = -1;
        // The device identifier is sent in every login and register message.
        this.iddevice = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        ListAudio.numsound.Add("10");
        ListAudio.volumebackground = 0.5f;
        this.last_timeregister = -1;
        this.tableidloadpref = -1;
        this.touridloadpref = -1;
        this.idtournamentpref = -1;
        this.last_timelogin = -1;
        this.isreconnectyes = false;
        this.isLoginSucess = false;
        this.isupdateversion = false;
        this.isLoginException = false;
        // The player counts as logged out until doneLogin or the rejoin path in Update sets this
        // again.
        ShareNetWork.isLogin = false;
        ShareNetWork.isshowinvitefriend = false;
        ShareNetWork.isinvitecommit = false;
        ShareNetWork.isvuacongtieninvite = false;
        ShareNetWork.datainvitefriend = string.Empty;
        ShareNetWork.virtualuser = false;
        ShareNetWork.tourmaster = 0;
        this.isexceptionregister = false;
        this.isloadAvatar = false;
        this.isLoginFace = false;
        this.isvaolaidi = false;
        this.isvaoscenetournamentdi = false;
        this.isloginuser = false;
        this.isregister = false;
        this.iscallloginuser = false;
        this.isnotconnected = false;
        this.isplayreconnectvirtualuser = false;
        ShareNetWork.iApps = 0;
        ShareNetWork.addxp = 0;
        this.PanelLoading.SetActive(false);
        this.EnableButton();
        this.DialogInvite.SetActive(false);
        this.DialogInviteTatTay.SetActive(false);
        this.EnableButton();
        // iSettingLogin uses its own numbering: 1 starts a Facebook login, 2 opens the user
        // dialog, 3 sends the credential-free login, and 4 does nothing. It differs from the
        // stylelogin numbering and is reset to 0 so it acts once.
        if (ShareNetWork.isBackLogin && ShareNetWork.iSettingLogin > 0)
        {
            if (ShareNetWork.iSettingLogin == 1)
            {
                this.CallLoginFace();
            }
            else
            {
                if (ShareNetWork.iSettingLogin == 2)
                {
                    this.CallDialogLoginUser();
                }
                else
                {
                    if (ShareNetWork.iSettingLogin == 3)
                    {
                        this.CallLoginQuest();
                    }
                    else
                    {
                        if (ShareNetWork.iSettingLogin == 4)
                        {
                        }
                    }
                }
            }
            ShareNetWork.iSettingLogin = 0;
        }
        // The offline play count and the gold spent offline are reloaded from PlayerPrefs so the
        // limit and the deduction carry over between launches.
        ShareNetWork.numplayofflinenotlogin = PlayerPrefs.GetInt("numplayofflinenotlogin", 0);
        ShareNetWork.moneyusingplayoffline = Convert.ToInt32(PlayerPrefs.GetString("moneyusingplayoffline", "0"));
        // Restores the remember toggle: "loginnote" 1 shows Note and enables saving credentials on
        // success.
        if (PlayerPrefs.GetInt("loginnote") == 1)
        {
            this.isNote = true;
            this.Note.SetActive(true);
            this.NoteBut.SetActive(false);
        }
        else
        {
            this.Note.SetActive(false);
            this.NoteBut.SetActive(true);
            this.isNote = false;
        }
        // Prefills the input fields only when credentials were saved; empty prefs leave the fields
        // as they are.
        if (!PlayerPrefs.GetString("loginname").Equals(string.Empty))
        {
            this.sUserName.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginname");
        }
        if (!PlayerPrefs.GetString("loginpass").Equals(string.Empty))
        {
            this.sPass.GetComponent<UIInput>().value = PlayerPrefs.GetString("loginpass");
        }
        // Slides sBotton to sPivotBotton's position over one second with iTween.
        iTween.MoveTo(this.sBotton, new UnityEngine.Vector3(this.sPivotBotton.transform.position.x, this.sPivotBotton.transform.position.y, this.sPivotBotton.transform.position.z), 1);
    }
    /// <summary>
    /// Clears the four request-kind flags; every caller then sets exactly one, and the reconnect
    /// replay in Update checks them in the order register, Facebook, credential-free, user.
    /// </summary>
    private void falsestylelogin()
    {
        this.isloginquest = false;
        this.isLoginFace = false;
        this.isloginuser = false;
        this.isregister = false;
    }
    /// <summary>
    /// stylelogin numbering: 1 Facebook, 2 credential-free, 3 saved user name and password. Any
    /// other value starts nothing, and the 12-second auto-login timeout in Update later releases
    /// the screen.
    /// </summary>
    private void CallAutoLogin()
    {
        if (PlayerPrefs.GetInt("stylelogin") == 1)
        {
            this.CallLoginFace();
        }
        else
        {
            if (PlayerPrefs.GetInt("stylelogin") == 2)
            {
                this.CallLoginQuest();
            }
            else
            {
                if (PlayerPrefs.GetInt("stylelogin") == 3)
                {
                    // A saved style 3 with an empty saved name or password cannot log in, so the
                    // screen is unlocked at once.
                    if (!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty))
                    {
                        this.CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
                    }
                    else
                    {
                        this.EnableButton();
                        this.PanelLoading.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Builds the short Message(1) with kind byte 1 and only the "channel:version" string, sent
    /// after the 2-second delay of CallSendMessenger. It has the same three outcomes as the login
    /// methods: send, reconnect dialog, or no-network message.
    /// </summary>
    private void CallLayCong()
    {
        // ShareNetWork.IsConnected covers the device network; session and disconnect cover the
        // server link, so a live network with a dropped server link shows the reconnect dialog
        // instead of the message.
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Message message = new Message(1);
                myIO.writeByte(1, message);
                myIO.writeString(ShareNetWork.channel + ":" + this.versioncode, message);
                this.StartCoroutine(this.CallSendMessenger(message));
            }
            else
            {
                this.isnotconnected = true;
                this.PanelLoading.SetActive(false);
                this.closedialog();
                this.sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
            this.EnableButton();
            this.PanelLoading.SetActive(false);
        }
    }
    private void Update()
    {
        // doccong finished in time: release the screen that Awake locked.
        if (ShareNetWork.isdoccongxong && this.ischuadocxongcong)
        {
            this.ischuadocxongcong = false;
            this.PanelLoading.SetActive(false);
            this.EnableButton();
        }
        // For example, if doccong started at t=3 and ShareNetWork.isdoccongxong is still false
        // after t=23, the panel is hidden anyway so the user can act.
        if (UnityEngine.Time.time - this.last_doccong > 20 && !ShareNetWork.isdoccongxong && this.ischuadocxongcong)
        {
            this.last_doccong = UnityEngine.Time.time;
            this.ischuadocxongcong = false;
            this.PanelLoading.SetActive(false);
            this.EnableButton();
        }
        // The armed auto-login waits until the server connection is reported up and not dropped,
        // then fires once.
        if (this.issansanglogin && !ShareNetWork.disconnect && ShareNetWork.isConnect)
        {
            this.issansanglogin = false;
            this.CallAutoLogin();
        }
        // Releases the screen 12 seconds after an auto-login was armed, whether or not it
        // completed; last_autologin is -1 otherwise and never matches.
        if (this.last_autologin > 0 && UnityEngine.Time.time - this.last_autologin > 12)
        {
            this.last_autologin = -1;
            this.PanelLoading.SetActive(false);
            this.EnableButton();
        }
        // Checked before the success branch below, so a connection reported after the 20-second
        // limit is ignored: isreconnectyes is already false when the next check runs.
        if (this.isreconnectyes && UnityEngine.Time.time - this.last_timereconnectyes > 20)
        {
            this.last_timereconnectyes = -1;
            this.isreconnectyes = false;
            this.closedialog();
            this.EnableButton();
            this.PanelLoading.SetActive(false);
        }
        // A reconnect from doWWW succeeded: replay the request that was interrupted, chosen by the
        // request-kind flags.
        if (ShareNetWork.isConnect && this.isreconnectyes)
        {
            this.isreconnectyes = false;
            this.isnotconnected = false;
            this.sFrameDialogReconnect.SetActive(false);
            this.PanelLoading.SetActive(false);
            if (this.isregister)
            {
                // Registration is replayed from the current input fields, which are cleared only
                // after a successful login.
                this.CallRegisterToServer(this.sRUserName.GetComponent<UIInput>().value.ToString(), this.sRPass.GetComponent<UIInput>().value.ToString(), this.sRRePass.GetComponent<UIInput>().value.ToString());
            }
            else
            {
                if (this.isLoginFace)
                {
                    this.CallLoginFace();
                }
                else
                {
                    if (this.isloginquest)
                    {
                        this.CallLoginQuest();
                    }
                    else
                    {
                        if (this.isloginuser)
                        {
                            // User login is replayed from the saved PlayerPrefs credentials, not
                            // the fields; without the remember toggle nothing was saved, so the
                            // screen is simply unlocked.
                            if (!PlayerPrefs.GetString("loginname").Equals(string.Empty) && !PlayerPrefs.GetString("loginpass").Equals(string.Empty))
                            {
                                this.CallLoginToServer(PlayerPrefs.GetString("loginname"), PlayerPrefs.GetString("loginpass"));
                            }
                            else
                            {
                                this.EnableButton();
                                this.PanelLoading.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
        // Gives up 23 seconds after a login or register request. The buttons stay locked behind
        // the reconnect dialog when the server link dropped, and are unlocked otherwise.
        if (this.last_timelogin > 0 && UnityEngine.Time.time - this.last_timelogin > 23)
        {
            this.last_timelogin = -1;
            this.closedialog();
            this.DisButton();
            this.PanelLoading.SetActive(false);
            if (ShareNetWork.disconnect)
            {
                this.sFrameDialogReconnect.SetActive(true);
            }
            else
            {
                this.EnableButton();
            }
        }
        // Reacts once per component instance (isbaotri is reset in Start): buttons locked and the
        // panel shows ShareNetWork.timebaotri followed by the VN.phutnua text.
        if (ShareNetWork.baotri == 1 && !this.isbaotri)
        {
            this.isbaotri = true;
            this.DisButton();
            this.PanelLoading.SetActive(false);
            this.tvminbaotri.GetComponent<UILabel>().text = ShareNetWork.timebaotri + VN.phutnua;
            this.PanelBaotri.SetActive(true);
        }
        // Rejoin path: donevaolai set iswaitvaolai, and a reconnect handler set numvaolai to a
        // non-zero value and ShareNetWork.ssl to this player's nick. When all of these hold, the
        // player enters the match directly and the rest of Update is skipped.
        if (ShareNetWork.player != null && ShareNetWork.player.iswaitvaolai && !this.isvaolaidi && ShareNetWork.player.numvaolai != 0 && ShareNetWork.ssl != null && ShareNetWork.ssl.Equals(ShareNetWork.player.nick))
        {
            this.isvaolaidi = true;
            ShareNetWork.isLogin = true;
            if (this.isLoginFace)
            {
                this.StartCoroutine(this.GetTexture(ShareNetWork.player.nick, 128, 128));
            }
            LoadingControl.vaoscene = true;
            LoadingControl.vaosceneluon = true;
            ShareNetWork.timevaogameplay = UnityEngine.Time.time;
            // Releases assets that are no longer referenced before AutoFade starts loading the
            // next scene; every scene change in this class does the same.
            UnityEngine.Resources.UnloadUnusedAssets();
            AutoFade.LoadLevel("GamePlayScene", 0.5f, 0.2f, UnityEngine.Color.clear);
            return;
        }
        // Set elsewhere once the player is logged in; OnEnable clears
        // ShareNetWork.vaoscenetournament, and isvaoscenetournamentdi keeps the load from
        // repeating during the fade.
        if (ShareNetWork.player != null && ShareNetWork.vaoscenetournament && !this.isvaoscenetournamentdi)
        {
            this.isvaoscenetournamentdi = true;
            UnityEngine.Resources.UnloadUnusedAssets();
            AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, UnityEngine.Color.clear);
            return;
        }
        // Set by playwithuservirtual after it has built the two-player table; the flag is cleared
        // first so the load is issued once.
        if (this.isplayreconnectvirtualuser)
        {
            this.isplayreconnectvirtualuser = false;
            ShareNetWork.isLogin = true;
            OfflineVirUserLoadingControl.vaoscene = true;
            OfflineVirUserLoadingControl.vaosceneluon = true;
            UnityEngine.Resources.UnloadUnusedAssets();
            AutoFade.LoadLevel("GamePlayVirUserComputerScene", 0.5f, 0.2f, UnityEngine.Color.clear);
            return;
        }
        if (this.isupdateversion)
        {
            this.isupdateversion = false;
            this.PanelLoading.SetActive(false);
            this.DisButton();
            this.closedialog();
            this.sDialogUpdate.SetActive(true);
        }
        // Clearing last_timelogin stops the 23-second timeout from firing after the error has
        // already been shown.
        if (this.isexceptionregister)
        {
            this.isexceptionregister = false;
            this.last_timelogin = -1;
            this.EnableButton();
            PublicControl.tvmessage = this.messregisterexception;
            PublicControl.iscallmessage = true;
        }
        // Also clears isLoginException, so when both arrive in the same frame only the
        // duplicate-login message is shown.
        if (this.isdangnhaptrung)
        {
            this.isLoginException = false;
            this.last_timelogin = -1;
            this.isdangnhaptrung = false;
            this.EnableButton();
            this.PanelLoading.SetActive(false);
            Debug.Log("dang nhap trung");
            PublicControl.tvmessage = this.messdangnhaptrung;
            PublicControl.iscallmessage = true;
        }
        // Only when no login error is pending this frame does Update go on to success, the avatar
        // download or Escape, so an error always wins over a late success flag.
        if (this.isLoginException)
        {
            this.isLoginException = false;
            this.last_timelogin = -1;
            this.EnableButton();
            this.PanelLoading.SetActive(false);
            PublicControl.tvmessage = this.messExceptionLogin;
            PublicControl.iscallmessage = true;
        }
        else
        {
            // Completes a login once GetTexture or exceptionvaolai has set isLoginSucess and
            // doneLogin has stored the player.
            if (this.isLoginSucess && ShareNetWork.player != null)
            {
                this.sDialogQuit.SetActive(false);
                // Saves what is typed in the fields; this happens before the fields are cleared a
                // few lines below.
                if (this.isNote)
                {
                    PlayerPrefs.SetString("loginname", this.sUserName.GetComponent<UIInput>().value.ToString());
                    PlayerPrefs.SetString("loginpass", this.sPass.GetComponent<UIInput>().value.ToString());
                }
                // Only user-name logins save style 3 here; the Facebook and credential-free logins
                // saved their style when the request was sent.
                if (this.isloginuser)
                {
                    this.isloginuser = false;
                    PlayerPrefs.SetInt("stylelogin", 3);
                }
                ShareNetWork.isshowinvitefriend = this.isLoginFace;
                // Gold spent in offline games before logging in is taken from the account and the
                // new total sent as Message(79). For example, 120 owned with 200 spent leaves 0,
                // not -80, and the counters and their prefs are reset.
                if (ShareNetWork.moneyusingplayoffline > 0)
                {
                    ShareNetWork.player.moneys -= ShareNetWork.moneyusingplayoffline;
                    if (ShareNetWork.player.moneys < 0)
                    {
                        ShareNetWork.player.moneys = 0;
                    }
                    Message message = new Message(79);
                    myIO.writeLong(ShareNetWork.player.moneys, message);
                    ShareNetWork.session.sendMessageTCP(message);
                    ShareNetWork.moneyusingplayoffline = 0;
                    ShareNetWork.numplayofflinenotlogin = 0;
                    PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
                    PlayerPrefs.SetString("moneyusingplayoffline", string.Empty + ShareNetWork.moneyusingplayoffline);
                }
                this.sUserName.GetComponent<UIInput>().value = string.Empty;
                this.sPass.GetComponent<UIInput>().value = string.Empty;
                this.sRUserName.GetComponent<UIInput>().value = string.Empty;
                this.sRPass.GetComponent<UIInput>().value = string.Empty;
                this.sRRePass.GetComponent<UIInput>().value = string.Empty;
                this.EnableButton();
                this.ButtonLogin.SetActive(true);
                this.sQuit.SetActive(true);
                this.sTroGiup.SetActive(true);
                this.DialogLoginUser.SetActive(false);
                this.DialogSignUp.SetActive(false);
                this.sBack.SetActive(false);
                // Cleared before the scene change so the next frame does not run this branch
                // again.
                this.isLoginSucess = false;
                this.FrameLogin.SetActive(false);
                // The first successful login on this device (pref "chaygamelandau" still 0) goes
                // to GamePlayHelpScene; an exception there falls back to the menu.
                if (PlayerPrefs.GetInt("chaygamelandau", 0) == 0)
                {
                    try
                    {
                        PlayerPrefs.SetInt("chaygamelandau", 1);
                        this.PanelLoading.SetActive(true);
                        UnityEngine.Resources.UnloadUnusedAssets();
                        AutoFade.LoadLevel("GamePlayHelpScene", 0.5f, 0.2f, UnityEngine.Color.clear);
                    }
                    catch (Exception ex)
                    {
                        goivaomenu();
                    }
                }
                else
                {
                    goivaomenu();
                }
            }
            else
            {
                // exceptionvaolai set this for Facebook logins; the picture download in GetTexture
                // then sets isLoginSucess, so the success branch runs on a later frame.
                if (this.isloadAvatar)
                {
                    this.isloadAvatar = false;
                    if (this.isLoginFace)
                    {
                        this.StartCoroutine(this.GetTexture(ShareNetWork.player.nick, 128, 128));
                    }
                }
                else
                {
                    if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
                    {
                        // Escape first closes the reconnect dialog, then leaves the user or
                        // sign-up dialog, and only otherwise offers to quit.
                        if (this.isnotconnected)
                        {
                            this.isnotconnected = false;
                            this.sFrameDialogReconnect.SetActive(false);
                            this.EnableButton();
                        }
                        else
                        {
                            if (this.iscallloginuser || this.isregister)
                            {
                                this.iscallloginuser = false;
                                this.isregister = false;
                                this.CallBack();
                            }
                            else
                            {
                                // During maintenance Escape does nothing, so the maintenance panel
                                // stays up.
                                if (ShareNetWork.baotri == 1)
                                {
                                    return;
                                }
                                this.DisButton();
                                // Calls showinter on the current Android activity through Unity's
                                // JNI bridge, then shows the quit dialog.
                                AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                                androidJavaObject.Call("showinter");
                                this.closedialog();
                                this.sDialogQuit.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Shows the login result message, works out the free-gold timer from the stamp in PlayerPrefs
    /// "freegold", and opens the menu.
    /// </summary>
    private void goivaomenu()
    {
        this.PanelLoading.SetActive(false);
        // Both table and tour ids loaded by sendInfofromPref are 0 or more, so the player had a
        // saved match, and a VN message replaces the server's login message.
        if (this.tableidloadpref >= 0 && this.touridloadpref >= 0)
        {
            PublicControl.tvmessage = VN.trandaucuabandaketthuc;
            PublicControl.iscallmessage = true;
        }
        else
        {
            PublicControl.tvmessage = this.messLoginSuccess;
            PublicControl.iscallmessage = true;
        }
        // Elapsed time since a fixed midnight: Days counts local midnights passed, and Hours,
        // Minutes and Seconds equal the current time of day. A stamp stored as
        // "Days:Hours:Minutes:Seconds" therefore records the day and the time of day.
        System.DateTime dateTime = new System.DateTime(1990, 10, 20);
        System.DateTime dateTime2 = System.DateTime.Now;
        long ticks = dateTime2.Ticks - dateTime.Ticks;
        TimeSpan timeSpan = new TimeSpan(ticks);
        string @string = PlayerPrefs.GetString("freegold", string.Empty);
        // No stamp yet: store the current one and start a full 59:59 countdown.
        if (@string.Equals(string.Empty))
        {
            PlayerPrefs.SetString("freegold", timeSpan.Days + ":" + timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds);
            ShareNetWork.minfreegold = 59;
            ShareNetWork.secfreegold = 59;
            ShareNetWork.iscallfreegold = true;
        }
        else
        {
            // j, k, l and i hold the stored days, hours, minutes and seconds; a stamp with fewer
            // than four parts or a non-number part throws and lands in the catch below.
            int i = 0;
            int j = i;
            int k = i;
            int l = i;
            try
            {
                j = int.Parse(@string.Split(':') [0]);
                k = int.Parse(@string.Split(':') [1]);
                l = int.Parse(@string.Split(':') [2]);
                i = int.Parse(@string.Split(':') [3]);
                // The stamp is from an earlier day, so the gold is ready whatever the time of day.
                if (j < timeSpan.Days)
                {
                    ShareNetWork.isdonefreegold = true;
                    // Reward by the level returned by ShareNetWork.getVip: 0 gives 500 and each
                    // level adds 500 up to 3000 at level 5; any other level keeps 500.
                    long num = 500;
                    if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
                    {
                        num = 500;
                    }
                    else
                    {
                        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
                        {
                            num = 1000;
                        }
                        else
                        {
                            if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
                            {
                                num = 1500;
                            }
                            else
                            {
                                if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
                                {
                                    num = 2000;
                                }
                                else
                                {
                                    if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
                                    {
                                        num = 2500;
                                    }
                                    else
                                    {
                                        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
                                        {
                                            num = 3000;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The label reads VN.nhancach followed by the amount and " G"; the ready
                    // branches neither rewrite the stamp nor set iscallfreegold.
                    this.tvFreeGold.GetComponent<UILabel>().text = VN.nhancach + num + " G";
                }
                else
                {
                    // A stamp from a later day than today (the clock went back) restarts the
                    // countdown from now.
                    if (j > timeSpan.Days)
                    {
                        PlayerPrefs.SetString("freegold", timeSpan.Days + ":" + timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds);
                        ShareNetWork.minfreegold = 59;
                        ShareNetWork.secfreegold = 59;
                        ShareNetWork.iscallfreegold = true;
                    }
                    else
                    {
                        if (k < timeSpan.Hours)
                        {
                            // Ready when at least two hours have passed, or exactly one with the
                            // stored minute reached. For example, stored 10:30 and now 12:05 gives
                            // 10 < 11, so it is ready; stored 10:30 and now 11:40 gives 30 <= 40,
                            // so it is ready too.
                            if (k < timeSpan.Hours - 1 || l <= timeSpan.Minutes)
                            {
                                ShareNetWork.isdonefreegold = true;
                                long num2 = 500;
                                if (ShareNetWork.getVip(ShareNetWork.player.vip) == 0)
                                {
                                    num2 = 500;
                                }
                                else
                                {
                                    if (ShareNetWork.getVip(ShareNetWork.player.vip) == 1)
                                    {
                                        num2 = 1000;
                                    }
                                    else
                                    {
                                        if (ShareNetWork.getVip(ShareNetWork.player.vip) == 2)
                                        {
                                            num2 = 1500;
                                        }
                                        else
                                        {
                                            if (ShareNetWork.getVip(ShareNetWork.player.vip) == 3)
                                            {
                                                num2 = 2000;
                                            }
                                            else
                                            {
                                                if (ShareNetWork.getVip(ShareNetWork.player.vip) == 4)
                                                {
                                                    num2 = 2500;
                                                }
                                                else
                                                {
                                                    if (ShareNetWork.getVip(ShareNetWork.player.vip) == 5)
                                                    {
                                                        num2 = 3000;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                this.tvFreeGold.GetComponent<UILabel>().text = VN.nhancach + num2 + " G";
                            }
                            else
                            {
                                // One hour later but before the stored minute: for example, stored
                                // 10:30:20 and now 11:15:40 gives 15 minutes, then seconds 20 <=
                                // 40 takes one minute off and gives 60-40+20 = 40, so 14:40
                                // remains.
                                ShareNetWork.minfreegold = l - timeSpan.Minutes;
                                if (i <= timeSpan.Seconds)
                                {
                                    ShareNetWork.minfreegold -= 1;
                                    ShareNetWork.secfreegold = 60 - timeSpan.Seconds + i;
                                }
                                else
                                {
                                    ShareNetWork.secfreegold = i - timeSpan.Seconds;
                                }
                                ShareNetWork.iscallfreegold = true;
                            }
                        }
                        else
                        {
                            // Stored hour later than now on the same day: the stamp is from the
                            // future, so the countdown restarts.
                            if (k > timeSpan.Hours)
                            {
                                PlayerPrefs.SetString("freegold", timeSpan.Days + ":" + timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds);
                                ShareNetWork.minfreegold = 59;
                                ShareNetWork.secfreegold = 59;
                                ShareNetWork.iscallfreegold = true;
                            }
                            else
                            {
                                // Same hour: a stored minute after the current one restarts the
                                // countdown, while an earlier one counts down from the minutes
                                // passed. For example, stored 10:20 and now 10:35:12 gives 59-15 =
                                // 44 minutes and 60-12 = 48 seconds.
                                if (l > timeSpan.Minutes)
                                {
                                    PlayerPrefs.SetString("freegold", timeSpan.Days + ":" + timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds);
                                    ShareNetWork.minfreegold = 59;
                                    ShareNetWork.secfreegold = 59;
                                }
                                else
                                {
                                    if (l < timeSpan.Minutes)
                                    {
                                        ShareNetWork.minfreegold = 59 - (timeSpan.Minutes - l);
                                        ShareNetWork.secfreegold = 60 - timeSpan.Seconds;
                                    }
                                    else
                                    {
                                        ShareNetWork.minfreegold = 59;
                                        ShareNetWork.secfreegold = 60 - timeSpan.Seconds;
                                    }
                                }
                                // Set for all three same-hour cases, including the restart one.
                                ShareNetWork.iscallfreegold = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse failure resets the stamp to now with a full countdown.
                PlayerPrefs.SetString("freegold", timeSpan.Days + ":" + timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds);
                ShareNetWork.minfreegold = 59;
                ShareNetWork.secfreegold = 59;
                ShareNetWork.iscallfreegold = true;
            }
        }
        // Runs whichever free-gold case applied, including after the catch.
        this.FrameMenu.SetActive(true);
        this.ScrollMenu.SetActive(true);
        this.Bottom.SetActive(true);
        this.TopTotalMoney.SetActive(true);
    }
    /// <summary>
    /// Downloads the 145x145 profile picture for uid from the Facebook Graph picture endpoint into
    /// ShareNative.textFb2 as a w by h DXT1 texture.
    /// </summary>
    private IEnumerator GetTexture(string uid, 
    int w, 
    int h)
    {
        WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=145&type=normal&width=145");
        yield return url;
        // On a download error ShareNative.textFb2 keeps its value, which OnEnable set to null.
        if (url.error == null)
        {
            ShareNative.textFb2 = new Texture2D(w, h, TextureFormat.DXT1, false);
            url.LoadImageIntoTexture(ShareNative.textFb2);
        }
        // Set whether or not the picture arrived, so a failed download does not block the login.
        this.isLoginSucess = true;
    }
    /// <summary>
    /// Handler for the login button: sends whatever is typed in the user-name and password fields.
    /// </summary>
    public void CallLogin()
    {
        ListAudio.numsound.Add("3");
        this.DisButton();
        this.CallLoginToServer(this.sUserName.GetComponent<UIInput>().value.ToString(), this.sPass.GetComponent<UIInput>().value.ToString());
    }
    /// <summary>
    /// Builds Message(1) in this order: kind byte 1, "channel:version", the device string, the
    /// language, byte 0, the device id, the push token, uid, pass, and the four ints from
    /// sendInfofromPref. The Facebook and credential-free variants change the kind byte and the
    /// credential strings.
    /// </summary>
    public void CallLoginToServer(string uid, 
    string pass)
    {
        ListAudio.numsound.Add("3");
        // Starts the 23-second request timeout checked in Update.
        this.last_timelogin = UnityEngine.Time.time;
        this.falsestylelogin();
        // Marks this as a user login so a reconnect replays it and success saves stylelogin 3.
        this.isloginuser = true;
        this.DisButton();
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                this.PanelLoading.SetActive(true);
                Message message = new Message(1);
                myIO.writeByte(1, message);
                myIO.writeString(ShareNetWork.channel + ":" + this.versioncode, message);
                myIO.writeString("androideng:" + this.devicename + ":" + this.devicemodel + ":" + this.osname, message);
                myIO.writeString(ShareNetWork.paramlanguage, message);
                myIO.writeByte(0, message);
                myIO.writeString(this.iddevice, message);
                myIO.writeString(ShareNetWork.devicepush, message);
                myIO.writeString(uid, message);
                myIO.writeString(pass, message);
                this.sendInfofromPref(message);
                // Listeners are registered before the message is queued so every reply kind for
                // this login comes back to this component.
                ShareNetWork.session.itsMessenger.setLoginListener(this);
                this.ackcontrol.SetActive(true);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                // The send is delayed two seconds by CallSendMessenger, so the loading panel is up
                // before any reply arrives.
                this.StartCoroutine(this.CallSendMessenger(message));
            }
            else
            {
                this.isnotconnected = true;
                this.PanelLoading.SetActive(false);
                this.closedialog();
                this.sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
            this.EnableButton();
            this.PanelLoading.SetActive(false);
        }
    }
    /// <summary>
    /// Reads ShareNetWork.session only after the two-second wait, so it uses whatever session
    /// exists then.
    /// </summary>
    private IEnumerator CallSendMessenger(Message message)
    {
        yield return new WaitForSeconds(2);
        ShareNetWork.session.sendMessageTCP(message);
    }
    public void CallRegister()
    {
        ListAudio.numsound.Add("3");
        this.falsestylelogin();
        this.isregister = true;
        // For example, a registration at t=100 blocks another until after t=110: a retry at t=105
        // only shows the wait message.
        if (this.last_timeregister == -1 || this.last_timeregister > 0 && UnityEngine.Time.time - this.last_timeregister > 10)
        {
            this.last_timeregister = UnityEngine.Time.time;
            // Also starts the 23-second request timeout in Update.
            this.last_timelogin = UnityEngine.Time.time;
            this.DisButton();
            this.CallRegisterToServer(this.sRUserName.GetComponent<UIInput>().value.ToString(), this.sRPass.GetComponent<UIInput>().value.ToString(), this.sRRePass.GetComponent<UIInput>().value.ToString());
        }
        else
        {
            this.EnableButton();
            PublicControl.tvmessage = VN.vuilongthuchienlaithaotacsau10s;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Message(3) starts with byte 0 and, unlike the login layout, has no extra byte after the
    /// language and no pref ints, and it ends with uid, pass and repass. It is sent at once without
    /// the two-second delay.
    /// </summary>
    public void CallRegisterToServer(string uid, 
    string pass, 
    string repass)
    {
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                Message message = new Message(3);
                myIO.writeByte(0, message);
                myIO.writeString(ShareNetWork.channel + ":" + this.versioncode, message);
                myIO.writeString("androideng:" + this.devicename + ":" + this.devicemodel + ":" + this.osname, message);
                myIO.writeString(ShareNetWork.paramlanguage, message);
                myIO.writeString(this.iddevice, message);
                myIO.writeString(ShareNetWork.devicepush, message);
                myIO.writeString(uid, message);
                myIO.writeString(pass, message);
                myIO.writeString(repass, message);
                ShareNetWork.session.itsMessenger.setLoginListener(this);
                this.ackcontrol.SetActive(true);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                // Only registration also registers the register listener, so exceptionRegister can
                // report an error.
                ShareNetWork.session.itsMessenger.setRegisterListener(this);
                ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                ShareNetWork.session.sendMessageTCP(message);
            }
            else
            {
                // When the server link dropped, the reconnect dialog opens while the loading panel
                // is left as it is.
                this.DisButton();
                this.isnotconnected = true;
                this.closedialog();
                this.sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            this.EnableButton();
            this.PanelLoading.SetActive(false);
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Opens the user-name dialog and swaps the login, quit and help buttons for the back button;
    /// Escape and CallBack undo this.
    /// </summary>
    public void CallDialogLoginUser()
    {
        ListAudio.numsound.Add("0");
        this.falsestylelogin();
        this.iscallloginuser = true;
        this.DialogLoginUser.SetActive(true);
        this.ButtonLogin.SetActive(false);
        this.sBack.SetActive(true);
        this.sQuit.SetActive(false);
        this.sTroGiup.SetActive(false);
    }
    /// <summary>
    /// Marking isregister lets Escape leave the sign-up dialog and lets a reconnect replay the
    /// registration.
    /// </summary>
    public void CallDialogSignUp()
    {
        ListAudio.numsound.Add("0");
        this.falsestylelogin();
        this.isregister = true;
        this.DialogLoginUser.SetActive(false);
        this.DialogSignUp.SetActive(true);
    }
    /// <summary>
    /// Login with no user name or password: kind byte 2 and no credential strings; on the send path
    /// stylelogin 2 is saved for auto-login.
    /// </summary>
    public void CallLoginQuest()
    {
        ListAudio.numsound.Add("3");
        this.last_timelogin = UnityEngine.Time.time;
        // Any exception while building or sending is swallowed, leaving the timeout in Update to
        // release the screen.
        try
        {
            this.falsestylelogin();
            this.isloginquest = true;
            if (ShareNetWork.IsConnected())
            {
                if (ShareNetWork.session != null && !ShareNetWork.disconnect)
                {
                    this.isLoginFace = false;
                    PlayerPrefs.SetInt("stylelogin", 2);
                    this.DisButton();
                    this.PanelLoading.SetActive(true);
                    Message message = new Message(1);
                    myIO.writeByte(2, message);
                    myIO.writeString(ShareNetWork.channel + ":" + this.versioncode, message);
                    myIO.writeString("androideng:" + this.devicename + ":" + this.devicemodel + ":" + this.osname, message);
                    myIO.writeString(ShareNetWork.paramlanguage, message);
                    myIO.writeByte(0, message);
                    myIO.writeString(this.iddevice, message);
                    myIO.writeString(ShareNetWork.devicepush, message);
                    this.sendInfofromPref(message);
                    ShareNetWork.session.itsMessenger.setLoginListener(this);
                    this.ackcontrol.SetActive(true);
                    ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
                    ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
                    ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
                    ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
                    this.StartCoroutine(this.CallSendMessenger(message));
                }
                else
                {
                    this.DisButton();
                    this.isnotconnected = true;
                    this.PanelLoading.SetActive(false);
                    this.closedialog();
                    this.sFrameDialogReconnect.SetActive(true);
                }
            }
            else
            {
                this.EnableButton();
                this.PanelLoading.SetActive(false);
                PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
                PublicControl.iscallmessage = true;
            }
        }
        catch (Exception ex)
        {
        }
    }
    /// <summary>
    /// Yes button of the reconnect dialog: it reads the server address again and reconnects through
    /// doWWW.
    /// </summary>
    public void CallYesReconnect()
    {
        ListAudio.numsound.Add("3");
        this.StartCoroutine(this.doWWW());
    }
    /// <summary>
    /// Waits for doccong to finish, then reads ShareNetWork.isConnect once to choose between
    /// replaying the request in Update and showing the failure message.
    /// </summary>
    private IEnumerator doWWW()
    {
        yield return this.StartCoroutine(this.doccong());
        if (ShareNetWork.isConnect)
        {
            // Arms the replay and the 20-second limit that Update checks.
            this.isreconnectyes = true;
            Debug.Log("ket noi server thanh cong");
            this.last_timereconnectyes = UnityEngine.Time.time;
            this.isnotconnected = false;
            this.sFrameDialogReconnect.SetActive(false);
            this.PanelLoading.SetActive(true);
        }
        else
        {
            this.PanelLoading.SetActive(false);
            this.EnableButton();
            PublicControl.tvmessage = VN.ketnoithatbai;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>Reads the server's address and connects; the login screen waits for it at the start.</summary>
    private IEnumerator doccong()
    {
        // The last saved port, or the default given here, is used when the lookup returns nothing.
        ShareNetWork.port = PlayerPrefs.GetInt("_port", 1919);
        string url = "http://203.0.113.10:8080/CollectionServices/readFile.jsp";
        WWW www = new WWW(url);
        yield return www;
        // The response text is expected as "host:port"; empty text keeps the current
        // ShareNetWork.defIP and the saved port.
        if (www != null && www.text != null && !www.text.Equals(string.Empty))
        {
            ShareNetWork.defIP = www.text.Split(':') [0].Trim();
            ShareNetWork.port = int.Parse(www.text.Split(':') [1]);
            PlayerPrefs.SetInt("_port", ShareNetWork.port);
        }
        // The connect attempt runs whether or not the lookup gave a new address.
        ShareNetWork.connectServer();
    }
    /// <summary>
    /// No button of the reconnect dialog: it closes the dialog and unlocks the screen without
    /// retrying.
    /// </summary>
    public void CallNoReConnect()
    {
        ListAudio.numsound.Add("3");
        this.isnotconnected = false;
        this.sFrameDialogReconnect.SetActive(false);
        this.EnableButton();
    }
    /// <summary>
    /// Starts a Facebook login through a new Face built with this component; the login message
    /// itself is built in CallLoginFaceToServer.
    /// </summary>
    public void CallLoginFace()
    {
        ListAudio.numsound.Add("3");
        this.last_timelogin = UnityEngine.Time.time;
        this.falsestylelogin();
        this.isLoginFace = true;
        if (ShareNetWork.IsConnected())
        {
            if (ShareNetWork.session != null && !ShareNetWork.disconnect)
            {
                // Saved at the start, so auto-login retries Facebook on the next launch even if
                // this attempt fails.
                PlayerPrefs.SetInt("stylelogin", 1);
                this.DisButton();
                this.PanelLoading.SetActive(true);
                ShareNative.face = new Face(this);
                ShareNative.face.CallFBInit();
            }
            else
            {
                this.DisButton();
                this.isnotconnected = true;
                this.PanelLoading.SetActive(false);
                this.closedialog();
                this.sFrameDialogReconnect.SetActive(true);
            }
        }
        else
        {
            this.EnableButton();
            this.PanelLoading.SetActive(false);
            PublicControl.tvmessage = VN.chuaketnoimangvuilongketnoidesudung;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Facebook login message: kind byte 0, then the same fields as CallLoginToServer, with uid and
    /// name in place of user name and password. It checks no connection and uses
    /// ShareNetWork.session directly.
    /// </summary>
    public void CallLoginFaceToServer(string uid, 
    string name)
    {
        Message message = new Message(1);
        myIO.writeByte(0, message);
        myIO.writeString(ShareNetWork.channel + ":" + this.versioncode, message);
        myIO.writeString("androideng:" + this.devicename + ":" + this.devicemodel + ":" + this.osname, message);
        myIO.writeString(ShareNetWork.paramlanguage, message);
        myIO.writeByte(0, message);
        myIO.writeString(this.iddevice, message);
        myIO.writeString(ShareNetWork.devicepush, message);
        myIO.writeString(uid, message);
        myIO.writeString(name, message);
        this.sendInfofromPref(message);
        ShareNetWork.session.itsMessenger.setLoginListener(this);
        this.ackcontrol.SetActive(true);
        ShareNetWork.session.itsMessenger.setUpdateVersionListener(this);
        ShareNetWork.session.itsMessenger.setDisVaoLaiListener(this);
        ShareNetWork.session.itsMessenger.setReConnectStartGameListener(this);
        ShareNetWork.session.itsMessenger.setReConnectStartGameCase4Listener(this);
        ShareNetWork.session.itsMessenger.setReConnectStartGameCase2Listener(this);
        ShareNetWork.session.itsMessenger.setDangNhapTrungListener(this);
        this.StartCoroutine(this.CallSendMessenger(message));
    }
    /// <summary>
    /// Turns the remember toggle off and persists it; credentials saved earlier stay in
    /// PlayerPrefs.
    /// </summary>
    public void CallNoteBut()
    {
        ListAudio.numsound.Add("3");
        this.Note.SetActive(false);
        this.NoteBut.SetActive(true);
        PlayerPrefs.SetInt("loginnote", 0);
        this.isNote = false;
    }
    /// <summary>
    /// Turns the remember toggle on; the credentials are written only on the next successful login.
    /// </summary>
    public void CallNote()
    {
        ListAudio.numsound.Add("3");
        this.Note.SetActive(true);
        this.NoteBut.SetActive(false);
        PlayerPrefs.SetInt("loginnote", 1);
        this.isNote = true;
    }
    /// <summary>
    /// Returns from the user or sign-up dialog to the main login buttons and unlocks them.
    /// </summary>
    private void CallBack()
    {
        ListAudio.numsound.Add("3");
        this.iscallloginuser = false;
        this.closedialog();
        this.EnableButton();
        this.ButtonLogin.SetActive(true);
        this.sQuit.SetActive(true);
        this.sTroGiup.SetActive(true);
        this.DialogLoginUser.SetActive(false);
        this.sDialogUpdate.SetActive(false);
        this.DialogSignUp.SetActive(false);
        this.sBack.SetActive(false);
    }
    /// <summary>
    /// Same order as Escape in Update: reconnect dialog first, then the user dialog, otherwise the
    /// quit dialog.
    /// </summary>
    private void CallQuit()
    {
        ListAudio.numsound.Add("3");
        if (this.isnotconnected)
        {
            this.isnotconnected = false;
            this.sFrameDialogReconnect.SetActive(false);
            this.EnableButton();
        }
        else
        {
            if (this.iscallloginuser)
            {
                this.CallBack();
            }
            else
            {
                this.DisButton();
                this.closedialog();
                AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                androidJavaObject.Call("showinter");
                this.sDialogQuit.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Confirms quitting: calls showinter on the Android activity and then quits.
    /// </summary>
    public void CallYes()
    {
        ListAudio.numsound.Add("3");
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        androidJavaObject.Call("showinter");
        UnityEngine.Application.Quit();
    }
    /// <summary>
    /// Opens the update link from doneupdateversion, or the fallback when it is empty, and quits so
    /// the user can install the new version.
    /// </summary>
    public void CallYesUpdate()
    {
        ListAudio.numsound.Add("3");
        if (this.linkupdate.Equals(string.Empty))
        {
            this.linkupdate = "https://play.google.com/store/apps/details?id=com.gamestudio.poolbilliardpro";
        }
        UnityEngine.Application.OpenURL(this.linkupdate);
        UnityEngine.Application.Quit();
    }
    public void CallNo()
    {
        ListAudio.numsound.Add("3");
        this.EnableButton();
        this.sDialogQuit.SetActive(false);
    }
    public void CallNoUpdate()
    {
        ListAudio.numsound.Add("3");
        this.EnableButton();
        this.sDialogUpdate.SetActive(false);
    }
    /// <summary>
    /// Stores the logged-in player and the success message for goivaomenu. It does not set
    /// isLoginSucess; the login is completed later through exceptionvaolai or GetTexture.
    /// </summary>
    public virtual void doneLogin(Player player, 
    string mess)
    {
        ShareNetWork.player = player;
        // A win count kept from a tournament overrides the one from the server, once.
        if (ShareNetWork.issetnumwintour)
        {
            ShareNetWork.issetnumwintour = false;
            ShareNetWork.player.numwin = ShareNetWork.numwin;
        }
        // shopstick holds "id&flag" entries joined by ':'; the first entry whose flag is 1 gives
        // idstick. For example, "3&0:7&1:9&0" gives 7.
        for (int i = 0; i < ShareNetWork.player.shopstick.Split(':').Length; i++)
        {
            if (System.Convert.ToInt16(player.shopstick.Split(':') [i].Split('&') [1]) == 1)
            {
                try
                {
                    ShareNetWork.player.idstick = System.Convert.ToInt16(player.shopstick.Split(':') [i].Split('&') [0]);
                }
                catch (System.Exception exception)
                {
                }
                break;
            }
        }
        ShareNetWork.isLogin = true;
        this.messLoginSuccess = mess;
    }
    /// <summary>
    /// Only records the message; Update shows it and unlocks the screen on the next frame.
    /// </summary>
    public virtual void exceptionLogin(string mess)
    {
        this.isLoginException = true;
        this.messExceptionLogin = mess;
    }
    /// <summary>
    /// Turning off the BoxColliders on the nine buttons stops taps from reaching them while a
    /// request is pending; EnableButton turns the same nine back on.
    /// </summary>
    private void DisButton()
    {
        this.sButtonFace.GetComponent<BoxCollider>().enabled = false;
        this.sButtonUser.GetComponent<BoxCollider>().enabled = false;
        this.sButtonQuest.GetComponent<BoxCollider>().enabled = false;
        this.sButtonGoogle.GetComponent<BoxCollider>().enabled = false;
        this.sTroGiup.GetComponent<BoxCollider>().enabled = false;
        this.sShare.GetComponent<BoxCollider>().enabled = false;
        this.sQuit.GetComponent<BoxCollider>().enabled = false;
        this.sButtonLogin.GetComponent<BoxCollider>().enabled = false;
        this.sButtonRegister.GetComponent<BoxCollider>().enabled = false;
    }
    private void EnableButton()
    {
        this.sButtonFace.GetComponent<BoxCollider>().enabled = true;
        this.sButtonUser.GetComponent<BoxCollider>().enabled = true;
        this.sButtonQuest.GetComponent<BoxCollider>().enabled = true;
        this.sButtonGoogle.GetComponent<BoxCollider>().enabled = true;
        this.sTroGiup.GetComponent<BoxCollider>().enabled = true;
        this.sShare.GetComponent<BoxCollider>().enabled = true;
        this.sQuit.GetComponent<BoxCollider>().enabled = true;
        this.sButtonLogin.GetComponent<BoxCollider>().enabled = true;
        this.sButtonRegister.GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Called when a Facebook login is cancelled: releases the loading panel and buttons without
    /// touching the timeout.
    /// </summary>
    internal void CallCancelLoginFace()
    {
        this.PanelLoading.SetActive(false);
        this.EnableButton();
    }
    /// <summary>
    /// First half of the rejoin condition in Update; the second half (a non-zero numvaolai and a
    /// matching ssl) comes from a reconnect handler.
    /// </summary>
    public virtual void donevaolai()
    {
        ShareNetWork.player.iswaitvaolai = true;
    }
    /// <summary>
    /// Builds a table with the two given players and sends the player into
    /// GamePlayVirUserComputerScene through the flag Update checks.
    /// </summary>
    public virtual void playwithuservirtual(int tourid, 
    int tableid, 
    long money, 
    bool simple, 
    int userid1, 
    string nick1, 
    string name1, 
    long xp1, 
    int login1, 
    int idstick1, 
    long vip1, 
    int userid2, 
    string nick2, 
    string name2, 
    long xp2, 
    int login2, 
    int idstick2, 
    long vip2)
    {
        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.player.table.money = money;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        // Each entry whose nick equals the logged-in nick becomes table.you and any other becomes
        // table.sale; for example, nicks "a" and "b" with player nick "b" give you = b and sale =
        // a.
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.virtualuser = true;
        this.isplayreconnectvirtualuser = true;
    }
    /// <summary>
    /// The server reports no match to rejoin: a Facebook login first fetches the picture through
    /// isloadAvatar, and any other login completes at once.
    /// </summary>
    public virtual void exceptionvaolai()
    {
        if (this.isLoginFace)
        {
            this.isloadAvatar = true;
        }
        else
        {
            this.isLoginSucess = true;
        }
    }
    /// <summary>
    /// Restores a match after a disconnect from the server's snapshot into ShareNetWork statics,
    /// then sets numvaolai so that Update, once donevaolai has arrived, loads GamePlayScene.
    /// </summary>
    public virtual void donereconnectstartgamecase2(string sml, 
    string ssl, 
    string ml, 
    string sl, 
    string tc, 
    bool sishootable, 
    bool sisnewshot, 
    int hostplayerin, 
    float sxtimeline, 
    bool hasshoted, 
    bool spenalty, 
    int sfirstmove, 
    bool spenaltyadv, 
    int sfirstmoveadv, 
    int tourid, 
    int tableid, 
    long money, 
    bool simple, 
    int userid1, 
    string nick1, 
    string name1, 
    long xp1, 
    int login1, 
    int idstick1, 
    int userid2, 
    string nick2, 
    string name2, 
    long xp2, 
    int login2, 
    int idstick2, 
    int isaftershot, 
    double dx, 
    double dy, 
    double dz, 
    double hitx, 
    double hity, 
    double power, 
    double cuex, 
    double cuey, 
    int[] newpos, 
    double[] newarc, 
    long vip1, 
    long vip2)
    {
        // The snapshot is for another player when ssl differs from this player's nick:
        // Messenger.isrecv17 is cleared and nothing is stored.
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        // Clears three Messenger receive flags with one value before the saved state is applied.
        bool flag = false;
        Messenger.isrecvforshootball = flag;
        Messenger.isrecvforcallhole = flag;
        Messenger.isrecvforxinthua = flag;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;
        ShareNetWork.hasshoted = hasshoted;
        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;
        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;
        ShareNetWork.reconnewpos = newpos;
        ShareNetWork.reconnewarc = newarc;
        ShareNetWork.ssl = ssl;
        // A non-zero value that, together with ShareNetWork.ssl set just above, satisfies the
        // rejoin check in Update.
        ShareNetWork.player.numvaolai = 19;
    }
    public virtual void donereconnectstartgamecase4(string sml, 
    string ssl, 
    string ml, 
    string sl, 
    string tc, 
    bool sishootable, 
    bool sisnewshot, 
    int hostplayerin, 
    float sxtimeline, 
    float[] sposx, 
    float[] sposy, 
    int[] singame, 
    bool[] ssmallball, 
    bool[] sbigball, 
    bool spenalty, 
    int sfirstmove, 
    bool spenaltyadv, 
    int sfirstmoveadv, 
    int snbih, 
    int[] slocalbih, 
    bool sselectballforfirstplayer, 
    bool sselectballforsecondplayer, 
    bool sendgameplayer1, 
    bool sendgameplayer2, 
    bool sisselectball, 
    int slocalballfirsttouch, 
    bool localnewballinhole, 
    bool localball0inhole, 
    bool localball8inhole, 
    int localnumberballinwall, 
    bool localsmallballinwall, 
    bool localbigballinwall, 
    int tourid, 
    int tableid, 
    long money, 
    bool simple, 
    int userid1, 
    string nick1, 
    string name1, 
    long xp1, 
    int login1, 
    int userid2, 
    string nick2, 
    string name2, 
    long xp2, 
    int login2)
    {
    }
    /// <summary>
    /// Fuller rejoin snapshot than the case-2 handler: it also restores ball positions, balls in
    /// play, pocket and selection state, with the same player check and table rebuild.
    /// </summary>
    public virtual void donereconnectstartgame(string sml, 
    string ssl, 
    string ml, 
    string sl, 
    string tc, 
    bool sishootable, 
    bool sisnewshot, 
    int hostplayerin, 
    float sxtimeline, 
    double[] sposx, 
    double[] sposy, 
    int[] singame, 
    bool[] ssmallball, 
    bool[] sbigball, 
    bool spenalty, 
    int sfirstmove, 
    bool spenaltyadv, 
    int sfirstmoveadv, 
    int snbih, 
    int[] slocalbih, 
    bool sselectballforfirstplayer, 
    bool sselectballforsecondplayer, 
    bool sendgameplayer1, 
    bool sendgameplayer2, 
    bool sisselectball, 
    int slocalballfirsttouch, 
    bool localballfirstcontactinwall, 
    bool localnewballinhole, 
    bool localball0inhole, 
    bool localball8inhole, 
    int localnumberballinwall, 
    bool localsmallballinwall, 
    bool localbigballinwall, 
    bool localselectholehasball, 
    bool localselectholehasbigball, 
    bool localselectholehassmallball, 
    int tourid, 
    int tableid, 
    long money, 
    bool simple, 
    int userid1, 
    string nick1, 
    string name1, 
    long xp1, 
    int login1, 
    int idstick1, 
    int userid2, 
    string nick2, 
    string name2, 
    long xp2, 
    int login2, 
    int idstick2, 
    int isaftershot, 
    double dx, 
    double dy, 
    double dz, 
    double hitx, 
    double hity, 
    double power, 
    double cuex, 
    double cuey, 
    int hshr, 
    bool ishr, 
    long vip1, 
    long vip2)
    {
        if (!ssl.Equals(ShareNetWork.player.nick))
        {
            Messenger.isrecv17 = false;
            return;
        }
        bool flag = false;
        Messenger.isrecvforshootball = flag;
        Messenger.isrecvforcallhole = flag;
        Messenger.isrecvforxinthua = flag;
        ShareNetWork.sml = sml;
        ShareNetWork.sl = sl;
        ShareNetWork.ml = ml;
        ShareNetWork.tc = tc;
        ShareNetWork.sishootable = sishootable;
        ShareNetWork.sisnewshot = sisnewshot;
        ShareNetWork.sxtimeline = sxtimeline;
        ShareNetWork.hostplayerin = hostplayerin;
        // These arrays are stored by reference; OnEnable sets the same statics back to null before
        // the next login.
        ShareNetWork.sposx = sposx;
        ShareNetWork.sposy = sposy;
        ShareNetWork.singame = singame;
        ShareNetWork.ssmallball = ssmallball;
        ShareNetWork.sbigball = sbigball;
        ShareNetWork.spenalty = spenalty;
        ShareNetWork.sfirstmove = sfirstmove;
        ShareNetWork.sfirstmoveadv = sfirstmoveadv;
        ShareNetWork.spenaltyadv = spenaltyadv;
        ShareNetWork.snbih = snbih;
        ShareNetWork.slocalbih = slocalbih;
        ShareNetWork.sselectballforfirstplayer = sselectballforfirstplayer;
        ShareNetWork.sselectballforsecondplayer = sselectballforsecondplayer;
        ShareNetWork.sendgameplayer1 = sendgameplayer1;
        ShareNetWork.sendgameplayer2 = sendgameplayer2;
        ShareNetWork.sisselectball = sisselectball;
        ShareNetWork.slocalballfirsttouch = slocalballfirsttouch;
        ShareNetWork.localfirstcontactinwall = localballfirstcontactinwall;
        ShareNetWork.localnewballinhole = localnewballinhole;
        ShareNetWork.localball0inhole = localball0inhole;
        ShareNetWork.localball8inhole = localball8inhole;
        ShareNetWork.localnumberballinwall = localnumberballinwall;
        ShareNetWork.localsmallballinwall = localsmallballinwall;
        ShareNetWork.localbigballinwall = localbigballinwall;
        ShareNetWork.localselectholehasball = localselectholehasball;
        ShareNetWork.localselectholehasbigball = localselectholehasbigball;
        ShareNetWork.localselectholehassmallball = localselectholehassmallball;
        ShareNetWork.temptable = new Table();
        ShareNetWork.temptable.money = money;
        ShareNetWork.temptable.tableId = tableid;
        ShareNetWork.temptable.tourid = tourid;
        ShareNetWork.temptable.simple = simple;
        ShareNetWork.player.table = ShareNetWork.temptable;
        ShareNetWork.tempplayer1 = new Player(userid1, nick1, name1, xp1, login1, idstick1, vip1);
        ShareNetWork.tempplayer2 = new Player(userid2, nick2, name2, xp2, login2, idstick2, vip2);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer1);
        ShareNetWork.player.table.Listlayer.Add(ShareNetWork.tempplayer2);
        for (int i = 0; i < ShareNetWork.player.table.Listlayer.Count; i++)
        {
            if (ShareNetWork.player.table.Listlayer[i].nick.Equals(ShareNetWork.player.nick))
            {
                ShareNetWork.player.table.you = ShareNetWork.player.table.Listlayer[i];
            }
            else
            {
                ShareNetWork.player.table.sale = ShareNetWork.player.table.Listlayer[i];
            }
        }
        ShareNetWork.isaftershot = isaftershot;
        ShareNetWork.dx = dx;
        ShareNetWork.dy = dy;
        ShareNetWork.dz = dz;
        ShareNetWork.hitx = hitx;
        ShareNetWork.hity = hity;
        ShareNetWork.power = power;
        ShareNetWork.cuex = cuex;
        ShareNetWork.cuey = cuey;
        ShareNetWork.hasselectholerecv = hshr;
        ShareNetWork.isselectholerecv = ishr;
        ShareNetWork.ssl = ssl;
        // Uses a different non-zero marker than the case-2 handler, with the same effect on the
        // rejoin check.
        ShareNetWork.player.numvaolai = 17;
    }
    /// <summary>
    /// Only records the message; Update shows it, unlocks the buttons and stops the 23-second
    /// timeout.
    /// </summary>
    public virtual void exceptionRegister(string mess)
    {
        this.isexceptionregister = true;
        this.messregisterexception = mess;
    }
    /// <summary>
    /// The stored link is what CallYesUpdate later opens.
    /// </summary>
    public virtual void doneupdateversion(string link)
    {
        this.isupdateversion = true;
        this.linkupdate = link;
    }
    /// <summary>
    /// Only records the message; Update shows it and clears any login error from the same frame.
    /// </summary>
    public virtual void donedangnhaptrung(string mess)
    {
        this.isdangnhaptrung = true;
        this.messdangnhaptrung = mess;
    }
    /// <summary>
    /// Appends four ints read from ShareNative prefs in the order tour id, table id, simple,
    /// tournament id; the tour and table ids are also kept for goivaomenu.
    /// </summary>
    private void sendInfofromPref(Message mes)
    {
        this.touridloadpref = ShareNative.LoadTouridFromPref();
        this.tableidloadpref = ShareNative.LoadTableidFromPref();
        this.idtournamentpref = ShareNative.LoadIdTournamentFromPref();
        myIO.writeInt(this.touridloadpref, mes);
        myIO.writeInt(this.tableidloadpref, mes);
        myIO.writeInt(ShareNative.LoadSimpleFromPref(), mes);
        myIO.writeInt(this.idtournamentpref, mes);
    }
    public void CallPlayOffline()
    {
        this.DisButton();
        this.DialogPlayOffline.SetActive(true);
    }
    /// <summary>
    /// Offline play without login is capped at 10 games, and each game adds 50 to the gold taken at
    /// the next login. For example, three games add 150; at the 11th attempt the count is 10 and a
    /// message asks the user to log in.
    /// </summary>
    public void CallComPlay()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", string.Empty + ShareNetWork.moneyusingplayoffline);
            UnityEngine.Resources.UnloadUnusedAssets();
            AutoFade.LoadLevel("GamePlayLowAIComputerScene", 0.5f, 0.2f, UnityEngine.Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }
    /// <summary>
    /// Same cap and charge as CallComPlay, but loads GamePlayComputerScene.
    /// </summary>
    public void Call2Play()
    {
        if (ShareNetWork.numplayofflinenotlogin < 10)
        {
            ShareNetWork.numplayofflinenotlogin++;
            PlayerPrefs.SetInt("numplayofflinenotlogin", ShareNetWork.numplayofflinenotlogin);
            ShareNetWork.moneyusingplayoffline += 50;
            PlayerPrefs.SetString("moneyusingplayoffline", string.Empty + ShareNetWork.moneyusingplayoffline);
            UnityEngine.Resources.UnloadUnusedAssets();
            AutoFade.LoadLevel("GamePlayComputerScene", 0.5f, 0.2f, UnityEngine.Color.clear);
        }
        else
        {
            PublicControl.tvmessage = VN.bancandangnhapdetieptucchoi;
            PublicControl.iscallmessage = true;
        }
    }
    public void CallCloseDialogOffline()
    {
        this.DialogPlayOffline.SetActive(false);
        this.EnableButton();
    }
    public void CallTroGiup()
    {
        ListAudio.numsound.Add("3");
        UnityEngine.Resources.UnloadUnusedAssets();
        AutoFade.LoadLevel("TroGiup", 0.5f, 0.2f, UnityEngine.Color.clear);
    }
    /// <summary>
    /// Reuses the existing ShareNative.face to post the share, or creates one with the share
    /// arguments and initialises it.
    /// </summary>
    public void CallShare()
    {
        ListAudio.numsound.Add("3");
        if (ShareNative.face != null)
        {
            ShareNative.face.CallFBFeed(this.cap, this.des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
        }
        else
        {
            ShareNative.face = new Face(this, true, this.cap, this.des, "http://media.example:8086/adicons/banner/quang-cao_shareface.jpg");
            ShareNative.face.CallFBInit();
        }
    }
}
