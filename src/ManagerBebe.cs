/*
 * Drives the bebe Animator. It stays frozen until startAnimatorAfterSetNames runs. After that,
 * Update picks a random numAleatorio once about six seconds pass with no random animation running,
 * and randomAnimationFinished reopens that cycle. Other methods set or clear Animator flags. They
 * also enable and clear the suciedad_boca sprites and fill the ManagerPanal object. They check the
 * pantalla sprites before deciding on vomita or showing more marks. The currentScrollPage of
 * UIRootScene4 gates several of these choices.
 */
using UnityEngine;

public class ManagerBebe : MonoBehaviour {

    public GameObject silla;
    public GameObject babero;
    public GameObject suciedad_boca;
    public GameObject pantalla;
    
    /// <summary>
    /// Seconds counted while randomAnimPlaying is false. It is reset to 0 each time a value is
    /// chosen.
    /// </summary>
    private float timeAfterRandomAnimation;
    private Animator bebeAnimator;
    private bool randomAnimPlaying;
    private UI2DSprite[] suciedades_boca;
    private UI2DSprite[] suciedades_pantalla;
    public ManagerPanal mPanal;

    private UIRootScene4 rootScene;

	void Start () {
        bebeAnimator = gameObject.GetComponent<Animator>();
        randomAnimPlaying = false;
        rootScene = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
        bebeAnimator.speed = 0f; //mientras el usuario no haya finalizado de poner los nombres no empieza la animacion del bebe
        // Passing true includes inactive children, so sprites on disabled objects are still
        // collected.
        suciedades_boca = suciedad_boca.GetComponentsInChildren<UI2DSprite>(true);
        suciedades_pantalla = pantalla.GetComponentsInChildren<UI2DSprite>(true);

	}

    public void startAnimatorAfterSetNames()
    {
        this.rootScene.herramientas.GetComponent<UIScrollView>().cancelTutorial = false;
        bebeAnimator.speed = 1f; // empieza la animacion del bebe
        // Integer arguments select the integer overload, so the delay is 0 or 1 second before
        // Update may pick again.
        float numAleatorio = Random.Range(0, 2);

        Invoke("randomAnimationFinished", numAleatorio);
        Invoke("activeLampara", 6f);
    }
	// Update is called once per frame
	void Update () {
        if (!randomAnimPlaying)
        {
            timeAfterRandomAnimation += Time.deltaTime;
            // The cast truncates, so this fires only once 6 whole seconds have passed. At 5.9
            // seconds the cast still gives 5.
            if ((int)timeAfterRandomAnimation > 5)
            {
                timeAfterRandomAnimation = 0f;
                int numAleatorio = nextStatusBabe();
                randomAnimPlaying = true;
                // exitFromIdle stays true for one second and is then cleared by
                // setExitFromIdleFalse.
                bebeAnimator.SetBool("exitFromIdle", true);

                // While the ManagerPanal reports isPanalOpen, the chosen value is forced to 0.
                if (this.mPanal.isPanalOpen)
                {
                    numAleatorio = 0;
                }

                bebeAnimator.SetInteger("numAleatorio", numAleatorio);
                Invoke("setExitFromIdleFalse", 1f);
            }
        }
	}


    /// <summary>
    /// Picks a value from 0 to 6. A 2 is rerolled while actualStatus is not Clean, the scroll page
    /// is 3, or the Animator is in neither "bebe_idle" nor "bebe_idle2". In those cases 2 is never
    /// returned.
    /// </summary>
    private int nextStatusBabe () {
        int numAleatorio = Random.Range(0,7);
        if (numAleatorio == 2)
        {
            if (this.mPanal.actualStatus != ManagerPanal.statusPanalBebe.Clean || rootScene.currentScrollPage == 3 || (!bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("bebe_idle") && !bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("bebe_idle2")))
            {
                //cambiamos el status no puede estar ya meado o ya cambiado el pañal
                numAleatorio = nextStatusBabe();
            }
        }
        return numAleatorio;
    }


    /// <summary>
    /// Acts only when the "panal" child has no children. It spawns the pipi or caca prefab, chosen
    /// 50/50, shows the matching "panal_abierto" child and hides the other. It enables the collider
    /// and sets actualStatus to Dirty. bebeMeado is set either way.
    /// </summary>
    private void addPipi()
    {
        GameObject panalObjeto = this.mPanal.gameObject;
        GameObject panalHijoPipiCaca = panalObjeto.transform.FindChild("panal").gameObject;
        if (panalHijoPipiCaca.transform.childCount == 0)
        {
            int numAleatorio = Random.Range(0, 2);

            GameObject go = null;
            if (numAleatorio == 0)
            {
                go = Resources.Load("Prefabs/pipi") as GameObject;
                panalObjeto.transform.FindChild("panal_abierto/pipi").gameObject.SetActive(true);
                panalObjeto.transform.FindChild("panal_abierto/caca").gameObject.SetActive(false);
            }
            else
            {
                go = Resources.Load("Prefabs/caca") as GameObject;
                panalObjeto.transform.FindChild("panal_abierto/caca").gameObject.SetActive(true);
                panalObjeto.transform.FindChild("panal_abierto/pipi").gameObject.SetActive(false);
            }
            go = NGUITools.AddChild(panalHijoPipiCaca, go);
            go.transform.localPosition = new Vector3(0f, -60f, 0f);
            panalObjeto.GetComponent<BoxCollider>().enabled = true;
            panalObjeto.GetComponent<ManagerPanal>().actualStatus = ManagerPanal.statusPanalBebe.Dirty;
            // On scroll page 2, the spawned prefab's "particula_caca" child is destroyed.
            if (this.rootScene.currentScrollPage == 2)
            {
                Destroy(go.transform.FindChild("particula_caca").gameObject);
            }
        }
        bebeAnimator.SetBool("bebeMeado", true);
    }

    private void setExitFromIdleFalse()
    {
        bebeAnimator.SetBool("exitFromIdle", false);
    }

    public void randomAnimationFinished()
    {
        randomAnimPlaying = false; 
    }
    private void randomAnimationStarted() { 
          randomAnimPlaying = true;
    }

    public void darChupeteFalse()
    {
        bebeAnimator.SetBool("darChupete", false);
    }
    public void darSonajeroFalse()
    {
        bebeAnimator.SetBool("darSonajero", false);
    }

    public void biberonAnimationFinished()
    {
        ManagerBiberon biberon = GameObject.FindGameObjectWithTag("biberon").GetComponent<ManagerBiberon>();
        biberon.biberonFinished("meado",bebeAnimator);
    }

    public void bebeSonrieFalse()
    {
        bebeAnimator.SetBool("bebeSonrie", false);
    }

    /// <summary>
    /// loopDormir counts the remaining loops: 3 becomes 2, then 1. At 1 or below, one of the two
    /// "despertarse" states is played at random instead of decrementing.
    /// </summary>
    public void durmiendoAnimationFinished()
    {
        //comprobamos si se termino el loop
        if (bebeAnimator.GetInteger("loopDormir") <= 1)
        {
            string namePauseAnim = "despertarse_1";
            if (Random.Range(0, 2) == 0)
            {
                namePauseAnim = "despertarse_2";
            }
            bebeAnimator.Play(namePauseAnim);
        }
        else
        {
            int count = bebeAnimator.GetInteger("loopDormir") - 1;
            bebeAnimator.SetInteger("loopDormir", count);
        }
    }

    public void setMeadoTrue()
    {
        bebeAnimator.SetBool("bebeMeado", true);
    }
    public void setMeadoFalse()
    {
        bebeAnimator.SetBool("bebeMeado", false);
    }
    public bool isMeado()
    {
        return bebeAnimator.GetBool("bebeMeado");
    }
    public void setEstornudoFalse()
    {
        bebeAnimator.SetBool("estornudando", false);
    }
    public void setValueBaberoAndSilla(bool active)
    {
        babero.SetActive(active);
        silla.SetActive(active);
    }

    /// <summary>
    /// Enables only the first disabled suciedades_boca sprite, so each call shows one more until
    /// all are on.
    /// </summary>
    public void ensuciarBoca()
    {
        for (int i = 0; i < suciedades_boca.Length; i++)
        {
            if (!suciedades_boca[i].enabled)
            {
                suciedades_boca[i].enabled = true;
                break;
            }
        }
        
    }
    /// <summary>
    /// vomita is set only on scroll page 2, on a 1-in-3 roll, and when isAllClean is true. Any
    /// other case clears the flag.
    /// </summary>
    public void checkVomita()
    {
        if (this.rootScene.currentScrollPage == 2 && Random.Range(0, 3) == 0 && isAllClean())
        {
            bebeAnimator.SetBool("vomita", true);
        }else{
            bebeAnimator.SetBool("vomita", false);
        }
        
    }

    public void showManchasPantalla()
    {
        if (this.rootScene.currentScrollPage == 2 && isAllClean())
        {     
            this.rootScene.showManchasPantalla();
        }
    }

    /// <summary>
    /// Plays the babero Animation and disables every suciedades_boca sprite half a second later.
    /// </summary>
    private void ClickOnBabero()
    {
        babero.GetComponent<Animation>().Play();
        Invoke("limpiarBoca", 0.5f);
    }
    private void limpiarBoca()
    {
        for (int i = 0; i < suciedades_boca.Length; i++)
        {             
            suciedades_boca[i].enabled = false;
        }
    }	

    /// <summary>
    /// Returns true when no suciedades_pantalla sprite has alpha above 0, including when the array
    /// is empty.
    /// </summary>
    public bool isAllClean()
    {
        bool result = true;
        for (int i = 0; i < suciedades_pantalla.Length; i++)
        {
            if (suciedades_pantalla[i].alpha > 0)
            {
                result = false;
                break;
            }            
        }
        Debug.Log("EHHHHHH " + result);
        return result;
    }

    public void decrementLoopDormir()
    {
        Debug.Log("********* decrementLoopDormir");
        int count = bebeAnimator.GetInteger("loopDormir") - 1;
        bebeAnimator.SetInteger("loopDormir", count);
    }

    private void activeLampara(){
        this.rootScene.activeLampara();
    }

}
