/*
 * Drag item carried to the object tagged "boca_nino". Starting a drag moves it under "UI Root",
 * makes its rigidbody non-kinematic and enables the "boca_nino" collider through UIManager, so
 * collisions fire. Contact hides the sprite and plays "bebe_biberon". Leaving contact, or a call
 * to biberonFinished, plays the next state and shows the sprite again. Release puts it back under
 * its original parent and local position and disables that collider.
 */
using UnityEngine;

public class ManagerBiberon : UIDragDropItem
{
    private bool isAnimating;
    private Vector3 itemOriginalPosition;
    private GameObject uiRoot;
    private UIManager uiManager;
    private bool isDragging;
    private Transform itemParent;
    private Rigidbody rigidBody;
    [HideInInspector]
    public BoxCollider boxCollider;

    private AnalyticsTimerItem analyticsTI;
    private AnalyticsItemSelectable analyticsIS;
    private AnalyticsExcluyentChecker analyticsEC;

    public ManagerMesa managerMesa;

    void Awake()
    {
        uiRoot = GameObject.Find("UI Root");
        uiManager = uiRoot.GetComponent<UIManager>();
        itemParent = transform.parent;
        itemOriginalPosition = transform.localPosition;
        rigidBody = gameObject.GetComponent<Rigidbody>();
        boxCollider = gameObject.GetComponent<BoxCollider>();
        rigidbody.isKinematic = true;

        analyticsIS = gameObject.GetComponent<AnalyticsItemSelectable>();
        analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "boca_nino")
        {
            isAnimating = true;
            // The ManagerBoca on the collided object supplies the bebe whose Animator is played.
            collision.collider.gameObject.GetComponent<ManagerBoca>().bebe.GetComponent<Animator>().Play("bebe_biberon");
            gameObject.GetComponent<UI2DSprite>().enabled = false;
        }
    }

    void OnCollisionExit(Collision collision)
    {        
        if ((collision.transform.tag == "boca_nino") && isAnimating)
        {
            ManagerBoca boca = collision.transform.gameObject.GetComponent<ManagerBoca>();
            this.biberonFinished("bebe_sonrie", boca.bebe.GetComponent<Animator>());
        }
    }

    public void biberonFinished(string nextAnimation, Animator animatorBebe)
    {
        isAnimating = false;
        // If bebeMeado is set or the panal status is Removed, "bebe_sonrie" replaces whatever
        // state was requested.
        if (animatorBebe.GetBool("bebeMeado") || animatorBebe.gameObject.GetComponent<ManagerBebe>().mPanal.actualStatus == ManagerPanal.statusPanalBebe.Removed)
        {
            nextAnimation = "bebe_sonrie";
        }
        animatorBebe.Play(nextAnimation);

        // If the item is still held, the drag is ended here so it returns to its place.
        if (isDragging)
        {
            OnDragDropRelease(gameObject);
        }
        gameObject.GetComponent<UI2DSprite>().enabled = true;
    }

    protected override void OnDragDropStart()
    {
        Debug.Log("COGE EL BIBERON");
        base.OnDragDropStart();
        this.managerMesa.startDragItem(null);
        isDragging = true;
        transform.parent = uiRoot.transform;
        rigidBody.isKinematic = false;
        boxCollider.enabled = true;
        uiManager.setBoolActiveCollider("boca_nino", true);
        // AnalyticsItemSelectable takes precedence. AnalyticsExcluyentChecker is used only when
        // the former is absent.
        if (analyticsEC != null && analyticsIS == null) analyticsEC.selectItem();
        if (analyticsIS != null) analyticsIS.selectItem();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        isDragging = false;
        transform.parent = itemParent;
        transform.localPosition = itemOriginalPosition;
        rigidBody.isKinematic = true;
        uiManager.setBoolActiveCollider("boca_nino", false);

    }
    /// <summary>
    /// Public entry to the protected release, for other components to call.
    /// </summary>
    public void forceOnDragRelease(GameObject surface)
    {
        this.OnDragDropRelease(surface);
    }
}
