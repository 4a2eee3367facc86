/*
 * Destroys its game object on the first frame when the quality level is below 2.
 */
using UnityEngine;

public class deleteItem : MonoBehaviour {
	
	private bool delete;
	
	void Start () {
		if(QualitySettings.GetQualityLevel() < 2 ){
			delete = true;
		}
	}
	
	void Update () {
		if(delete){
			Destroy(this.gameObject);
		}
	}
	
	
	
	
}
