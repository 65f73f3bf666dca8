/// <summary>The spin in the game against the virtual user: the same hit point.</summary>
public class OfflineVirUserHitPoint : HitPoint
{
}
