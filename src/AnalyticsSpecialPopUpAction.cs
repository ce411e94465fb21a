/// <summary>
/// Its member name, through ToString, is the third part of special pop-up "Navigation" ids.
/// </summary>
public enum AnalyticsSpecialPopUpAction
{
	VIEW,
	CLICK,
	IGNORE
}
