/// <summary>
/// The table kinds (Table.tourid): the all-in table (simpleplayId 7) plays rounds until one player has won two.
/// </summary>
public class StatusOfTour
{
	public const int FOUR_ROUND_TOUR = 7;
}
