/*
 * Counts taps on a pump valve and shows the cuff inflating in stages. Each accepted tap adds one
 * click, spawns a particle child and plays the valve clip. Every third click plays the next
 * inflated stage. At twelve clicks, isAnimating is set and the count becomes -1, so taps are
 * refused until finishedTouchValvula runs. The next tap after that resets the dial and starts
 * again. show and hide play the appear and disappear clips and reset the count.
 */
using UnityEngine;

public class ManagerTensiometro : MonoBehaviour
{

    public Animation valvula;

    private int clicks;
    private int maxValue;

    private GameObject tensiometro;
    private GameObject menuTensiometro;

    private bool isAnimating;

    private bool isVisible;

    private AnalyticsExcluyentChecker analyticsEC;

    private void Awake()
    {
        clicks = 0;
        maxValue = 12;
        tensiometro = GameObject.Find("UI Root").transform.FindChild("tensiometro").gameObject;
        menuTensiometro = GameObject.Find("m_tensiometro");
        isVisible = false;
        isAnimating = false;
        analyticsEC = gameObject.GetComponent<AnalyticsExcluyentChecker>();
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void OnDisable()
    {
       
    }

    private void touchValvula()
    {
        // The check also passes when clicks is -1, which is how a finished cycle restarts.
        if (clicks < maxValue && !isAnimating)
        {
            // Starting from -1, this step and the one below bring clicks to 1, so the restarting
            // tap counts as the first.
            if(clicks == -1)
            {
                //Para que empiece en 0 y el primer click salga del idle (patron 0 bares)
                clicks++;
                tensiometro.animation.Play("tensiometro_reset");
            }

            clicks++;
            // Loads the particle prefab from Resources and adds a new copy under this object on
            // every tap.
            GameObject particulasBola = Resources.Load("tensiometro_bola") as GameObject;
            particulasBola = NGUITools.AddChild(this.gameObject, particulasBola);
            valvula.Play("tensiometro_inflar");
            if (clicks % 3 == 0)
            {
                // Clicks 3, 6, 9 and 12 give values 1 to 4, which play tensiometro_inflado_01
                // through tensiometro_inflado_04.
                int value = clicks / 3;
                tensiometro.animation.Play("tensiometro_inflado_0" + value);

                //Si hemos llegado al maximo, no acepta mas clicks
                if (clicks >= maxValue)
                {
                    // Locks out further taps until finishedTouchValvula clears isAnimating.
                    isAnimating = true;
                    clicks = -1;
                }
            }
        }
    }

    private void finishedTouchValvula()
    {
        isAnimating = false;
    }

    public void show()
    {
        isVisible = true;
        clicks = 0;
        tensiometro.animation.Play("tensiometro_aparecer");
        isAnimating = false;

        if(analyticsEC != null)
        {
            analyticsEC.selectItem();
        }
    }

    public void hide()
    {
        if (isVisible)
        {
            tensiometro.animation.Play("tensiometro_desaparecer");
            // Plays the menu button's Appear state so the tool can be chosen again.
            menuTensiometro.GetComponent<Animator>().Play("Appear");
            isVisible = false;
        }
    }
}
