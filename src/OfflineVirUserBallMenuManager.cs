/// <summary>
/// The group menus of the game against the virtual user: the same menus, the other way round (slot 1 the local
/// player's), its game naming a slot's group by the stripes.
/// </summary>
public class OfflineVirUserBallMenuManager : BallMenuManager
{
	public override void setrightpos(bool stripes, int slot)
	{
		base.setrightpos(!stripes, slot);
	}

	public override void setVisibleFirstBallMenu8(bool b)
	{
		base.setVisibleFirstBallMenu8(!b);
	}
}
