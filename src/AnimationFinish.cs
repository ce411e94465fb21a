/*
 * Calls functionName via SendMessage on target, falling back to the object named ColliderDrag and
 * caching it.
 */
using UnityEngine;

public class AnimationFinish : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void onFinishAnim ()
	{
		if (target == null) {
			target = GameObject.Find("ColliderDrag");
		}

		target.SendMessage(functionName);
	}
}
