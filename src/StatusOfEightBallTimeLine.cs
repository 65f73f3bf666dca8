/// <summary>
/// The cue ball in hand a turn starts with (EightBallMoveCueBall.firstmove): none, behind the head string (the
/// break, a turn that ran out) or anywhere on the table (after a foul).
/// </summary>
public class StatusOfEightBallTimeLine
{
	public const int STATUS_NOTHING = 0;
	public const int ALWAYS_TIMELINE = 1;
	public const int TIME_OUT_OF_AFTERSHOT = 5;
}
