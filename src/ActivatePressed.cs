/*
 * Shows or hides a UI2DSprite when Selected(bool) is called: the one on the assigned selected
 * object, or this object's own sprite when selected is unassigned.
 */
using UnityEngine;

public class ActivatePressed : MonoBehaviour {

	public GameObject selected;

	public void Selected(bool isSelected)
	{
		if (isSelected)
		{

			if (selected == null)
			{
				GetComponent<UI2DSprite>().enabled = true;
			}
			else
			{
				selected.GetComponent<UI2DSprite>().enabled = true;

			}
		}
		else
		{
			if (selected == null)
			{
				GetComponent<UI2DSprite>().enabled = false;
			}
			else
			{
				selected.GetComponent<UI2DSprite>().enabled = false;

			}
		}
	}

}
