/*
 * Half a second after Start, looks up a CustomPosition by the name of the object's sprite and
 * applies its position and scale; with no match only the stored initial position is applied and
 * the scale is left as it is.
 */
using UnityEngine;

public class SpecificPositionObject : MonoBehaviour {

	void Start () {
		Invoke ("updateValues", 0.5f);
	}

	private void updateValues(){
		CustomPositionByName customPB = this.gameObject.GetComponent<CustomPositionByName> ();
		if (customPB != null) {
			CustomPosition cP = customPB.GetCustomPosition(customPB.GetComponent<UI2DSprite>().sprite2D.name);
			if(cP != null){
				this.gameObject.transform.localPosition = cP.newPosition;
				this.gameObject.transform.localScale = cP.newScale;
			}else{
				this.gameObject.transform.localPosition = customPB.initialPosition;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
