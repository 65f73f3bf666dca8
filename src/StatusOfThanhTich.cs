/// <summary>
/// The in-game awards, sent to the server as one byte (msg 49): a combination, the cue ball off a rail first, a bank
/// shot, 2, 3 or 4 balls in one shot, and the game won in one turn.
/// </summary>
public class StatusOfThanhTich
{
	public const int cotinhtoigianmuon = 0;
	public const int cotinhchamnhau = 1;
	public const int cotinhthudinhthomfmvaolo = 2;
	public const int BONGVAOLO2NGU = 3;
	public const int BONGVAOLO3NGU = 4;
	public const int BONGVAOLO4NGU = 5;
	public const int bongvao5bi1luot = 6;
}
