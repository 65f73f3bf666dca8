/// <summary>
/// Table.iwin once a game is over, as the game against the virtual user sets it (1 with the losing text, 0 with the
/// win banner); -1 until then.
/// </summary>
public class StatusOfWinLose
{
	public const int WIN = 1;
	public const int LOSE = 0;
}
