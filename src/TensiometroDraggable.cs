/*
 * Draggable menu item that re-shows its sprite when dropped. Through ActivarTensiometro it hides
 * the UIRootScene2 elements, toggles that root's camera status and plays this object's Hide
 * animation.
 */
using UnityEngine;

public class TensiometroDraggable: MenuItemDraggable
{
    GameObject myGameObject;
    UI2DSprite myUI2DSprite;
    GameObject uiRoot;
    UIRootScene2 uiRoot2;
    GameObject tensiometro;

    protected override void Start()
    {
        // Cached before base.Start runs; ActivarTensiometro needs uiRoot2 set here.
        uiRoot = GameObject.Find("UI Root");
        uiRoot2 = uiRoot.GetComponent<UIRootScene2>();
        tensiometro = GameObject.Find("m_tensiometro");

        myGameObject = gameObject;
        myUI2DSprite = myGameObject.GetComponent<UI2DSprite>();
        base.Start();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // The sprite is re-enabled before the base release handling runs.
        myUI2DSprite.enabled = true;
        base.OnDragDropRelease(surface);
    }

    public void forceOnDragRelease(GameObject surface)
    {
		// Lets other code run the same release path without an actual drop.
		OnDragDropRelease(surface);
    }

    public void ActivarTensiometro()
    {
        Debug.Log("Inicia Entrada");
        uiRoot2.hideAll();
        // Status 2 switches to 0; any other status switches to 2.
        if (uiRoot2.statusCamera != 2)
        {
            uiRoot2.setStatusCamera(2);
        }
        else
        {
            uiRoot2.setStatusCamera(0);
        }

        myGameObject.GetComponent<Animator>().Play("Hide");
    }
}
