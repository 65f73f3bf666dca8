using UnityEngine;

/// <summary>
/// The turn clock: timeRemaining runs down 5 units a second from TURN (30 s) while a turn is open. A new turn
/// (setclienttimeline) fills it and starts it, a shot (resettimeline) stops and fills it. It is set up once the game
/// has begun (initsafetime). Online the server keeps the turn's time and rules when it runs out.
/// </summary>
public class EightBallTimeLine : MonoBehaviour
{
	public const float TURN = 150f;
	public static bool resettimeline;
	public static bool setclienttimeline;
	public static bool initsafetime;
	public static float timeRemaining = TURN;
	public GameObject tvtimeline;
	private static bool running;

	private void OnEnable()
	{
		initsafetime = resettimeline = setclienttimeline = false;
	}

	private void Update()
	{
		if (!initsafetime)
		{
			if (!ClientMoveBall.current.gamestarted)
			{
				return;
			}
			initsafetime = running = true;
			timeRemaining = TURN;
		}
		if (resettimeline)
		{
			resettimeline = running = false;
			timeRemaining = TURN;
		}
		if (setclienttimeline)
		{
			setclienttimeline = false;
			running = true;
			timeRemaining = TURN;
		}
		if (running && ClientMoveBall.current.turnopen)
		{
			timeRemaining -= 5f * Time.deltaTime;
			if (timeRemaining <= 0f)
			{
				timeRemaining = 0f;
				running = false;
				timeout();
			}
		}
		tvtimeline.GetComponent<UILabel>().text = ((int)System.Math.Ceiling(timeRemaining / 5f)).ToString();
	}

	/// <summary>The turn ran out.</summary>
	protected virtual void timeout()
	{
	}
}
