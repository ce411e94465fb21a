/*
 * Holds one payment entry built from its JSON id and string map; missing keys leave fields null,
 * and both image paths are formed from the bundle ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class Payment
{
	public string id;
	public string bundleId;
	public string bundleId2;
	public string bundleIdGroup;
	public string imagePath;
	public string imagePath2;
	public string showPrice;

	public Payment(string idValue, Dictionary<string, string> values)
	{
		id = idValue;
		values.TryGetValue("BundleID", out bundleId);
		values.TryGetValue("BundleID2", out bundleId2);
		values.TryGetValue("BundleIDGroup", out bundleIdGroup);
		imagePath = "http://content.example/MNB2/" + bundleId + ".png";
		imagePath2 = "http://content.example/MNB2/" + bundleId2 + ".png";
		values.TryGetValue("showPrice", out showPrice);
	}
}
