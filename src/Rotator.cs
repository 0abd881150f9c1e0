using UnityEngine;

public class Rotator : MonoBehaviour {
	//Rotation speed experienced by the gameObject
	public float rotationSpeed;
	
	// Update is called once per frame
	void Update () {
		//Update rotation transform of game object.
		gameObject.transform.Rotate(0, 0, Time.deltaTime * rotationSpeed);
	}
}
