/// <summary>The strip of the balls pocketed by the last shot in the game against the virtual user: the same strip.</summary>
public class OfflineVirUserMessageManager : MessageManager
{
}
