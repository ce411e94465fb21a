/// <summary>
/// Three positions; with no values given, they are 0, 1 and 2.
/// </summary>
public enum IngamePromoButtonPosition
{
	HOME,
	ACTIVITY,
	TOP_LEFT
}
