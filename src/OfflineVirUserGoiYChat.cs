/// <summary>Chat suggestions in the game against the virtual user: the same suggestions.</summary>
public class OfflineVirUserGoiYChat : GoiYChat
{
}
