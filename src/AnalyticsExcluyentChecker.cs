/*
 * Times how long an item stays selected and keeps a group of items mutually exclusive: selecting
 * this item starts its own timer and ends the timers on every object listed in itemsExcluyents.
 * Disabling the object ends its timer, which reports the result.
 */
using UnityEngine;

public class AnalyticsExcluyentChecker : MonoBehaviour
{
	AnalyticsTimerItem AnalyticsTI;
	public GameObject[] itemsExcluyents;
	
	// Use this for initialization
	void Start () {
		// Cached in Start, so selectItem does nothing if it is called before Start has run or if
		// the object has no timer.
		AnalyticsTI = gameObject.GetComponent<AnalyticsTimerItem> ();
	}

	void OnDisable() {
		if (AnalyticsTI != null) {
			AnalyticsTI.endTimer ();
		}
	}

	public void selectItem() {
		if (AnalyticsTI != null) {
			// Selecting an item that is already timing neither restarts its timer nor touches the
			// other items.
			if (!AnalyticsTI.timerActive){
				AnalyticsTI.initTimer();
				checkExcluyentItems();
			}
		}
	}

	public void checkExcluyentItems() {
		foreach (GameObject go in itemsExcluyents) {
			AnalyticsTimerItem ATI = go.GetComponent<AnalyticsTimerItem>();
			if (ATI != null) {
				go.GetComponent<AnalyticsTimerItem>().endTimer ();
			}
		}
	}
}
