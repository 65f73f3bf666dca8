/// <summary>
/// The stage of a game a shot is taken in: the break, the open table (no groups yet), then groups set.
/// </summary>
public class EightBallShotType
{
	public const int FIRST_SHOT = 0;
	public const int SHOT_BALL_NOT_SPEC = 1;
	public const int SHOT_BALL_HAS_SPEC = 2;
}
