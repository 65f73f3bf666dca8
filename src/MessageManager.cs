using UnityEngine;

/// <summary>
/// The strip of the balls pocketed by the last shot: six slots (ballmenu0..5 for slots 1..6), each showing the icon
/// of the ball put in it (ballicon0..15, ball n's icon).
/// </summary>
public class MessageManager : MonoBehaviour
{
	public GameObject[] ballmenu;
	public GameObject[] ballicon;

	public void setBallMenuVisible(int slot)
	{
		ballmenu[slot - 1].SetActive(true);
	}

	public void setBallMenuInvisible(int slot)
	{
		ballmenu[slot - 1].SetActive(false);
	}

	/// <summary>Shows ball n's icon (numbers off the balls are ignored).</summary>
	public void setVisible(int n)
	{
		if (n >= 0 && n < ballicon.Length)
		{
			ballicon[n].SetActive(true);
		}
	}

	public void setInvisible(int n)
	{
		if (n >= 0 && n < ballicon.Length)
		{
			ballicon[n].SetActive(false);
		}
	}

	/// <summary>Puts ball n's icon in the slot.</summary>
	public void setBallPos(int n, int slot)
	{
		if (n >= 0 && n < ballicon.Length)
		{
			ballicon[n].transform.parent = ballmenu[slot - 1].transform;
			ballicon[n].transform.position = ballmenu[slot - 1].transform.position;
		}
	}
}
