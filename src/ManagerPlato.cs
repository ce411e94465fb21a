/*
 * Empties a plate of food one spoonful at a time. When an empty spoon collides with the plate, the
 * spoon is switched through its own changeStatus and the plate's scale steps down one notch. At
 * the last step the plate vanishes and its collider is disabled, so no further spoon can fill from
 * it.
 */
using UnityEngine;

public class ManagerPlato : MonoBehaviour
{
    private GameObject comidaPlato;

    #region Monobehaviour
    void Awake()
    {
        comidaPlato = gameObject;
    }
    #endregion

    #region Event Handler
    void OnCollisionEnter(Collision collision)
    {
        string col = collision.gameObject.name;

        if (col == "batidora_cuchara" || col == "papilla_cuchara")
        {
            CucharaDraggable cuchara = collision.gameObject.GetComponent<CucharaDraggable>();
            // Only an empty spoon fills; changeStatus runs before the plate shrinks.
            if (cuchara.status == CucharaDraggable.typeStatus.empty)
            {
                cuchara.changeStatus();
                reducirComidaPlato();
            }
        }
    }
    #endregion

    #region Private Methods
    private void reducirComidaPlato()
    {
        // Only the x scale is read, and it picks the next notch below it. Example: 1.1 fails the
        // 1.2 test but passes the 1 test, so the plate drops to 1. At 0.6 or below the plate is
        // set to zero and its collider is switched off.
        float scaleSize = comidaPlato.transform.localScale.x;
        Vector3 newScale = Vector3.one;

        if (scaleSize > 1.2f)
        {
            newScale = new Vector3(1.2f, 1.2f, 0f);
        }
        else if (scaleSize > 1f)
        {
            newScale = new Vector3(1f, 1f, 0f);
        }
        else if (scaleSize > 0.8f)
        {
            newScale = new Vector3(0.8f, 0.8f, 0f);
        }
        else if (scaleSize > 0.6f)
        {
            newScale = new Vector3(0.6f, 0.6f, 0f);
        }
        else
        {
            newScale = Vector3.zero;
            comidaPlato.GetComponent<BoxCollider>().enabled = false;
        }

        comidaPlato.transform.localScale = newScale;
    }
    #endregion
}
