/*
 * Swaps its UI2DSprite by the name of a chosen GameObject.
 */
using UnityEngine;

public class ManagerCuna : MonoBehaviour {

    private string cunaSelected;
    // Use this for initialization
    void Start () {       
        this.cunaSelected = gameObject.GetComponent<UI2DSprite>().sprite2D.name;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void changeCuna(GameObject go)
    {
        // Choosing the name already shown does nothing. Otherwise the new Sprite is loaded from
        // "Sprites/cunas/", and the old sprite and texture are unloaded before the new one is
        // assigned.
        if (this.cunaSelected != go.name)
        {
            this.cunaSelected = go.name;        
            UI2DSprite sprite = gameObject.GetComponent<UI2DSprite>();        
            Sprite newSprite = Resources.Load<Sprite>("Sprites/cunas/" + this.cunaSelected);
            Resources.UnloadAsset(sprite.sprite2D);
            Resources.UnloadAsset(sprite.mainTexture);        
            sprite.sprite2D = newSprite;
        }
    }

}
