/*
 * Tracks a baby's nappy as Clean, Dirty or Removed and opens or closes it through the Abrir and
 * Cerrar Animator states. A tap only acts on a Dirty nappy while the UIRootScene4 scroll page is
 * neither 2 nor 3. startHerramientaPanal opens the nappy without that page check. When an object
 * named 1_panal or 3_panal collides while the nappy is Dirty and open, it plays Cambiar, clears
 * bebeMeado on the baby and returns to Clean.
 */
using UnityEngine;

public class ManagerPanal : UIDragDropItem
{
	public enum statusPanalBebe
	{
		Clean = 0,
		Dirty = 1,
		Removed = 2
	}
	
	public Animator animatorBebe;
	
	private UIRootScene4 root;
	public bool isPanalOpen;
	
	public statusPanalBebe actualStatus;
	public UI2DSprite  cacaSprite;

	void Start ()
	{
		actualStatus = statusPanalBebe.Clean;
		// root is looked up here, so tapOrDragPanal needs Start to have run first.
		root = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
	}
	
	void OnDragStart()
	{
	}
	
	void OnTap()
	{
		tapOrDragPanal();
	}
	
	public void tapOrDragPanal()
	{
		if (root.currentScrollPage != 3 && root.currentScrollPage != 2 && actualStatus == statusPanalBebe.Dirty)
		{
			if (isPanalOpen)
			{
				isPanalOpen = false;
				gameObject.GetComponent<Animator>().Play("Cerrar");
			}
			else
			{
				isPanalOpen = true;
				// Only a Dirty nappy reaches this, so the caca sprite is always made visible as it
				// opens.
				checkCaca();
				gameObject.GetComponent<Animator>().Play("Abrir");
			}
		}
	}
	
	public void checkPanalBebe()
	{
		if (isPanalOpen)
		{
			isPanalOpen = false;
			gameObject.GetComponent<Animator>().Play("Cerrar");
		}
		
	}
	
	public void startHerramientaPanal()
	{
		
			if (actualStatus == statusPanalBebe.Dirty && !isPanalOpen)
			{
				isPanalOpen = true;
				checkCaca();
				gameObject.GetComponent<Animator>().Play("Abrir");
			}

	}
	
	/// <summary>
	/// Shows or hides the caca sprite by alpha alone: 1 for Dirty, 0 for any other status.
	/// </summary>
	private void checkCaca()
	{
		if (actualStatus == statusPanalBebe.Dirty)
		{
			cacaSprite.alpha = 1;
		}
		else
		{
			cacaSprite.alpha = 0;
		}
	}
	
	public void destroyPrefabPipi()
	{
		// Only the first child under the child named panal is destroyed, and only if one exists.
		GameObject panalBebe = gameObject.transform.FindChild("panal").gameObject;
		if (panalBebe.transform.childCount > 0)
		{
			GameObject.Destroy(panalBebe.transform.GetChild(0).gameObject);
		}
	}
	
	public void SetIsPanalOpen(bool newValue)
	{
		isPanalOpen = newValue;
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.name == "1_panal" || collision.collider.name == "3_panal") // Son los que se pueden meter debajo del culo del bebe
		{
			if (actualStatus == statusPanalBebe.Dirty && isPanalOpen)
			{
				gameObject.GetComponent<Animator>().Play("Cambiar");
				// The BoxCollider is re-enabled as part of the change.
				gameObject.GetComponent<BoxCollider>().enabled = true;
				this.animatorBebe.SetBool("bebeMeado", false);
				actualStatus = statusPanalBebe.Clean;
				isPanalOpen = false;
			}
		}
	}
}
