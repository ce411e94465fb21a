/*
 * Plays the patoScale state on this object's Animator whenever touchPato is invoked. The Animator
 * is fetched once in Start.
 */
using UnityEngine;

public class ManagerPato : MonoBehaviour
{
	private Animator animatorPato;
    void Start ()
    {
    	animatorPato = gameObject.GetComponent<Animator>();
    }

    void Update ()
    {
    	
    }
    
    void touchPato()
    {
    	Debug.Log("touchPato");
		animatorPato.Play("patoScale");
    }
}
