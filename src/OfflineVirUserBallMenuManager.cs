/// <summary>The group menus of the game against the virtual user: the same menus.</summary>
public class OfflineVirUserBallMenuManager : BallMenuManager
{
}
