/// <summary>
/// Its member name, through ToString, is the second part of "Navigation" event ids.
/// </summary>
public enum AnalyticsNavigationType
{
	AD,
	BTN,
	CrossPopUp,
	OFFER,
	STORE
}
