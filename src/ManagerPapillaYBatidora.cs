/*
 * A draggable menu item tied to the placemat in suMantel: starting a drag tells ManagerMesa to
 * show that placemat, and colliding with it tells ManagerMesa to switch the table mode.
 */
using UnityEngine;

public class ManagerPapillaYBatidora : MenuItemDraggable
{
	public ManagerMesa managerMesa;
	public GameObject suMantel;
	
	private UI2DSprite myUI2DSprite;
	
	private UIRootScene4 rootScene;
	
	protected override void Start()
	{
		myUI2DSprite = gameObject.GetComponent<UI2DSprite>();
		
		rootScene = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
		
		base.Start();
	}
	
	void Update()
	{
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.gameObject == suMantel)
		{
			managerMesa.collisionWith(suMantel);
		}
	}
	
	protected override void OnDragDropStart ()
	{
		managerMesa.startDragItem(suMantel);
		// The table is updated before the base drag start runs.
		base.OnDragDropStart();
	}
	
	protected override void OnDragDropRelease (GameObject surface)
	{
		myUI2DSprite.enabled = true;
		base.OnDragDropRelease(surface);
	}
	
	/// <summary>
	/// Lets other code end a drag as if it were released on surface, which also re-enables the
	/// sprite.
	/// </summary>
	public void forceOnDragRelease(GameObject surface)
	{
		OnDragDropRelease(surface);
	}
}
