/// <summary>The cue at the side of the table in the game against the virtual user: the same cue.</summary>
public class OfflineVirUserStick : Stick
{
}
