/*
 * Tests that the game's tracking calls become GameAnalytics design and error events with their
 * values, and that timer items that exclude each other report time. Each test makes calls and then
 * reads what was recorded, either as joined strings through Events() or as raw entries in
 * GA_Wrapper.Events.
 */
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

/// <summary>J35: what the game tracks reaches GameAnalytics with its values.</summary>
public class AnalyticsTests : GameTest
{
	[Fact]
	public void EachTrackedActionIsADesignEventWithItsValues()
	{
		AnalyticsManager analytics = AnalyticsManager.GetInstance();
		analytics.TrackNavigation(AnalyticsNavigationType.BTN, "com.test.app");
		analytics.TrackNavigation(AnalyticsNavigationType.STORE, null);
		analytics.TrackNavigationSpecialPopUp(AnalyticsNavigationType.CrossPopUp, AnalyticsSpecialPopUpAction.CLICK, "com.test.app");
		analytics.TrackHomeCollectionAppCheck("com.test.app", false);
		analytics.TrackPlayInScene(AnalyticsCharacterType.ALISON);
		analytics.TrackPurchaseOk("com.test.pack");
		analytics.TrackPurchaseCancel("com.test.pack");

		// Parts join with colons. A null package adds nothing after STORE, and a false install
		// check is written as NotInstalled.
		Assert.Equal(new[]
		{
			"Navigation:BTN:com.test.app", "Navigation:STORE", "Navigation:CrossPopUp:CLICK:com.test.app",
			"HomeCollection:com.test.app:NotInstalled", "PlayInScene:ALISON", "Purchase:Ok:com.test.pack",
			"Purchase:Cancel:com.test.pack"
		}, Events());
	}

	[Fact]
	public void ASceneStartTracksTheMotherBeingPlayed()
	{
		// With the mother "Negra" selected, starting the scene is expected to track CLAIRE.
		UIManager.selectedMom = "Negra";
		StartScene(ScenesConstants.SCENE_HOMECOLLECTION);
		Assert.Contains("PlayInScene:CLAIRE", Events());
	}

	[Fact]
	public void ErrorEventsKeepTheirSeverity()
	{
		GA_Error.NewEvent(GA_Error.GAErrorSeverity.GAErrorSeverityWarning, "low memory");
		// Events[0] is the first recorded entry, so the test reads the event it just sent.
		Assert.Equal(GA_Error.GAErrorSeverity.GAErrorSeverityWarning, GA_Wrapper.Events[0].severity);
		Assert.Equal("low memory", GA_Wrapper.Events[0].message);
	}

	[Fact]
	public void SelectingAnItemTimesItAndEndsTheExclusiveOnesWithTheLimitTheyReached()
	{
		GameObject other = null, item = null;
		Host.Build(() =>
		{
			other = Make("other", null, typeof(AnalyticsTimerItem), typeof(AnalyticsExcluyentChecker));
			item = Make("item", null, typeof(AnalyticsTimerItem), typeof(AnalyticsExcluyentChecker));
			item.GetComponent<AnalyticsExcluyentChecker>().itemsExcluyents = new[] { other };
			other.GetComponent<AnalyticsExcluyentChecker>().itemsExcluyents = new[] { item };
			// other's limits are 1, 2 and 5 seconds and item's only limit is 1. After 2.5 seconds
			// other has passed 1 and 2 but not 5, so the expected value is 2.
			other.GetComponent<AnalyticsTimerItem>().timeLimits = new[] { 1, 2, 5 };
			item.GetComponent<AnalyticsTimerItem>().timeLimits = new[] { 1 };
		});
		other.GetComponent<AnalyticsTimerItem>().initTimer("other");
		Host.Run(2.5f);

		item.GetComponent<AnalyticsTimerItem>().itemName = "item";
		// Selecting item starts its own timer and stops other, the item it excludes. Stopping
		// other sends the single event checked below.
		item.GetComponent<AnalyticsExcluyentChecker>().selectItem();

		Assert.True(item.GetComponent<AnalyticsTimerItem>().timerActive);
		Assert.False(other.GetComponent<AnalyticsTimerItem>().timerActive);
		Assert.Equal("other", GA_Wrapper.Events[0].eventID);
		Assert.Equal(2f, GA_Wrapper.Events[0].eventValue);

		// item is stopped here with no time run since it started, before its 1-second limit. No
		// second event is expected.
		other.GetComponent<AnalyticsExcluyentChecker>().selectItem();
		Assert.False(item.GetComponent<AnalyticsTimerItem>().timerActive);
		Assert.Single(GA_Wrapper.Events);
	}
}
