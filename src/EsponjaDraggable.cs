/*
 * Draggable item that shrinks its box collider while held and restores the original size on
 * release.
 */
using UnityEngine;

public class EsponjaDraggable : MenuItemDraggable {

    private BoxCollider esponjaBC;
    private Vector3 tamBCOriginal;
    private Vector3 tamBCDragging;

    protected override void Start()
    {
        esponjaBC = gameObject.GetComponent<BoxCollider>();
        tamBCOriginal = new Vector3(esponjaBC.size.x, esponjaBC.size.y, esponjaBC.size.z);
        tamBCDragging = Vector3.zero;
        // The dragging size is a fifth of the original in x and y, with z left at 0. For example,
        // 100x80 becomes 20x16.
        tamBCDragging.x = esponjaBC.size.x / 5f;
        tamBCDragging.y = esponjaBC.size.y / 5f;
        base.Start();
    }
    protected override void OnDragDropStart()
    {
        
        esponjaBC.size = tamBCDragging;       
        base.OnDragDropStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {       
        esponjaBC.size = tamBCOriginal;
        base.OnDragDropRelease(surface);
    }

}
