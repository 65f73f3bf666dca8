/// <summary>
/// The turn clock of the game against the virtual user. It is the game's to rule when a turn runs out: the turn passes
/// with the cue ball in hand behind the head string, as the server rules online.
/// </summary>
public class OfflineVirUserEightBallTimeLine : EightBallTimeLine
{
	/// <summary>The clock is set up (the game waits for it).</summary>
	public static bool initflag
	{
		get { return initsafetime; }
	}

	protected override void timeout()
	{
		OfflineVirUserEightBallClientGamePlay.setparabeforeshot();
		OfflineVirUserEightBallClientGamePlay.doneaftershot(StatusOfCodeAction.END_TURN_INTIMELINE, StatusOfCodeAction.END_TURN_INTIMELINE, OfflineVirUserEightBallClientGamePlay.gamerule.getshottype(), OfflineVirUserEightBallClientGamePlay.endgameplayer1, OfflineVirUserEightBallClientGamePlay.endgameplayer2, 7, -1, OfflineVirUserEightBallClientGamePlay.turnnum);
	}

	public static void resetstaticvar()
	{
		initsafetime = resettimeline = setclienttimeline = false;
		timeRemaining = TURN;
	}
}
