/// <summary>
/// The stage of a tournament (ShareNetWork.stagetournament): 0 the quarter-final, 1 the semi-final, 2 the final.
/// </summary>
public class StatusOfStateOfFacebookTourney
{
	public const int FINAL = 2;
}
