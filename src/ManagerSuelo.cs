/*
 * Swaps the floor sprite for one loaded from Resources/Sprites/suelos by the clicked object's
 * name. The previous sprite and texture are unloaded before the load. The cached name skips
 * reloading when the same floor is chosen again.
 */
using UnityEngine;

public class ManagerSuelo : MonoBehaviour {
    private string sueloSelected;

    #region MonoBehavior
    // Use this for initialization
    void Start () {
        sueloSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
    }
	
	// Update is called once per frame
	void Update () {

    }
    #endregion

    #region Public Methods
    public void changeSuelo (GameObject go)
    {
        if (sueloSelected != go.name)
        {
            sueloSelected = go.name;

            UI2DSprite sprite = gameObject.GetComponent<UI2DSprite>();
            Resources.UnloadAsset(sprite.sprite2D);
            Resources.UnloadAsset(sprite.mainTexture);

            Sprite spr = Resources.Load<Sprite>("Sprites/suelos/" + sueloSelected);
            sprite.sprite2D = spr;
        }
    }
    #endregion
}
