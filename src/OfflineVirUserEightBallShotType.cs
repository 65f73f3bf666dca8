/// <summary>
/// The shot stages of the game against the virtual user: the same as the online game's.
/// </summary>
public class OfflineVirUserEightBallShotType : EightBallShotType
{
}
