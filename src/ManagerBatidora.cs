/*
 * Runs the ManagerBatidora Animator from a press/release button. A press acts only when
 * alimentosVaso has children or the Animator is in "batidora_reset". It moves the Animator to the
 * lid-closing or running state, swaps the button sprites and calls
 * managerMesa.ocultarMenuAlimentos. A release returns a running or closing Animator to reset.
 * Other methods clear alimentosVaso and grow or hide comidaPlato.
 */
using UnityEngine;


public class ManagerBatidora : MonoBehaviour
{
    public GameObject BtnON;
    public GameObject BtnOFF;
    public Transform alimentosVaso;
    private UI2DSprite spriteBtnON;
    private UI2DSprite spriteBtnOFF;
    private Animator animatorBatidora;
    public ManagerMesa managerMesa;
    public GameObject comidaPlato;

    void Awake()
    {
        this.spriteBtnON = BtnON.GetComponent<UI2DSprite>();
        this.spriteBtnOFF = BtnOFF.GetComponent<UI2DSprite>();
        this.animatorBatidora = gameObject.GetComponent<Animator>();
    }

    public void OnPressButton()
    {
        Debug.Log("OnPressButton");
        // With children present and no reset, the lid closes first. From reset the Animator goes
        // straight to "batidora_ON", so a press after a release skips the lid step.
        if (alimentosVaso.childCount > 0 || animatorBatidora.GetCurrentAnimatorStateInfo(0).IsName("batidora_reset"))
        {
            if (animatorBatidora.GetCurrentAnimatorStateInfo(0).IsName("batidora_reset"))
            {
                this.animatorBatidora.Play("batidora_ON");
            }
            else
            {
                this.animatorBatidora.Play("batidora_cierra_tapadera");
            }
            this.spriteBtnON.enabled = true;
            this.spriteBtnOFF.enabled = false;
            this.managerMesa.ocultarMenuAlimentos();
        }


    }

    public void OnReleaseButton()
    {
        
        this.spriteBtnON.enabled = false;
        this.spriteBtnOFF.enabled = true;
        if (animatorBatidora.GetCurrentAnimatorStateInfo(0).IsName("batidora_ON") || animatorBatidora.GetCurrentAnimatorStateInfo(0).IsName("batidora_cierra_tapadera"))
        {            
            this.animatorBatidora.Play("batidora_reset");
        }
    }


    public void eliminarComidaBatidora()
    {
        foreach (Transform child in alimentosVaso)
        {
            // Destroy takes effect at the end of the frame, so childCount still counts these
            // objects until then.
            Destroy(child.gameObject);
        }
        
    }


    public void showBatidoraHerramienta()
    {
        this.OnReleaseButton();
        managerMesa.showBatidoraHerramienta();
    }

    public void animacionLlenarPlato()
    {
        // Scales comidaPlato to 1.4 over 2 seconds and enables its BoxCollider.
        iTween.ScaleTo(comidaPlato, new Vector3(1.4f, 1.4f, 1f), 2f);
        comidaPlato.GetComponent<BoxCollider>().enabled = true;
    }

    public void vaciarPlato() {
        comidaPlato.transform.localScale = Vector3.zero;       
    }
}
