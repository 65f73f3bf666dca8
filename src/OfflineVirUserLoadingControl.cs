/// <summary>
/// The loading screen before the table against the virtual user.
/// </summary>
public class OfflineVirUserLoadingControl : LoadingControl
{
}
