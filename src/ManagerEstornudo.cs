/*
 * Runs a timer while an object named "3_talco" stays in contact. After more than 2 seconds, it
 * sets estornudando and plays "estornudo", unless estornudando is already true. Leaving contact
 * resets and stops the timer.
 */
using UnityEngine;

public class ManagerEstornudo : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last enter, exit or triggered "estornudo".
    /// </summary>
    private float timePassed;
    public Animator animatorBebe;
    private bool timerActive;
    private float limitTime;

    // Use this for initialization
    void Start()
    {
        timePassed = 0f;
        this.timerActive = false;
        
        this.limitTime = 2f;//tiempo hasta que coge el polvo
    }

    // Update is called once per frame
    void Update()
    {
        if (this.timerActive)
        {
            timePassed += Time.deltaTime;
            // Once fired, the timer stops, so another "estornudo" needs a new enter. While
            // estornudando stays true, the timer keeps counting without firing.
            if (timePassed > this.limitTime && !animatorBebe.GetBool("estornudando"))
            {
                timePassed = 0f;
                this.timerActive = false;
                Debug.Log("***** HACHISS!!!!!! ");
                animatorBebe.SetBool("estornudando", true);
                animatorBebe.Play("estornudo");
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        string nombre = collision.gameObject.name;
        if (nombre == "3_talco")
        {
            timePassed = 0f;
            this.timerActive = true;
            Debug.Log("***** ENTER " + nombre);
        }

    }
    void OnCollisionExit(Collision collision)
    {
        string nombre = collision.gameObject.name;
        if (nombre == "3_talco")
        {
            timePassed = 0f;
            this.timerActive = false;
            Debug.Log("***** EXIT " + nombre);
        }
    }
}
