using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// The finding of an opponent (the FindPlayer scene, and the invite panel once an invitation is accepted): asks the
/// server for a game at the table player.simpleplayId and waits. On the server's answer it seats the player
/// (player.table, playcontrol) and opens GamePlayScene against a player, or GamePlayVirUserComputerScene against
/// the virtual user, whom the server seats when nobody comes within its wait.
/// </summary>
public class FindPlayerControl : MonoBehaviour, findplayerListener
{
	public GameObject tvFind;

	Table table;
	bool virtualuser, isshootable;
	int hostplayer;

	void OnEnable () {
		table = null;
		// The game asked for starts with its link up: a UDP link that an earlier game or a pause dropped opens again
		// with the game's next message.
		ShareNetWork.disconnectudp = false;
		tvFind.GetComponent<UILabel> ().text = VN.dangchodoithu;
		ShareNetWork.session.itsMessenger.setFindPlayerListener (this);
		Message m = new Message (MessageId.FINDGAME);
		myIO.writeInt (ShareNetWork.player.simpleplayId, m);
		ShareNetWork.session.sendMessageTCP (m);
	}

	void Update () {
		if (table == null)
			return;
		Table t = table;
		table = null;
		foreach (Player p in t.Listlayer) {
			if (p.nick.Equals (ShareNetWork.player.nick))
				t.you = p;
			else
				t.sale = p;
		}
		ShareNetWork.player.table = t;
		if (virtualuser) {
			// A new game against the virtual user (virtualuser would mean one taken up again).
			ShareNetWork.virtualuser = false;
			ShareNetWork.virfirstturn = isshootable;
			AutoFade.LoadLevel ("GamePlayVirUserComputerScene", 0.5f, 0.2f, Color.clear);
			return;
		}
		playcontrol.resetstaticvar ();
		playcontrol.hostplayer = hostplayer;
		playcontrol.isshootable = isshootable;
		playcontrol.isnewshot = true;
		AutoFade.LoadLevel ("GamePlayScene", 0.5f, 0.2f, Color.clear);
	}

	public virtual void donefindplayer (bool virtualuser, int hostplayer, bool isshootable, Table table) {
		this.virtualuser = virtualuser;
		this.hostplayer = hostplayer;
		this.isshootable = isshootable;
		this.table = table;
	}
}
