/// <summary>
/// How an online game ended, handed to the Game scene in ShareNetWork.iGameOver (apart from the values other screens
/// use: 0, 1, 2, 3, 5).
/// </summary>
public class StatusOfStartGame
{
	public const int OTHER_FOLD = 4;
	public const int GAMEOVER_INROUND = 6;
	public const int GAMEOVER_ERROR = 7;
}
