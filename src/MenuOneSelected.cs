/*
 * Keeps at most one button in buttons selected through ActivatePressed. indexSelected is -2 after
 * Awake, so the first unselectAll clears every button; -1 means none is selected. selectIndex(-1)
 * clears the selection, and every selectIndex call also plays tutorial when it is set.
 */
using UnityEngine;

public class MenuOneSelected : MonoBehaviour
{
	public GameObject[] buttons;
	public int indexSelected;
	public Animation tutorial;

	void Awake ()
	{
		indexSelected = -2;
		unselectAll ();
	}

	public void unselectAll ()
	{
		if (indexSelected == -2) {
			foreach (GameObject item in buttons) {
				item.GetComponent<ActivatePressed> ().Selected (false);
			}
		} else if (indexSelected != -1) {
			buttons [indexSelected].GetComponent<ActivatePressed> ().Selected (false);
		}
		indexSelected = -1;
	}

	public void selectIndex (int newIndex)
	{
		unselectAll ();
		indexSelected = newIndex;
		if(tutorial != null)
		{
			tutorial.enabled = true;
			tutorial.Play();
		}
		if (newIndex != -1) {
			buttons [indexSelected].GetComponent<ActivatePressed> ().Selected (true);
		}
	}
}
