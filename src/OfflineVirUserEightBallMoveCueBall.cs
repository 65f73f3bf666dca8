/// <summary>The cue ball in hand in the game against the virtual user: the table takes the cue ball's place through the game.</summary>
public class OfflineVirUserEightBallMoveCueBall : EightBallMoveCueBall
{
	protected override void placed()
	{
		OfflineVirUserEightBallClientGamePlay.setPosforCueBall();
	}
}
