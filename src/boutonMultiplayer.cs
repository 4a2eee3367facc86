using UnityEngine;


public class boutonMultiplayer : MonoBehaviour {



	// Use this for initialization
	void Start () {
		// height/20 is divided first, so at height 800 this gives 40*11 = 440.
		guiText.pixelOffset = new Vector2(Screen.width /15, Screen.height /20 * 11);
		guiText.fontSize = Screen.width /12;
		
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnMouseUpAsButton(){
		
	}
}
