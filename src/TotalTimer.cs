using UnityEngine;

/// <summary>
/// The total clocks, 180 s a player (1 the local player, 2 the opponent): the clock of the player on turn runs while
/// the turn is open, down to 0. The labels show them as m:ss.
/// </summary>
public class TotalTimer : MonoBehaviour
{
	public static int totaltime1 = 180;
	public static int totaltime2 = 180;
	public GameObject tvtotaltime1;
	public GameObject tvtotaltime2;
	private float tick;

	private void Update()
	{
		if (!running())
		{
			tick = Time.time;
		}
		else if (Time.time - tick >= 1f)
		{
			tick += 1f;
			if (ClientMoveBall.current.localonturn)
			{
				totaltime1 = System.Math.Max(0, totaltime1 - 1);
			}
			else
			{
				totaltime2 = System.Math.Max(0, totaltime2 - 1);
			}
		}
		tvtotaltime1.GetComponent<UILabel>().text = totaltime1 / 60 + ":" + (totaltime1 % 60).ToString("00");
		tvtotaltime2.GetComponent<UILabel>().text = totaltime2 / 60 + ":" + (totaltime2 % 60).ToString("00");
	}

	protected virtual bool running()
	{
		return ClientMoveBall.current.turnopen;
	}
}
