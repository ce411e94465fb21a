/// <summary>
/// The A/B segment letter ("A" or "B") that AnalyticsManager_old computes at app start; null
/// before that, so the caller's id then names no config and the default one is used.
/// </summary>
public static class ABTestManager
{
	public static string GetABTypeSuffix()
	{
		return AnalyticsManager_old.GetInstance().GetSegment();
	}
}
