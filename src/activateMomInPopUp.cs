/*
 * Activates whichever of the three assigned mom GameObjects matches the string in
 * UIManager.selectedMom when this object wakes; any other value leaves all three as they are.
 */
using UnityEngine;

public class activateMomInPopUp : MonoBehaviour
{
    public GameObject rubia;
    public GameObject pelirroja;
    public GameObject negra;


	// Use this for initialization
	void Awake ()
    {
        Debug.Log("LA MADRE SELECCIONADA ES:" + UIManager.selectedMom);
        // The match is exact and case-sensitive. Objects are only switched on here and never off,
        // so all three should start inactive.
        if (UIManager.selectedMom == "Rubia")
        {
            rubia.SetActive(true);
        }
        else
            if (UIManager.selectedMom == "Negra")
            {
                negra.SetActive(true);
            }
            else
                if (UIManager.selectedMom == "Pelirroja")
                {
                    Debug.Log("ENTRA EN PELIRROJA");
                    Debug.Log("LA MADRE ES :" + pelirroja);
                    pelirroja.SetActive(true);
                }
	}

    void Start()
    {
       
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
