/*
 * Lets a stethoscope be dragged over the mother's heart areas to play heartbeat clips on a screen.
 * Drag start runs the drag-start setup steps itself and notifies UIRootScene2. It then plays the
 * screen's entry clip and places the tool at the touch point. A larger collider is swapped in
 * while the tool turns. When finishEnterAnimation runs, it enables the two heart colliders and
 * stops the screen, which lets a collision start a heartbeat. Release turns the colliders off,
 * plays the exit clip and tweens the tool home. finishExitAnimation then restores the resting
 * collider and turns on kicks through ManagerMadre.
 */
using UnityEngine;

public class ManagerEstetoscopio : UIDragDropItem
{
    private Transform parentTermo;
    private GameObject uiRoot;
    /// <summary>
    /// Resting collider size, saved at drag start so enableCollider can put it back.
    /// </summary>
    private Vector3 termoCollider;
    /// <summary>
    /// Resting local position the tool tweens back to on release.
    /// </summary>
    private Vector3 termoPosition;
    private GameObject pantalla;
    private BoxCollider boxCollider;

    private AnalyticsExcluyentChecker analyticsEC;
    // Use this for initialization
    private void Awake()
    {
        uiRoot = GameObject.Find("UI Root");
        pantalla = uiRoot.transform.FindChild("estetoscopio_pantalla").gameObject;
        parentTermo = transform.parent;
        boxCollider = GetComponent<BoxCollider>();
        termoPosition = transform.localPosition;
        analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
    }

    protected override void OnDragDropStart()
    {
        uiRoot.GetComponent<UIRootScene2>().touchEstetoscopio(gameObject);
        if (mDragScrollView != null)
            mDragScrollView.enabled = false;

        if (mButton != null) mButton.isEnabled = false;
        mTouchID = UICamera.currentTouchID;
        mParent = mTrans.parent;
        mRoot = NGUITools.FindInParents<UIRoot>(mParent);
        mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);

        if (UIDragDropRoot.root != null) mTrans.parent = UIDragDropRoot.root;

        Vector3 pos = mTrans.localPosition;
        pos.z = 0f;
        mTrans.localPosition = pos;

        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null) tp.enabled = false;

        SpringPosition sp = GetComponent<SpringPosition>();
        if (sp != null) sp.enabled = false;

        NGUITools.MarkParentAsChanged(gameObject);
        if (mTable != null) mTable.repositionNow = true;
        if (mGrid != null) mGrid.repositionNow = true;

        pantalla.animation.Play("estetoscopio_entrar");

        // Reparents under UI Root and jumps to the world point the UI camera last hit, so the tool
        // sits under the finger.
        transform.parent = uiRoot.transform;
        transform.position = UICamera.lastHit.point;

        Vector3 newSize = Vector3.one;
        newSize.x = 100;
        newSize.y = 100;
        termoCollider = boxCollider.size;
        boxCollider.size = newSize;
        // Centres the enlarged collider on the collider_position child, so contact is measured
        // there and not at the sprite's centre.
        boxCollider.center = transform.FindChild("collider_position").localPosition;
        // Turns the tool to 90 degrees on z over one second while it is held.
        iTween.RotateTo(gameObject, new Vector3(transform.rotation.x, transform.rotation.y, 90), 1);
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        // Stays off until enableCollider runs after the exit clip.
        boxCollider.enabled = false;
        // The heart colliders stay off until the next finishEnterAnimation.
        uiRoot.transform.FindChild("Madre/HeartSon").GetComponent<BoxCollider>().enabled = false;
        uiRoot.transform.FindChild("Madre/HeartMum").GetComponent<BoxCollider>().enabled = false;
        pantalla.animation.Play("estetoscopio_salir");
        transform.parent = parentTermo.transform;
        iTween.RotateTo(gameObject, Vector3.zero, 0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", termoPosition, "islocal", true));

        if(analyticsEC != null)
        {
            analyticsEC.selectItem();
        }
    }

    private void enableCollider()
    {
        boxCollider.size = termoCollider;
        boxCollider.center = Vector3.zero;
        boxCollider.enabled = true;
        uiRoot.transform.FindChild("Madre").GetComponent<ManagerMadre>().activarPataditas();
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A heartbeat starts only when the screen is idle, so touching a heart during the entry or
        // exit clip does nothing.
        if (!pantalla.animation.isPlaying)
        {
            if (collision.transform.name == "HeartMum")
            {
                pantalla.animation.Play("estetos_latido_madre");
            }
            else if (collision.transform.name == "HeartSon")
            {
                pantalla.animation.Play("estetos_latido_nino");
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.name == "HeartMum" || collision.transform.name == "HeartSon")
        {
            // Skips the reset while the exit clip is playing so that clip is not cut off.
            if(!pantalla.animation.IsPlaying("estetoscopio_salir"))
                pantalla.animation.Play("estetos_reset");
        }
    }

    /// <summary>
    /// Expected at the end of the exit clip; resets the screen and restores the resting collider.
    /// </summary>
    public void finishExitAnimation()
    {
        pantalla.animation.Play("estetos_reset");
        enableCollider();
    }

    public void finishEnterAnimation()
    {
        uiRoot.transform.FindChild("Madre/HeartSon").GetComponent<BoxCollider>().enabled = true;
        uiRoot.transform.FindChild("Madre/HeartMum").GetComponent<BoxCollider>().enabled = true;
        // Stopping the screen clears isPlaying, which the heartbeat check in OnCollisionEnter
        // depends on.
        pantalla.animation.Stop();
    }
}
