/*
 * Holds an editable list of name-keyed position and scale entries. GetCustomPosition returns the
 * first entry whose name matches a key, or null when none does.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CustomPosition {

	public string nameFile;
	public Vector3 newPosition;
	public Vector3 newScale;

	public CustomPosition(string newName, Vector3 cusPosition, Vector3 cusScale){
		this.nameFile = newName;
		this.newPosition = cusPosition;
		this.newScale = cusScale;
	}

}

public class CustomPositionByName : MonoBehaviour {

	public List<CustomPosition> customPositions = new List<CustomPosition>();
	public Vector3 initialPosition;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public CustomPosition GetCustomPosition(string _key){

		CustomPosition target = null;

		// A linear scan; if two entries share a name, the earlier one in the list wins.
		foreach (CustomPosition customPosition in this.customPositions) {
			if(customPosition.nameFile == _key){
				target = customPosition;
				break;
			}
		}

		return target;

	}

}
