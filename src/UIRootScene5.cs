/*
 * Runs a dress-up scene with two side menus, menuMama and menuBebe. A button touch takes a submenu
 * index from its parent's name. If the side panel is open, it slides out to x 1000 and
 * changeSubmenu runs when the tween completes; otherwise changeSubmenu runs at once. changeSubmenu
 * hides the previous panel, shows the new one, sets the menu background and slides the panel back
 * to x 644. Escape returns to the home scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIRootScene5 : UIManager
{
	public MenuOneSelected menuBebe;
	public MenuOneSelected menuMama;
	public GameObject menuLateral;
	public GameObject submenuSelected;
	/// <summary>
	/// The previous submenu button, whose collider is re-enabled when another one takes over.
	/// </summary>
	private GameObject submenuAnterior;
	private MenuOneSelected menuPushed;
	private MenuOneSelected otherMenu;
	private GameObject panel_Clipping;
	private bool isOpen;
	private GameObject defaultBotonBebe;
	private GameObject defaultBotonMama;
	/// <summary>
	/// Garments fetched from Singleton in Start; "zOcio" items missing from this list are hidden.
	/// </summary>
	public List<Singleton.TPrenda> list = new List<Singleton.TPrenda>();

	void Awake ()
	{
		isOpen = false;
		panel_Clipping = menuLateral.transform.FindChild ("Panel_Clipping").gameObject;
		
		// Starts on the mama menu at index 3. defaultBotonMama keeps the submenuSelected set in
		// the inspector.
		menuPushed = menuMama;
		otherMenu = menuBebe;
		submenuAnterior = submenuSelected;
		menuPushed.selectIndex (3);
		openSubmenuLateral ();
		defaultBotonBebe = menuBebe.transform.FindChild("botones/05_vestido/vestido_off").gameObject;
		defaultBotonMama = submenuSelected;
	}

	void Start ()
	{
		Input.multiTouchEnabled = false;
		this.gameObject.GetComponent<AnalyticsTimerItem> ().initTimer ();
		startedScene ();
		list = Singleton.GetInstance().getWears();
		// The bebe menu stays hidden until touchChangeMenu shows it.
		menuBebe.transform.gameObject.SetActive(false);
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log("Se ha pulsado la flecha");
			UIManager.showLodingView();
			Application.LoadLevel(ScenesConstants.SCENE_HOME);
		}
	}
	
	void OnDisable ()
	{
		this.gameObject.GetComponent<AnalyticsTimerItem> ().endTimer ();
	}

	public void touchBtnMenu (GameObject btnObject)
	{
		// Index is the second character of the parent's name minus one, e.g. parent "3_top" gives
		// 2. int.Parse throws when that character is not a digit.
		int subMenuSelected = int.Parse (btnObject.transform.parent.gameObject.name.Substring (1, 1)) - 1;
		submenuSelected = btnObject;
		
		// Touching the already selected index does nothing.
		if (menuPushed.indexSelected != subMenuSelected)
		{
			if (isOpen)
			{
				iTween.MoveTo (menuLateral, iTween.Hash ("x", 1000, "time", 0.3, "oncomplete", "changeSubmenu", "oncompletetarget", this.gameObject, "islocal", true));
				isOpen = false;
			}
			else
			{
				changeSubmenu ();
			}
			
			Debug.Log ("menu: " + menuPushed.gameObject.name + " " + subMenuSelected);
			menuPushed.selectIndex (subMenuSelected);
		}
		
	}

	public void changeSubmenu ()
	{
		if (submenuAnterior != null)
		{
			// changeObjectsLateral toggles a panel's active state, so calling it on the previous
			// button hides its panel and calling it on the new one shows that panel.
			submenuAnterior.collider.enabled = true;
			changeObjectsLateral (submenuAnterior);
		}
		changeMenuSelected (submenuSelected);
		
		submenuAnterior = submenuSelected;
		submenuSelected.collider.enabled = false;
		changeObjectsLateral (submenuSelected);
		
		openSubmenuLateral ();
		
	}
	
	private void openSubmenuLateral ()
	{
		isOpen = true;
		panel_Clipping.GetComponent<UIScrollView> ().ResetPosition ();
		iTween.MoveTo (menuLateral, iTween.Hash ("x", 644, "time", 1, "islocal", true));
	}
	
	/// <summary>
	/// Switches menus by tag, reopening that menu's default submenu. Touching the active tab only
	/// reapplies visibility and clears the other menu's selection.
	/// </summary>
	public void touchChangeMenu (GameObject btnObject)
	{
		if(btnObject.tag == "btnMenuMama" && menuPushed != menuMama)
		{
			menuPushed = menuMama;
			otherMenu = menuBebe;
			touchBtnMenu(defaultBotonMama);
		}
		else if(btnObject.tag == "btnMenuBebe" && menuPushed != menuBebe)
		{
			menuPushed = menuBebe;
			otherMenu = menuMama;
			touchBtnMenu(defaultBotonBebe);
		}
		
		menuPushed.transform.gameObject.SetActive(true);
		otherMenu.transform.gameObject.SetActive(false);
		if(otherMenu.indexSelected != -1)
		{
			otherMenu.selectIndex(-1);
		}
		
	}
	
	private void changeObjectsLateral (GameObject changeObject)
	{
		// Panel name is the second character of the parent's name, "_", then "mama" or "bebe",
		// e.g. "1_bebe".
		string strMenu = changeObject.transform.parent.gameObject.name.Substring(1,1) + "_";
		string nameWear = string.Empty;
		string nameColor = string.Empty;
		if(changeObject.tag == "btnMenuMama")
		{
			strMenu += "mama";
		}
		else
		{
			strMenu += "bebe";
		}
		
		GameObject panelToChange = panel_Clipping.transform.FindChild(strMenu).gameObject;
		panelToChange.SetActive(!panelToChange.activeSelf);
		
		//Comprobamos si estamos en el menu 1 o el 6 para mover los sprites de las ocios
		if(strMenu == "1_bebe" || strMenu == "6_bebe")
		{
			
			//Calculamos el sitio mínimo de la fila de ropa
			float minYRopa = 0f;
			
			// minYRopa is the lowest bottom edge of the non-"zOcio" items, starting from 0; for
			// "6_bebe" it stays 0.
			if(strMenu != "6_bebe")
			{
				foreach (ManagerRopaBebe ropa in panelToChange.GetComponentsInChildren<ManagerRopaBebe>())
				{
					if(!ropa.name.Contains("zOcio"))
					{
						if((ropa.gameObject.transform.localPosition.y - ropa.gameObject.GetComponent<BoxCollider>().size.y/2) < minYRopa)
						{
							minYRopa = ropa.gameObject.transform.localPosition.y - ropa.gameObject.GetComponent<BoxCollider>().size.y/2;
						}
					}
				}
			}
			
			//Calculamos el espacio ocupado por todos los sprites
			float sumaYOcios = 0;
			
			foreach (UI2DSprite zOcios in panelToChange.GetComponentsInChildren<UI2DSprite>())
			{
				if(zOcios.name.Contains("zOcio"))
				{
					// "zOcio" names split on '_': field 1 is the garment and field 2 the colour,
					// matched against list.
					nameWear = zOcios.name.Split('_')[1];
					nameColor = zOcios.name.Split('_')[2];
					
					int valor = list.FindIndex(t => t.wear == nameWear && t.color == nameColor);
					
					if (valor == -1)
					{
						zOcios.gameObject.SetActive(false);
					}
					else
					{
						// Items are stacked down from minYRopa by collider height. With minYRopa
						// -200 and heights 100 and 60, the centres land at -250 and -330.
						Vector3 newPosition = zOcios.gameObject.transform.localPosition;
						sumaYOcios += zOcios.gameObject.GetComponent<BoxCollider>().size.y/2;
						newPosition.y = minYRopa - sumaYOcios;
						
						zOcios.gameObject.transform.localPosition = newPosition;
						
						sumaYOcios += zOcios.gameObject.GetComponent<BoxCollider>().size.y/2;
					}
					
				}
			}
			
		}
		
		panelToChange.GetComponent<UIMyGrid>().Reposition();
	}

	/// <summary>
	/// Sets menuPushed and otherMenu from the button tag and loads the matching background into
	/// bkg1 and bkg2.
	/// </summary>
	private void changeMenuSelected (GameObject objectSelected)
	{
		
		if (objectSelected.tag == "btnMenuMama")
		{
			menuPushed = menuMama;
			otherMenu = menuBebe;
			
			Sprite newSprite = Resources.Load<Sprite> ("Sprites/" + "menu_lateral_madre");
			menuLateral.transform.FindChild("bkg1").GetComponent<UI2DSprite>().sprite2D = newSprite;
			menuLateral.transform.FindChild("bkg2").GetComponent<UI2DSprite>().sprite2D = newSprite;
		}
		else
		{
			
			menuPushed = menuBebe;
			otherMenu = menuMama;
			
			Sprite newSprite = Resources.Load<Sprite> ("Sprites/" + "menu_lateral_bebe");
			menuLateral.transform.FindChild("bkg1").GetComponent<UI2DSprite>().sprite2D = newSprite;
			menuLateral.transform.FindChild("bkg2").GetComponent<UI2DSprite>().sprite2D = newSprite;
		}
	}
}
