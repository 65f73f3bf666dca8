/// <summary>
/// The server's ruling on a shot or a turn that ran out (the action codes of doneaftershot and doneendtimeline),
/// the same codes the game against the virtual user rules with.
/// </summary>
public class StatusOfCodeAction
{
	/// <summary>Game over: the player this code is for lost (FOLD_FOR_YOU) or won (FOLD_TIMELINE).</summary>
	public const int FOLD_FOR_YOU = 0;
	public const int FOLD_TIMELINE = 4;
	/// <summary>The shooter keeps the turn: a legal pocket that may settle the groups, or one that does not.</summary>
	public const int FOLL_AFTER_FOLD_INTIMELINE_CUECOLLECTION = 1;
	public const int FOLL_AFTER_FOLD_INTIMELINE = 5;
	/// <summary>The turn passes with no foul.</summary>
	public const int END_TURN = 3;
	/// <summary>The turn passes with the cue ball in hand behind the head string (as after a turn that ran out).</summary>
	public const int END_TURN_INTIMELINE = 6;
	/// <summary>The turn passes with the cue ball in hand anywhere (as after a foul).</summary>
	public const int FOLL_AFTER_FOLD_INTIMELINE_INROUND = 7;
	/// <summary>A foul with the cue ball pocketed (it comes back out), or without.</summary>
	public const int FOLD_INTIMELINE_CUECOLLECTION = 20;
	public const int FOLD_INTIMELINE = 21;
	/// <summary>The shooter keeps the turn and the groups are settled: the host solids, or the host stripes.</summary>
	public const int START_TURN_SELECT_BALL = 11;
	public const int START_TURN_SELECT_BALL_INZONE = 12;
}
