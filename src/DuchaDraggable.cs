/*
 * Draggable item that, while held, hides its menu sprite and adds the "Prefabs/2_ducha_02" prefab
 * as a child. On release it destroys that child and shows the sprite again.
 */
using UnityEngine;

public class DuchaDraggable : MenuItemDraggable {

    private GameObject myGameObject;
    private UI2DSprite spriteDuchaMenu;
    private GameObject duchaParticulas;
    private Vector3 originalScale;

    protected override void Start()
    {
        spriteDuchaMenu = gameObject.GetComponentInChildren<UI2DSprite>();
        myGameObject = gameObject;
        base.Start();
    }
    protected override void OnDragDropStart()
    {
        spriteDuchaMenu.alpha = 0f;
        base.OnDragDropStart();
        // This runs after the base call, so its value is the one in place when the drag begins.
        boxCollider.enabled = false;
        duchaParticulas = NGUITools.AddChild(myGameObject, Resources.Load("Prefabs/2_ducha_02") as GameObject);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        Destroy(duchaParticulas);
        spriteDuchaMenu.alpha = 1f;
        base.OnDragDropRelease(surface);       
    }
    
}
