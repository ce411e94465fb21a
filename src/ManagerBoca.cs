/*
 * Reacts to objects colliding with it. A "chupete"-tagged object is hidden and starts
 * "chupa_chupete", unless darChupete is already set. A full CucharaDraggable meeting the
 * "bebe_bocabierta_comida" state starts "bebe_mastica" and flips the item to empty.
 */
using UnityEngine;

public class ManagerBoca : MonoBehaviour
{

    private Animator animatorBebe;
    public GameObject bebe;
    // Use this for initialization
    void Start()
    {
        this.animatorBebe = bebe.GetComponent<Animator>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("chupete") && !this.animatorBebe.GetBool("darChupete"))
        {
            GameObject objetoCollider = collision.collider.gameObject;
            objetoCollider.GetComponent<UI2DSprite>().enabled = false;
            this.animatorBebe.SetBool("darChupete", true);
            this.animatorBebe.Play("chupa_chupete");
        }
        else if (collision.transform.gameObject.name == "batidora_cuchara" || collision.transform.gameObject.name == "papilla_cuchara")
        {
            // The item is recognised by object name, and it is flipped only while that open-mouth
            // state is current.
            if (collision.transform.gameObject.GetComponent<CucharaDraggable>().status == CucharaDraggable.typeStatus.full)
            {
                if (this.animatorBebe.GetCurrentAnimatorStateInfo(0).IsName("bebe_bocabierta_comida"))
                {
                    this.animatorBebe.Play("bebe_mastica");
                    collision.transform.gameObject.GetComponent<CucharaDraggable>().changeStatus();
                }
            }

        }

    }
    /// <summary>
    /// Clears darChupete through ManagerBebe, so another "chupete" can trigger again.
    /// </summary>
    void showChupete()
    {
        bebe.GetComponent<ManagerBebe>().darChupeteFalse();
    }
}
