/*
 * Lets a sponge be dragged over the stretch-mark sprite to fade it out. Drag start runs the
 * drag-start setup steps here instead of calling the base method, telling UIRootScene2 first. Each
 * collision with the stretch marks lowers the sprite's alpha by 0.1. The first hit that fades it
 * fully plays the shine clip, and any other hit plays a sound. Release turns off the belly
 * collider and tweens the sponge back to its first parent and position.
 */
using UnityEngine;

public class ManagerEsponjaScene2 : UIDragDropItem
{
    private Transform parentCrema;
    private GameObject uiRoot;
    public Animator madreAnimator;
    private Vector3 initPosition;
    public GameObject estrias;
    private UI2DSprite spriteStrias;
    /// <summary>
    /// Limits the shine clip to one play; it is cleared at each drag start and by check.
    /// </summary>
    private bool isExecutedAnimation = false;
    public Animation brillos;

    // Use this for initialization
    private void Awake()
    {
        uiRoot = GameObject.Find("UI Root");
        parentCrema = transform.parent;
        initPosition = transform.localPosition;
        isExecutedAnimation = false;
        spriteStrias = estrias.GetComponent<UI2DSprite>();
    }

    protected override void OnDragDropStart()
    {
        isExecutedAnimation = false;
        uiRoot.GetComponent<UIRootScene2>().touchEsponjaCrema(null);
        if (mDragScrollView != null)
            mDragScrollView.enabled = false;

        if (mButton != null) mButton.isEnabled = false;
		mTouchID	= UICamera.currentTouchID;
		mParent		= mTrans.parent;
		mRoot		= NGUITools.FindInParents<UIRoot>(mParent);
		mGrid		= NGUITools.FindInParents<UIGrid>(mParent);
		mTable		= NGUITools.FindInParents<UITable>(mParent);

		// Moves the sponge under the drag root when one exists, so it draws above the rest of the
		// UI.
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
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        base.OnDragDropRelease(surface);
        uiRoot.GetComponent<UIRootScene2>().touchEsponjaCrema(null);
        uiRoot.transform.FindChild("Madre/estrias/rubia_barriga_estrias").GetComponent<BoxCollider>().enabled = false;
        transform.parent = parentCrema.transform;
        iTween.RotateTo(gameObject, Vector3.zero, 0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "position", initPosition, "islocal", true));
    }

    public void check()
    {
        // Acts only while the mother is in the uncovered stretch-marks state.
        if(madreAnimator.GetCurrentAnimatorStateInfo(0).IsName("madre_estrias_destape"))
        {
            isExecutedAnimation = false;
            madreAnimator.Play("madre_estrias_taparse");
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == estrias.name)
        {
            float currentAlpha = spriteStrias.alpha;
            // Each hit subtracts 0.1, so starting from full opacity about ten hits fade the sprite
            // out.
            spriteStrias.alpha = currentAlpha - 0.1f;

            // After the sprite has faded, the flag sends later hits to the else branch, so they
            // play the sound instead of the shine.
            if (spriteStrias.alpha <= 0 && !isExecutedAnimation)
            {
                isExecutedAnimation = true;
                brillos.Play();
            }
            else
            {
                gameObject.GetComponent<ManagerSound>().playSoundByCode();
            }
        }
    }
}
