using UnityEngine;

/// <summary>
/// Plays idle variations for the mother and keeps her fever, kicks, cravings, dance and
/// stretch-mark states in Animator parameters.
/// </summary>
public class ManagerMadre : MonoBehaviour
{
    //Tiempo que hay que tardar en hacer una animación random.
    private float timeAfterRandomAnimation;

    //Referencia al animator de la madre.
    private Animator madreAnimator;

    //Indica si ya se está reproduciendo una animación a la espera de realizar otra,
    //para que solo se reproduzca una hasta que esta termine.
    private bool randomAnimPlaying;

    //Parámetro para indicar el máximo random de la madre.
    private int randomMax;

    //Sprites que modificarán su contenido cuando la madre tenga fiebre.
    public UI2DSprite termBocadillo5;
    public UI2DSprite termBocadillo6;
    public UI2DSprite termLuz;

    //Referencia al managerVitaminas.
    public ManagerVitaminas managerVitaminas;

    // Use this for initialization
    private void Start()
    {
        timeAfterRandomAnimation = 0f;
        madreAnimator = gameObject.GetComponent<Animator>();
        randomAnimPlaying = false;
        randomMax = 2;
    }
	
	// Update is called once per frame
    private void Update()
    {

        //Si no se está reproduciendo una animación random hay que tardar 4 segundos
        //para reproducirla.
        if (!randomAnimPlaying)
        {
            timeAfterRandomAnimation += Time.deltaTime;
            if (timeAfterRandomAnimation > 4)
            {
                timeAfterRandomAnimation = 0;
                // Range with ints leaves out the top value, so with randomMax 2 the result is
                // always 0 or 1.
                int random = Random.Range(0, randomMax);

                madreAnimator.SetInteger("numAleatorio", random);
                randomAnimPlaying = true;
                madreAnimator.SetBool("isTransition", true);
            }
        }
    }

    private void setExitFromIdleFalse()
    {
        madreAnimator.SetBool("isTransition", false);
    }

    //Función llamada cuando termina una animación random de la madre.
    // Se desactiva la variable randomAnimPlaying (aqui empiezan a correr 4 segundos)
    // para que no se pueda reproducir otra hasta que no haya pasado ese tiempo.
    public void randomAnimationFinished()
    {
        randomAnimPlaying = false;
    }

    public void activarPataditas()
    {
        madreAnimator.SetBool("enablePataditas", true);
    }

    public void desactivarPataditas()
    {
        madreAnimator.SetBool("enablePataditas", false);
    }

    public void activarAntojos()
    {
        madreAnimator.Play("idle2");
        madreAnimator.SetBool("tieneAntojos", true);
    }


    public void desactivarAntojos()
    {
        madreAnimator.SetBool("tieneAntojos", false);
    }

    public void activarBaile(int index)
    {
        Debug.Log("activarBaile " + madreAnimator.GetInteger("Song"));

        // Song -1 means not dancing; the start clip only plays when coming from that state, and a
        // song change while dancing just updates the parameter.
        if(madreAnimator.GetInteger("Song") == -1)
        {
            madreAnimator.Play("empieza_bailar");
        }
        
        madreAnimator.SetInteger("Song", index);
        madreAnimator.SetBool("tieneAntojos", false);
    }

    public void desactivarBaile()
    {
        Debug.Log("activarBaile " + madreAnimator.GetInteger("Song"));
        madreAnimator.Play("empieza_bailar");
        madreAnimator.SetInteger("Song", -1);
    }

    public void resetStatus()
    {
        madreAnimator.SetBool("enablePataditas", true);        
        madreAnimator.SetBool("tieneAntojos", false);
        madreAnimator.SetInteger("Song", -1);
    }

    private void touchMadre()
    {
        Debug.Log("touchMadre");
        if(madreAnimator.GetBool("enablePataditas"))
        {
            madreAnimator.Play("pataditas");
        }
        
    }

    public void activarFiebre()
    {
        madreAnimator.SetBool("tieneFiebre", true);
    }

    public void desactivarFiebre()
    {
        madreAnimator.SetBool("tieneFiebre", false);
    }

    public void addFiebre()
    {
        Debug.Log("llama a Add Fiebre!!");

        changeTermometroBocadilloSprites(true);

        GameObject padreFiebre = GameObject.FindWithTag("padreFiebre");

        // Only one fever at a time: nothing is added while padreFiebre already holds a child.
        if (padreFiebre.transform.childCount == 0)
        {
            Debug.Log("Add Fiebre!!");

            //Creamos el prefab de fiebre.
            GameObject goFiebre = Instantiate(Resources.Load("Prefabs/fiebre")) as GameObject;

            GameObject.Find("UI Root").GetComponent<UIManager>().changeSpritePrefabs(goFiebre);

            goFiebre.transform.parent = padreFiebre.transform;
            goFiebre.transform.localScale = Vector3.one;
            goFiebre.transform.localPosition = Vector3.zero;

            madreAnimator.SetBool("tieneFiebre", true);

            //Reseteamos las vitaminas.
            if(managerVitaminas != null)
            {
                managerVitaminas.resetVitaminas();
            }
        }
    }

    private void deleteFiebre()
    {
        if (madreAnimator.GetBool("tieneFiebre"))
        {
            Debug.Log("deleteFiebre");
            Destroy(GameObject.FindWithTag("fiebre"));
            madreAnimator.SetBool("tieneFiebre", false);
            changeTermometroBocadilloSprites(false);
        }
    }

    public void checkFiebre()
    {
        Debug.Log("checkFiebre!!");
        GameObject goFiebre = GameObject.FindWithTag("fiebre");

        // Each check lowers the fever by one stage, from above 0.66 to 0.66, then to 0.33, and the
        // next check removes it.
        if (goFiebre != null)
        {
            Color c = goFiebre.GetComponent<UI2DSprite>().color;
            if (c.a > 0.66f)
            {
                //Tercera fase de la fiebre.
                c.a = 0.66f;
                goFiebre.GetComponent<UI2DSprite>().color = c;
            }
            else if (c.a > 0.33f)
            {
                //Segunda fase de la fiebre.
                c.a = 0.33f;
                goFiebre.GetComponent<UI2DSprite>().color = c;
            }
            else
            {
                //Ultima fase de la fiebre.
                //Desaparece la fiebre.
                deleteFiebre();
            }

            // A vitamin value of 4 clears the fever at once, whatever the stage; managerVitaminas
            // must be set when a fever exists.
            if(managerVitaminas.actualValue == 4)
            {
                deleteFiebre();
            }
        }

    }

    private void changeTermometroBocadilloSprites(bool fiebre)
    {
        if (fiebre)
        {
            changeSprite2D(termBocadillo5, "Sprites/digitos_101");
            changeSprite2D(termBocadillo6, "Sprites/digitos_high");
            changeSprite2D(termLuz, "Sprites/termometro_luz_roja");
        }
        else
        {
            changeSprite2D(termBocadillo5, "Sprites/digitos_98");
            changeSprite2D(termBocadillo6, "Sprites/digitos_safe");
            changeSprite2D(termLuz, "Sprites/termometro_luz_verde");
        }


    }

    public void reproducirSonidoTermometro()
    {

        GameObject goFiebre = GameObject.FindWithTag("fiebre");
        if (goFiebre != null)
        {
            Debug.Log("********* Fiebre no null");
            AudioClip sonido = Resources.Load("Sounds/fx_otros/sfx_mnb2_termometro_ko") as AudioClip;
            gameObject.GetComponent<AudioSource>().clip = sonido;
            gameObject.GetComponent<AudioSource>().Play();

        }
        else
        {
            AudioClip sonido2 = Resources.Load("Sounds/fx_otros/sfx_mnb2_termometro_ok") as AudioClip;
            Debug.Log("********* " + sonido2.name);
            gameObject.GetComponent<AudioSource>().clip = sonido2;
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    private void changeSprite2D(UI2DSprite ui2dSprite, string pathNewSprite)
    {
        // Frees the old sprite and texture before loading the new one, so swapping back and forth
        // does not keep both in memory.
        Resources.UnloadAsset(ui2dSprite.sprite2D);

        Resources.UnloadAsset(ui2dSprite.mainTexture);

        ui2dSprite.sprite2D = Resources.Load<Sprite>(pathNewSprite);
        ui2dSprite.MakePixelPerfect();
    }

    public void resetAlphaEstrias()
    {
        estrias.alpha = 1;
    }

    public void activarEstrias()
    {
        estrias.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public UI2DSprite estrias;
}
