/*
 * Waits for the home collection manager to publish its final buttons. It then copies each entry's
 * url and scheme onto the HomeCollectionButton at the same index and starts that button's image
 * downloads. The buttons list must hold at least as many entries as there are final buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ConfigureHomeCollectionPrefab : MonoBehaviour
{
	public HomeCollectionPrefabTemplate template;
	public List<HCConfigButton> buttonsData = new List<HCConfigButton>();
	public List<HomeCollectionButton> buttons = new List<HomeCollectionButton>();
	
	void Start()
	{
		StartCoroutine("ConfigureButtons");
	}
	
	IEnumerator ConfigureButtons()
	{
		// Polls once per frame, and an empty list counts as not ready yet.
		while (SingletonGameObject<HomeCollectionManager>.Instance.GetFinalButtons().Count == 0) 
		{
			yield return null;
		}
		
		buttonsData = SingletonGameObject<HomeCollectionManager>.Instance.GetFinalButtons();
		for (int i = 0; i < buttonsData.Count; i++)
		{
			buttons[i].url = this.buttonsData[i].url;
			buttons[i].scheme = this.buttonsData[i].scheme;
			// The image folder comes from the scene button's own type, not from the button data.
			buttons[i].gameObject.GetComponent<HomeCollectionButton>().LoadButtonImage(SingletonGameObject<HomeCollectionManager>.Instance.GetImagePathForButtonType(this.buttons[i].type) + this.buttonsData[i].image);
			// The promotion download starts only for entries whose promotionImage is not an empty
			// string.
			if (this.buttonsData[i].promotionImage != String.Empty) 
			{
				buttons[i].gameObject.GetComponent<HomeCollectionButton>().LoadPromotionImage(SingletonGameObject<HomeCollectionManager>.Instance.GetImagePathForPromotion() + this.buttonsData[i].promotionImage);
			}
		}
	}
}
