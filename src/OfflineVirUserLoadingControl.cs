/// <summary>
/// The loading screen of the game against the virtual user. The game shows it when it puts its table away (the game
/// is over, or the connection was lost): then it goes back to the Game scene, which shows how the game ended.
/// </summary>
public class OfflineVirUserLoadingControl : LoadingControl
{
}
