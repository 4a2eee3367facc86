/*
 * Keeps this object one unit from mySoldier and turned to the soldier's yaw. Start snaps its x and
 * z onto the soldier while keeping its own height.
 */
using UnityEngine;

public class MySoldier : MonoBehaviour {

	public Transform mySoldier;
	public Transform mySoldier2;
	private Transform myTransform;

	public Vector3 rot;
	public Vector3 trans1;
	public Vector3 trans2;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		myTransform.position = new Vector3(mySoldier.position.x, myTransform.position.y, mySoldier.position.z);
		myTransform.eulerAngles = new Vector3(0,mySoldier.eulerAngles.y,0);
	}
	
	// Update is called once per frame
	void Update () {
		rot = mySoldier.eulerAngles;
		trans1 = mySoldier.position;
		trans2 = -mySoldier.forward * 2;

		// Moves the object along the line from the soldier to its current position so the distance
		// becomes exactly 1; for example, 3 units out becomes 1.
		myTransform.position = ((myTransform.position - mySoldier.position ).normalized * 1) + mySoldier.position;
		myTransform.eulerAngles = new Vector3(0,mySoldier.eulerAngles.y,0);
	}
}
