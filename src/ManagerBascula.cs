/*
 * Plays a scale's entry, exit, press and reset clips and ties pressing it to the mother's
 * thermometer clip. show and hide both set isAnimating, and only finishAnimation clears it, so
 * later show or hide calls are ignored until it runs. hide also requires the scale to be visible.
 */
using UnityEngine;

public class ManagerBascula : MonoBehaviour
{
    private bool isVisible;
    private bool isAnimating;

    public Animator madreAnimator;

    // Use this for initialization
    private void Awake()
    {
        isVisible = false;
        isAnimating = false;
    }
	
	// Update is called once per frame
    private void Update()
    {
	
    }

    public void OnPressBascula()
    {
        Debug.Log("OnPressBasculaPRESIONA");
        animation.Play("bascula_activar");
        madreAnimator.Play("madre_termometro");
    }

    public void OnReleaseBascula()
    {
        Debug.Log("OnPressBasculaSUELTA");
        animation.Stop(); 
        animation.Play("bascula_reset");

        // Sends the mother back to Idle only if she is still in the thermometer state, so any
        // other clip started meanwhile keeps playing.
        if (madreAnimator.GetCurrentAnimatorStateInfo(0).IsName("madre_termometro"))
        {
            madreAnimator.Play("Idle");
        }
    }

    public void show()
    {
        Debug.Log("Basculas show");
        if (!this.isAnimating)
        {
            this.isVisible = true;
            animation.Play("bascula_entra");
            this.isAnimating = true;
        }
    }

    public void hide()
    {
        if (this.isVisible && !this.isAnimating)
        {
            this.isAnimating = true;
            animation.Play("bascula_sale");
            this.isVisible = false;
        }
    }

    public void finishAnimation()
    {
        isAnimating = false;
    }

    public void finishAnimationDigitos()
    {
        madreAnimator.Play("madre_bascula_sorpresa");
    }
}
