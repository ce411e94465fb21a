/*
 * Trigger that adds a jabon child to "zonaJabonosa" objects and hides "suciedad". For the
 * "nino_negro" Animator, it switches some states to "bebe_sonrie".
 */
using UnityEngine;

public class ManagerEsponja : MonoBehaviour {

    private Animator animatorBebe;    
    private GameObject hijoJabon;
    
	// Use this for initialization
	void Start () {
        animatorBebe = GameObject.FindWithTag("nino_negro").GetComponent<Animator>();      
        // The prefab is loaded once here and reused for every zone.
        hijoJabon = Resources.Load("Prefabs/jabon") as GameObject;
	}

    void OnTriggerEnter(Collider collision)
    {     

        string etiqueta = collision.gameObject.tag;
        if (etiqueta == "zonaJabonosa"){
            Debug.Log("OnCollisionEnter zonaJabonosa");
            // Each zone holds at most one jabon child, placed at its local origin.
            if (collision.gameObject.transform.childCount == 0)
            {
                GameObject theJabon = NGUITools.AddChild(collision.gameObject, hijoJabon);
                theJabon.transform.localPosition = Vector3.zero;
            }
        }
       if(etiqueta=="suciedad")
       {
            Debug.Log("OnCollisionEnter suciedad");
            // Unlike ManagerDucha, "idle_enfadado" also counts here, and hideSuciedad is called
            // instead of cleanSuciedad.
            if (this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_negro_llora") || this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_enfadado") || this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("idle_enfadado"))
            {
                this.animatorBebe.Play("bebe_sonrie");
            }
           ManagerSuciedad suciedad = collision.gameObject.GetComponent<ManagerSuciedad>();
           suciedad.hideSuciedad();
       }
    }
}
