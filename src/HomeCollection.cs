/*
 * Waits each frame until the home collection manager has final buttons, then instantiates the
 * manager's final template under the given parent.
 */
using System.Collections;
using UnityEngine;

public class HomeCollection : MonoBehaviour
{
	public GameObject templatePrefab;
	public Transform prefabParentTransform;
	
	
	void Start () 
	{
		StartCoroutine("ConfigurePrefab");
	}
	
	IEnumerator ConfigurePrefab()
	{
		while (SingletonGameObject<HomeCollectionManager>.Instance.GetFinalButtons().Count == 0)
		{
			yield return null;
		}
		
		templatePrefab = Instantiate(SingletonGameObject<HomeCollectionManager>.Instance.GetFinalTemplate()) as GameObject;
		templatePrefab.transform.SetParent(prefabParentTransform);
		// SetParent keeps the world position, so the anchored position and scale are reset
		// afterwards to put the template at the parent's anchor at unit size.
		templatePrefab.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		templatePrefab.transform.localScale = new Vector3(1, 1, 1);
	}
}
