/*
 * Swaps the displayed sheet sprite for one loaded from Resources by the name of the clicked
 * object. The previous sprite and its texture are unloaded first. The current name is cached, so
 * picking the same sheet again does nothing.
 */
using UnityEngine;

public class ManagerSabana : MonoBehaviour {
    private string sabanaSelected;

    #region  Monobehaviour
    // Use this for initialization
    void Start () {
        sabanaSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
    }
	
	// Update is called once per frame
	void Update () {
        
    }
    #endregion

    #region Public Methods
    public void changeSabana(GameObject go)
    {
        if (sabanaSelected != go.name)
        {
            sabanaSelected = go.name;

            UI2DSprite sprite = gameObject.GetComponent<UI2DSprite>();
            Resources.UnloadAsset(sprite.sprite2D);
            Resources.UnloadAsset(sprite.mainTexture);

            Sprite spr = Resources.Load<Sprite>("Sprites/sabanas/" + sabanaSelected);
            sprite.sprite2D = spr;
        }
    }
    #endregion

}
