using UnityEngine;

/// <summary>
/// The two group menus once the groups are settled, online slot 1 the opponent's and slot 2 the local player's (the
/// game against the virtual user has them the other way round): seven ball icons each (menu1ball0..6, menu2ball0..6),
/// showing the group's balls still on the table, and the 8 (menu1eight, menu2eight) once that player is on it.
/// </summary>
public class BallMenuManager : MonoBehaviour
{
	public GameObject menu1;
	public GameObject menu2;
	public GameObject[] menu1ball;
	public GameObject[] menu2ball;
	public GameObject menu1eight;
	public GameObject menu2eight;

	/// <summary>A new game: no menus.</summary>
	public void reStart()
	{
		menu1.SetActive(false);
		menu2.SetActive(false);
		menu1eight.SetActive(false);
		menu2eight.SetActive(false);
	}

	public void setVisiblaAll()
	{
		menu1.SetActive(true);
		menu2.SetActive(true);
	}

	/// <summary>The slot's icons are the solids (1..7) or the stripes (9..15).</summary>
	public virtual void setrightpos(bool solids, int slot)
	{
		GameObject[] icons = slot == 1 ? menu1ball : menu2ball;
		for (int i = 0; i < 7; i++)
		{
			icons[i].GetComponent<UISprite>().spriteName = "ball" + (solids ? i + 1 : i + 9);
		}
	}

	/// <summary>The slot shows the balls of its group still on the table (remaining[i] for its i-th ball).</summary>
	public void setballpos(bool[] remaining, int slot)
	{
		GameObject[] icons = slot == 1 ? menu1ball : menu2ball;
		for (int i = 0; i < 7; i++)
		{
			icons[i].SetActive(remaining[i]);
		}
	}

	/// <summary>
	/// The 8 joins the menu of slot 1 (b) or slot 2 (!b): each caller passes the slot of the player now on the 8 so,
	/// the host's and the guest's view alike.
	/// </summary>
	public virtual void setVisibleFirstBallMenu8(bool b)
	{
		(b ? menu1eight : menu2eight).SetActive(true);
	}

	public void setVisibleSecondBallMenu8(bool b)
	{
		setVisibleFirstBallMenu8(b);
	}
}
