/*
 * Tracks a dirt overlay on the baby whose sprite opacity is the dirt level. A timer adds dirt
 * while the scroll page is neither 2 nor 3 and the baby's animator is running, and cleaning
 * removes dirt in quarter steps. isShowing records whether any dirt is present, and isDirty
 * reports it.
 */
using UnityEngine;

public class ManagerSuciedad : MonoBehaviour {
    private UI2DSprite suciedadSprite;
    private float timeToDirty;
    private bool isShowing;
    private Animator animatorBebe;
    private UIRootScene4 rootScene;

    #region Monobehaviour
    void Awake()
    {
        isShowing = false;
        suciedadSprite = gameObject.GetComponent<UI2DSprite>();

        rootScene = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
    }
    // Use this for initialization
    void Start () {
        animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {

        if (rootScene.currentScrollPage != 2 && rootScene.currentScrollPage != 3 && animatorBebe.speed > 0)
        {
            timeToDirty += Time.deltaTime;
            // The truncated seconds must exceed 60, so dirt is added only once 61 whole seconds
            // have built up. The timer then resets whether or not dirt is added, and a fully
            // opaque sprite gets no more.
            if ((int)timeToDirty > 60)
            {
                timeToDirty = 0;
                if (suciedadSprite.alpha < 1)
                {
                    Ensuciar();
                }
            }
        }
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
    }
    #endregion

    #region Public Methods
    public void showSuciedad()
    {
        suciedadSprite.alpha = 1;
        isShowing = true;
    }

    public void hideSuciedad()
    {
        suciedadSprite.alpha = 0;
        isShowing = false;
    }

    public void cleanSuciedad()
    {
        if (isShowing)
        {
            float suciedadAlpha = suciedadSprite.alpha;
            suciedadSprite.alpha = suciedadAlpha - 0.25f;
            // Anything below a quarter counts as clean. For example, 0.4 minus 0.25 leaves 0.15,
            // which is snapped to 0 and marks the overlay as not showing.
            if (suciedadSprite.alpha < 0.25f)
            {
                suciedadSprite.alpha = 0;
                isShowing = false;
            }
        }
    }

    public void Ensuciar()
    {
        float suciedadAlpha = suciedadSprite.alpha;
        suciedadSprite.alpha = suciedadAlpha + 0.25f;
        isShowing = true;
    }

    public bool isDirty()
    {
        return isShowing;
    }
    #endregion
}
