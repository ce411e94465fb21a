/*
 * Measures how long an item stays selected and, when the timer ends, reports the last threshold
 * from timeLimits that was reached as a GameAnalytics design event under itemName. A timer that
 * ends before reaching any threshold reports nothing.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class AnalyticsTimerItem : MonoBehaviour {

	float timePassed;
	public int[] timeLimits;
	int actualLimit;
	public string itemName;
	[HideInInspector]
	public bool timerActive = false;
	
	// Use this for initialization
	void Start () {
		timePassed = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if (timerActive) {
			timePassed += Time.deltaTime;
			checkLimits ();				
		}
	}

	void OnDisable() {
		endTimer ();
	}

	/// <summary>
	/// Keeps the limit matching the current whole second. With limits {5, 10, 30}, ending at 12.3 s
	/// reports 10.
	/// </summary>
	void checkLimits() {
		foreach (int item in timeLimits) {
			if (item == (int)timePassed) {
				actualLimit = item;
			}
		}
	}

	/// <summary>
	/// Ends and reports any running timer under its old name before renaming, then starts fresh.
	/// </summary>
	public void initTimer(string newItemName) {
		if (timerActive) {
			endTimer();
		} 
		itemName = newItemName;
		initTimer ();
	}

	public void initTimer() {
		if (!timerActive) {
			timePassed = 0.0f;
			actualLimit = -1;
			timerActive = true;
		}
	}

	/// <summary>
	/// Safe to call repeatedly: timerActive is cleared on the first call, so OnDisable and explicit
	/// calls report at most once.
	/// </summary>
	public void endTimer() {
		if (itemName != null) {
			if (timerActive) {
				timerActive = false;
				if (actualLimit != -1)
					GA_Design.NewEvent(itemName, actualLimit);
			}
		}
	}
}
