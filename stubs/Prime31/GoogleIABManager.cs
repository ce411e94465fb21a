// Stands in for Prime31's GoogleIABManager (the object that receives Google Play billing's answers
// and raises them as events). Here it also delivers the answers of the IAP stand-in, one frame on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GoogleIABManager : MonoBehaviour
	{
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;

		private static GoogleIABManager instance;

		private List<Action> pendingAnswers = new List<Action>();

		// Raises the answer of an inventory query: the purchases that the store holds and the skus asked.
		internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null)
				queryInventorySucceededEvent(purchases, skus);
		}

		// Queues a store answer; it is delivered in this object's next Update.
		internal static void Answer(Action answer)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GoogleIABManager");
				instance = go.AddComponent<GoogleIABManager>();
				DontDestroyOnLoad(go);
			}
			instance.pendingAnswers.Add(answer);
		}

		private void Update()
		{
			List<Action> answers = pendingAnswers;
			pendingAnswers = new List<Action>();

			foreach (Action answer in answers)
			{
				answer();
			}
		}
	}
}
