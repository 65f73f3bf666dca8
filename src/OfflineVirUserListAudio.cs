/// <summary>The sound of the game against the virtual user: the same sound.</summary>
public class OfflineVirUserListAudio : MainListAudio
{
}
