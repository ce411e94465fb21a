using UnityEngine;

/// <summary>
/// Base of the managers that live once. Instance gives the one in the scene, else makes a
/// GameObject named after the type that is kept across loads, as AnalyticsManager_old.GetInstance
/// does. A destroyed instance compares equal to null, so the next read looks again.
/// </summary>
public class SingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();

				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
			}
			return instance;
		}
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
