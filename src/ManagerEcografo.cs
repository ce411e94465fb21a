/*
 * Handles a draggable ultrasound item that shows a result after it has been held over a neutral
 * collider for some time. Awake caches the thought bubble and the neutral collider under UI Root
 * and asks UIManager to set up the result. While the item is dragged and touching that collider,
 * Update adds up time. Once more than four seconds have passed, showBabe sets isShowed, which
 * stops any further resets of the result clips. Leaving the collider or releasing earlier resets
 * the timer and both clips. hide tweens the item back and clears isShowed when the tween ends.
 */
using UnityEngine;

public class ManagerEcografo : UIDragDropItem
{
    /// <summary>
    /// Seconds of unbroken contact needed before the result counts as shown; set to 4 in Awake.
    /// </summary>
    private float NumberOfSecondsToWait;
    private float timer;
    private bool isDragging;
    private bool isVisible;
    private Vector3 positionInit;
    private GameObject pensamiento;

    /// <summary>
    /// Set once contact lasted long enough; blocks restarting or resetting the result clips until
    /// hideBabe clears it at the end of the hide tween.
    /// </summary>
    private bool isShowed;
    private BoxCollider boxCollider;

    private BoxCollider ecografiaBC;

    private bool isCollisioning;

    private GameObject ecografo;
    private AnalyticsExcluyentChecker analyticsEC;

    // Use this for initialization
    private void Awake()
    {
        NumberOfSecondsToWait = 4f;
        timer = 0f;
        isDragging = false;
        mTrans = transform;
        isVisible = false;
        positionInit = transform.localPosition;
        pensamiento = GameObject.Find("UI Root").transform.FindChild("ecografia_pensamiento").gameObject;
        ecografiaBC = GameObject.Find("UI Root").transform.FindChild("ecografia_collider_neutral").GetComponent<BoxCollider>();

        isShowed = false;
        boxCollider = GetComponent<BoxCollider>();

        isCollisioning = false;

        UIManager uimScene2 = GameObject.Find("UI Root").GetComponent<UIManager>();
        uimScene2.setResultEcografia();
        ecografo = GameObject.Find("m_ecografo");
        analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
    }

    // Update is called once per frame
    private void Update()
    {

        if (isDragging)
        {
            if (isCollisioning)
            {
                // Time only accumulates while dragging over the collider; at 60 fps the threshold
                // is passed after roughly 240 frames.
                timer += Time.deltaTime;
                if (!isShowed && timer > NumberOfSecondsToWait)
                {
                    timer = 0f;
                    showBabe();
                }
            }
        }
    }

    protected override void OnDragDropStart()
    {
        // The contact flag can still be set from an earlier drag, because OnCollisionExit ignores
        // exits while not dragging, so the result clips are restarted here.
        if (!isShowed && isCollisioning)
        {
            startAnimation();
        }

        isDragging = true;

        base.OnDragDropStart();
        // Puts the item back under the parent recorded by the base start, so it stays in its own
        // hierarchy while dragged.
        transform.parent = mParent;
        // Uses a larger 100 by 100 collider during the drag; release shrinks it back to the sprite
        // size.
        boxCollider.size = new Vector2(100, 100);
        boxCollider.enabled = true;
    }

    protected override void OnDragDropMove(Vector3 delta)
    {
        mTrans.localPosition += delta;
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // Every release restarts the contact countdown from zero.
        timer = 0;

        isDragging = false;

        // Once the result is shown, its clips are left as they are.
        if (!isShowed)
        {
            pensamiento.animation.Play("boc_reset");
            gameObject.animation.Play("ecografo_pantalla_idle");
        }
            

        boxCollider.size = transform.GetComponent<UI2DSprite>().localSize;

        base.OnDragDropRelease(surface);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == "ecografia_collider_neutral")
        {
            if (!isShowed && isDragging)
            {
                // Contact only counts while an unshown item is being dragged; touching it at other
                // times leaves the flag false.
                isCollisioning = true;
                startAnimation();
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.name == "ecografia_collider_neutral")
        {
            if (!isShowed && isDragging)
            {
                if (isCollisioning)
                {
                    isCollisioning = false;
                    timer = 0;
                    pensamiento.animation.Play("boc_reset");
                    gameObject.animation.Play("ecografo_pantalla_idle");
                }
            }
        }
    }

    public void show()
    {
        ecografiaBC.enabled = true;
        isVisible = true;
        isCollisioning = false;
        isDragging = false;
        // Slides to local position (180, 0, 0) in half a second, then has iTween call
        // enableCollider on this object.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", new Vector3(180, 0, 0), "islocal", true, "onComplete", "enableCollider", "onCompleteTarget", gameObject));
        pensamiento.animation.Play("boc_entrar");

        if(analyticsEC != null)
        {
            analyticsEC.selectItem();
        }
    }

    public void hide()
    {
        if (isVisible)
        {
            // The neutral collider is active only while the item is shown.
            ecografiaBC.enabled = false;
            // Returns to the position saved in Awake, and hideBabe runs at the end so the result
            // can be shown again next time.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", positionInit, "islocal", true, "onComplete", "hideBabe", "onCompleteTarget", gameObject));
            isVisible = false;
            pensamiento.animation.Play("boc_salir");
            gameObject.animation.Play("ecografo_pantalla_idle");
            ecografo.GetComponent<Animator>().Play("Appear");
        }
        
    }

    public void showBabe()
    {
        isShowed = true;
    }

    private void hideBabe()
    {
        isShowed = false;
    }

    private void startAnimation()
    {
        pensamiento.animation.Play("boc_result");
        gameObject.animation.Play("ecografo_pantalla_result");
    }
}
