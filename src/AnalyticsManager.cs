using GameAnalyticsSDK;

/// <summary>
/// Sends each tracked action to GameAnalytics as a design event. The event id joins the values
/// given with ':', e.g. "Navigation:BTN:com.example.app"; a null or empty value is left out.
/// </summary>
public class AnalyticsManager
{
	protected static AnalyticsManager instance;

	public static AnalyticsManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AnalyticsManager();
		}
		return instance;
	}

	// "StartApp"
	public void TrackStartApp()
	{
		SendEvent("StartApp");
	}

	// "Navigation:<type>:<target>"
	public void TrackNavigation(AnalyticsNavigationType type, string target)
	{
		SendEvent("Navigation", type.ToString(), target);
	}

	// "Navigation:<type>:<action>:<target>"
	public void TrackNavigationSpecialPopUp(AnalyticsNavigationType type, AnalyticsSpecialPopUpAction action, string target)
	{
		SendEvent("Navigation", type.ToString(), action.ToString(), target);
	}

	// "HomeCollection:<appId>:Installed" or "HomeCollection:<appId>:NotInstalled"
	public void TrackHomeCollectionAppCheck(string appId, bool isInstalled)
	{
		SendEvent("HomeCollection", appId, isInstalled ? "Installed" : "NotInstalled");
	}

	// "PlayInScene:<character>"
	public void TrackPlayInScene(AnalyticsCharacterType character)
	{
		SendEvent("PlayInScene", character.ToString());
	}

	// "Purchase:Ok:<productId>"
	public void TrackPurchaseOk(string productId)
	{
		SendEvent("Purchase", "Ok", productId);
	}

	// "Purchase:Cancel:<productId>"
	public void TrackPurchaseCancel(string productId)
	{
		SendEvent("Purchase", "Cancel", productId);
	}

	private void SendEvent(params string[] parts)
	{
		string eventId = string.Empty;

		foreach (string part in parts)
		{
			if (!string.IsNullOrEmpty(part))
			{
				eventId += (eventId == string.Empty) ? part : ":" + part;
			}
		}

		GA_Design.NewEvent(eventId);
	}
}
