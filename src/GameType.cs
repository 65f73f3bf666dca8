/// <summary>
/// The stage of the shot the server ruled on (its ost): the texts after the shot are chosen by it. They are the
/// shot stages of EightBallShotType: the break, the open table and groups set.
/// </summary>
public class GameType
{
	public const int NORMAL = 0;
	public const int CHINHBONG = 1;
	public const int BREAKBALL = 2;
}
