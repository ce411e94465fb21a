/*
 * Names an item, defaulting to its GameObject name, and on selection only ends the timers of its
 * exclusive items without starting a timer of its own.
 */
using UnityEngine;

public class AnalyticsItemSelectable : MonoBehaviour
{
	public string itemName;
	AnalyticsExcluyentChecker analyticsEC;

	// Use this for initialization
	void Awake () {
		if (string.IsNullOrEmpty (itemName)) {
			itemName = gameObject.name;
		}
		analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker> ();
	}

	public void selectItem() {
		if (analyticsEC != null) {
			analyticsEC.checkExcluyentItems();
		}
	}
}
