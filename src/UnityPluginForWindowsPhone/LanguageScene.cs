/*
 * Holds the user-facing English text of the game as public static string fields on one class, so
 * any code can read a label as LanguageScene.name without creating an instance. The values fall
 * into rough groups: feedback reasons, login and registration labels, game-mode names with their
 * rule texts, tournament rule texts, shop and VIP labels, profile statistics labels, tournament
 * table headings, and connection or confirmation messages. Multi-line entries are built with "\n"
 * breaks and, for the longer rule texts, string concatenation across several source lines. The
 * fields are neither const nor readonly, so any code can assign a new value at runtime, and every
 * later read sees the new text.
 */
using UnityEngine;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// Has no instance state, so callers use the static fields directly rather than an object of
	/// this type.
	/// </summary>
	public class LanguageScene
	{

		/// <summary>
		/// The constructor is empty, and creating an instance gives no access to anything beyond
		/// the static fields.
		/// </summary>
		public LanguageScene ()
		{
		}

		/// <summary>
		/// The "\n\n" pairs put a blank line between the entries, so the text shows as separated
		/// rows in a single label.
		/// </summary>
		public static string about = "Version: 4.0.2\n\nDate of update: 23/11/2015\n\nVersion code: 82\n\nSize: 43Mb\n\nLanguge: English\n\nDevelopers: Orbitel\n\n2014 Copyright";
		/// <summary>
		/// Choices offered as feedback reasons, from liking or disliking the game to other reasons.
		/// </summary>
		public static string itemthich = "I Like billiard pro";
		public static string itemghet = "I hate  billiard pro";
		public static string itemcantrogiup = "I need help";
		public static string itemkhongvochoidc = "I'm not into playing";
		public static string itemthongbaoloi = "Report a bug.";
		public static string itemgopynangcap = "Comments Upgrade game.";
		public static string itemlydokhac = "Other reasons.";
		/// <summary>
		/// Labels and input hints for the login and registration forms, including the
		/// retype-password field.
		/// </summary>
		public static string login = "LOGIN";
		public static string account = "Account";
		public static string password = "Password";
		public static string remembertlogin = "Remember account";
		public static string register = "REGISTER";
		public static string retypepass = "Retype password";
		public static string inputaccounthere = "Input account here";
		public static string inputpasswordhere = "Input password here";
		public static string gamemode = "GAME MODE";
		public static string entryfee50 = "Entry fee: 50";
		
		/// <summary>
		/// Headings and placeholder for the feedback form, where a reason is chosen and content is
		/// typed.
		/// </summary>
		public static string readsonsfeedback = "Reasons Feedback:";
		public static string contentfeedback = "Content Feedback:";
		public static string enteryourfeedback = "Enter your content";
		
		/// <summary>
		/// Short button captions for inviting, rewards, achievements and comments.
		/// </summary>
		public static string moiban = "Invite";
		public static string nhanngay = "Reward";
		public static string thanhtich = "Achievement";
		public static string nhanthuong = "Get Reward";
		public static string gopy = "Comments";
		
		public static string prize = "Prize:";
		public static string playersonline = "Players online";
		public static string entryfee = "Entry fee:";
		public static string typegame8ball = "Type game: 8 ball";
		
		/// <summary>
		/// Names of the game-mode variants, which differ in whether a pocket must be called and
		/// whether the aiming guideline is shown.
		/// </summary>
		public static string callpocketon8ball = "Call Pocket on 8 ball";
		public static string standard = "Standard";
		public static string callpocketon8ballnoguiline = "Call Pocket on 8 ball - No guideline";
		public static string callpocketnoguideline = "Call Pocket - No guideline";
		
		/// <summary>
		/// The match rules for the "All in" mode, as one string. Each '' pair is two apostrophes
		/// rather than a double-quote character, so it shows exactly as written. The section
		/// headings and the dash-prefixed rules are on separate lines.
		/// </summary>
		public static string hcm = "All in:\n"
				+"-This is an ''All in'' match, the winnings will be the entire coin balance of the player with the least coins.\n" 
				+"Winning:\n"
				+"-Pot the 8 ball after potting all your balls\n"
				+"-Win 2/3 games to win the match\n"
				+"Losing:\n-Potting the 8 ball before your own balls are potted\n"
				+"-Potting the cue ball and the 8 ball together";
		/// <summary>
		/// A shorter rule text with only the Winning and Losing sections, without an all-in stake
		/// or a best-of-three requirement.
		/// </summary>
		public static string hanoi = "Winning\n-Pot the 8 ball after potting all your balls\n"
				+"Losing\n-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together";
		/// <summary>
		/// Rule text for a called-pocket mode without a guideline, adding a Foul section for balls
		/// that drop into a pocket other than the chosen one.
		/// </summary>
		public static string moscow = "Winning\n-Pot the 8 ball in the chosen pocket\n-No guide line\n"
				+"Losing\n-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together\n"
				+"-Potting the 8 ball into any pocket other than the chosen one\n"
				+"Foul\n"
				+"-Any of your ball enter a different pocket than the chosen pocket first";
		/// <summary>
		/// The same called-pocket rules as the previous text, but with the winning condition of
		/// clearing your own balls first.
		/// </summary>
		public static string tokyo = "Winning\n-Pot the 8 ball after potting all your balls\n"
				+"-Pot the 8 ball in the chosen pocket\n"
				+"Losing\n-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together\n"
				+"-Potting the 8 ball into any pocket other than the chosen one\n"
				+"Foul\n-Any of your ball enter a different pocket than the chosen pocket first";
		
		
		/// <summary>
		/// The tournament rule texts start with the condition for winning the whole tournament and
		/// then give the rules for a single game.
		/// </summary>
		public static string vietnamtour = "Tournament winning:\n- Win all the games of the tournament \n" 
				+"Game winning:\n"
				+"-Pot the 8 ball after potting all your balls\n"
				+"Game Losing:\n"
				+"-Potting the 8 ball before your own balls are cleared.\n"
				+ "-Potting the cue ball and the 8 ball together";
		
		public static string chinatour = "Tournament winning:\n- Win all the games of the tournament \n"
				+"Game winning:\n"
				+"-Pot the 8 ball after potting all your balls\n"
				+"Game losing:\n"
				+"-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together";
		/// <summary>
		/// Tournament version of the called-pocket rules, with extra Foul lines placed after the
		/// game-losing lines.
		/// </summary>
		public static string germantour = "Tournament winning:\n- Win all the games of the tournament \n"
				+"Game winning\n"
				+"-Pot the 8 ball after potting all your balls\n"
				+"-Pot the 8 ball in the chosen pocket\n"
				+"Game losing\n"
				+"-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together\n"
				+"-Potting the 8 ball into any pocket other than the chosen one\n"
				+"Foul in game\n"
				+"-Any of your ball enter a different pocket than the chosen pocket first\n"
				+"-Any of your ball enter a different pocket than the chosen pocket first";
		
		/// <summary>
		/// Has the same sections as the previous tournament text, and its Foul section has a single
		/// line.
		/// </summary>
		public static string americatour = "Tournament winning:\n- Win all the games of the tournament \n"
				+"Game winning\n"
				+"-Pot the 8 ball after potting all your balls\n"
				+"-Pot the 8 ball in the chosen pocket\n"
				+"Game losing\n"
				+"-Potting the 8 ball before your own balls are cleared.\n"
				+"-Potting the cue ball and the 8 ball together\n"
				+"-Potting the 8 ball into any pocket other than the chosen one\n"
				+"Foul in game\n"
				+"-Any of your ball enter a different pocket than the chosen pocket first";
		/// <summary>
		/// Names of the shot controls, followed by labels for VIP points and buying or getting gold
		/// and diamonds.
		/// </summary>
		public static string force = "Force";
		public static string aim = "Aim";
		public static string spin = "Spin";
		public static string earnvippointsbuypurchasingdiamondsorgold = "Earn VIP points by purchasing Diamonds or Gold";
		public static string youare = "You are";
		public static string vippoint = "VIP point";
		public static string buygolds = "Buy Golds";
		public static string buydiamond = "Buy Diamond";
		public static string freegold = "Free Golds";
		public static string nofriend = "No Friends";
		/// <summary>
		/// Column headings for the player table, written in capitals.
		/// </summary>
		public static string numberhoa = "NUMBER";
		public static string playernamehoa = "PLAYER NAME";
		public static string levelhoa = "LEVEL";
		public static string achievementhoa = "RANK";
		public static string inviteplayhoa = "INVITE PLAY";
		/// <summary>
		/// Messages and menu captions for empty reward lists, sharing, the choice of login method,
		/// and settings.
		/// </summary>
		public static string noreward = "No ReWard!";
		public static string shareappswithyourfriend = "Share apps with your friends";
		public static string loginfacebook = "Login facebook";
		public static string loginzalravan = "Login Orbitel";
		public static string loginguestaccount = "Login guest account";
		public static string changepassword = "Change Password";
		public static string moregame = "More game";
		public static string help = "Help";
		public static string sound = "Sound";
		public static string showinvitationtoplay = "Show invitation to play";
		/// <summary>
		/// Labels for the change-password form in the settings screen.
		/// </summary>
		public static string cahngepasssetting = "CHANGE PASSWORD";
		public static string oldpasssetting = "Old PassWord";
		public static string newpasssetting = "New PassWord";
		public static string retynewpasssetting = "Retype PassWord";
		
		
		/// <summary>
		/// Profile statistics labels. Each ends with a colon so it reads as a caption placed before
		/// a value.
		/// </summary>
		public static string rank = "Rank:";
		public static string totalwinnings = "Total winnings:";
		public static string earnwinnings = "Earn winnings:";
		public static string winthebiggest = "Win the biggest:";
		public static string tournamentwon = "Tournament won:";
		public static string gamewon = "Game won:";
		public static string winpercentage = "Win percentage:";
		public static string winstreak = "Win streak:";
		public static string ballsintothehole = "Balls into the hole:";
		public static string newestfriends = "Newest friends";
		public static string newestachievement = "Newest achievement:";
		/// <summary>
		/// Headings for the tournament and leaderboard screens, in capitals like the other table
		/// headings.
		/// </summary>
		public static string playvswinhoa = "PLAY & WIN";
		public static string tournamenthoa = "TOURNAMENT";
		public static string winningshoa = "WINNINGS";
		public static string timeremaininghoa = "TIME REMAINING";
		public static string top3awards = "Top 3 Awards";
		public static string tophoa = "TOP";
		public static string victorieshoa = "VICTORIES";
		/// <summary>
		/// Labels for a tournament's details: the medal condition, the prize, the type and the
		/// knockout rule.
		/// </summary>
		public static string sosanvodichgiaidau = "Tournament won to get medal";
		public static string giaithuonghoa = "PRIZE:";
		public static string kieuchoitieuchuan = "Type:";
		public static string theleloaitructiep = "Rule: Knockout";
		
		/// <summary>
		/// Labels for the tournament lobby, covering the player count, entry fee, free entry, and
		/// the names of the rounds.
		/// </summary>
		public static string socothu8 = "Players: 8";
		public static string phithamgia = "Entry fee";
		public static string mienphi = "Free Entry";
		
		public static string prizetour = "Prize";
		public static string vongloai = "Round 1";
		public static string vongchungket = "Final Round";
		
		/// <summary>
		/// Messages for failed connections, not enough gold, and confirming an exit.
		/// </summary>
		public static string noconnection = "No connection. Please try again!";
		public static string level = "Level";
		public static string youarenotgoldtoplay = "You are not enough gold to play!";
		public static string doyouwantexitthegame = "Do you want to exit the game?";
		/// <summary>
		/// The update prompt lists the new features on separate lines and says the player's data is
		/// kept.
		/// </summary>
		public static string upateversion = "Get the latest version with new feature:\n- Better Performance\n- New and Improved Interface\nPlease update to play better, your data will not be lost . Thank you!";
		public static string contentrategame = "Would you mind to RATE the game and let us know how you like it?";
		public static string baotrihethong = "The system is maintenance please come back later";
		public static string nonetwork = "No network, you want to try again?";
		
		/// <summary>
		/// Prompts shown in dialogs and notifications, such as tournament gold checks, quit
		/// confirmation, the spin purchase, and invitations.
		/// </summary>
		public static string notgoldtoplaytournament = "You are not enough gold to play tournament!";
		public static string thongbaohoa = "INFO";
		public static string doyouwanttoquit = "Do you want to quit?";
		public static string spinpurchase = "SPIN PURCHASE";
		public static string ihavejustspinnedluckybox = "I've just spinned lucky box";
		public static string finalroundinvitation = "Final Round Invitation";
		
		public static string tournamentinvitation = "Tournament Invitation";
		
	}
}
