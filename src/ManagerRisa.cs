/*
 * Plays a tickle animation on the baby while this object is dragged. Half a second after release
 * it returns the baby to idle, unless a new drag has begun in that time.
 */
using UnityEngine;

public class ManagerRisa : MonoBehaviour {

    public Animator animatorBebe;

    private bool dragging = false;

    #region Monobehaviour
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    #endregion

    #region Event Handler
    void OnPress(bool press)
    {
        if(!press)
        {
            dragging = false;
            // The delay gives a new drag half a second to set dragging again before exitCosquillas
            // checks it.
            Invoke("exitCosquillas", 0.5f);
        }
    }

    void OnDrag()
    {
        dragging = true;
        animatorBebe.Play("bebe_cosquillas");
    }
    #endregion

    #region Private Methods
    void exitCosquillas()
    {
        if(!dragging)
        {
            animatorBebe.Play("bebe_idle");
        }
    }
    #endregion
}
