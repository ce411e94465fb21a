/*
 * A draggable menu item that turns its own UI2DSprite back on before MenuItemDraggable handles
 * each release, with a public wrapper so other code can force that release path.
 */
using UnityEngine;

public class ChupeteDraggable : MenuItemDraggable {

	private GameObject myGameObject;
	private UI2DSprite myUI2DSprite;

	protected override void Start () {

        this.myGameObject = this.gameObject;
        this.myUI2DSprite = this.myGameObject.GetComponent<UI2DSprite> ();

        base.Start ();

	}

	protected override void OnDragDropRelease(GameObject surface){

        this.myUI2DSprite.enabled = true;

        base.OnDragDropRelease(surface);

	}

    public void forceOnDragRelease(GameObject surface){

        this.OnDragDropRelease (surface);

    }

}
