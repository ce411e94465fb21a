/*
 * Draggable item that feeds the objects tagged "nino_negro". While its status is full and it
 * moves, each of them that is not in "bebe_mastica" is put into "bebe_bocabierta_comida". On
 * release, any still in that state return to "bebe_idle", and the rotation and collider are
 * restored. ManagerBoca calls changeStatus when a full CucharaDraggable meets an open mouth, which
 * flips it back to empty.
 */
using UnityEngine;

public class CucharaDraggable : MenuItemDraggable
{
    //TIPOS
    public enum typeStatus
    {
        empty,
        full
    };
    
    //VARIABLES
    public typeStatus status;
    private GameObject[] bebes;
    public UI2DSprite spriteComida;

    private GameObject myGameObject;
    private Vector3 sizeInitialCollider;
    private Vector3 sizeDraggingCollider;
    private Vector3 positionDraggingCollider;
    private BoxCollider myBoxCollider;   

    protected override void Start()
    {
        myGameObject = gameObject;
        // The tagged objects are looked up only once, so objects given the tag later are not in
        // the array.
        bebes = GameObject.FindGameObjectsWithTag("nino_negro"); 
        status = typeStatus.empty;
        myBoxCollider = myGameObject.GetComponent<BoxCollider>();
        sizeInitialCollider = myBoxCollider.size;
        // While dragging, the collider becomes a 40x40 box centred at (-35, -55), so only that
        // region collides.
        sizeDraggingCollider = new Vector3(40f, 40f, 1f);
        positionDraggingCollider = new Vector3(-35f, -55, 0f);
        base.Start();

    }
    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        iTween.RotateTo(myGameObject, new Vector3(transform.rotation.x, transform.rotation.y, 320f), 1f);
        myBoxCollider.size = sizeDraggingCollider;
        myBoxCollider.center = positionDraggingCollider;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 170f, transform.localPosition.z);
    }

    /// <summary>
    /// Only a full item opens mouths, and "bebe_mastica" is skipped so a bite in progress is not
    /// cut off.
    /// </summary>
    protected override void OnDragDropMove(Vector3 delta)
    {
        if (status == typeStatus.full)
        {
            for (int i = 0; i < bebes.Length; i++)
            {
                GameObject bebe = bebes[i];
                if (!bebe.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("bebe_mastica"))
                {
                    bebe.GetComponent<Animator>().Play("bebe_bocabierta_comida");
                }
            }
        }
        base.OnDragDropMove(delta);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // Every object left in "bebe_bocabierta_comida" goes back to idle, whether or not it was
        // fed.
        for (int i = 0; i < bebes.Length; i++)
        {
            GameObject bebe = bebes[i];
            Animator anim_bebe = bebe.GetComponent<Animator>();
            if (anim_bebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_bocabierta_comida"))
            {
                anim_bebe.Play("bebe_idle");
            }
        }
        iTween.RotateTo(myGameObject, Vector3.zero, 0.5f);
        myBoxCollider.size = sizeInitialCollider;
        myBoxCollider.center = Vector3.zero;
        base.OnDragDropRelease(surface);
    }

    /// <summary>
    /// Toggles status: becoming full shows spriteComida and plays this object's AudioSource;
    /// becoming empty hides spriteComida.
    /// </summary>
    public void changeStatus()
    {
        if (status == typeStatus.empty)
        {
            status = typeStatus.full;
            spriteComida.alpha = 1f;
            this.gameObject.GetComponent<AudioSource>().Play();
        }
        else
        {
            status = typeStatus.empty;
            spriteComida.alpha = 0f;
        }

    }

}
