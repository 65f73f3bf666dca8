/// <summary>The total clocks of the game against the virtual user; canceltime stops them (the game is paused or left).</summary>
public class OfflineVirUserTotalTimer : TotalTimer
{
	public static bool canceltime;

	private void OnEnable()
	{
		canceltime = false;
	}

	protected override bool running()
	{
		return !canceltime && base.running();
	}
}
