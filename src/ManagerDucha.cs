/*
 * Dispatches on the tag of the colliding object: "suciedad" is cleaned, "agua" gets mojar, and
 * "jabon" is destroyed.
 */
using UnityEngine;

public class ManagerDucha : MonoBehaviour {

    private Animator animatorBebe;

	// Use this for initialization
	void Start () {        
        animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();
	}
	void OnCollisionEnter(Collision collision) {       
        
        string etiqueta =   collision.gameObject.tag;
        if (etiqueta == "suciedad")
        {
            // An Animator in "bebe_negro_llora" or "bebe_enfadado" switches to "bebe_sonrie". That
            // Animator belongs to the first "nino_negro" object found at Start.
            if (this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_negro_llora") || this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_enfadado"))
            {
                this.animatorBebe.Play("bebe_sonrie");
            }
            ManagerSuciedad suciedad = collision.gameObject.GetComponent<ManagerSuciedad>();
            suciedad.cleanSuciedad();                     
        }
        else if (etiqueta == "agua")          
        {
            
            ManagerAgua agua = collision.gameObject.GetComponent<ManagerAgua>();
            // mojar only raises alpha when the overlay is not already showing.
            agua.mojar();
        }
        else if (etiqueta == "jabon")
        {                  
            Destroy(collision.gameObject);
        }
        
    }
}
