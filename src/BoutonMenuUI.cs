/*
 * Turns this UI element into a square one fourteenth of the screen width and puts its pivot 0.75
 * sides in from the left and top edges.
 */
using UnityEngine;

public class BoutonMenuUI : MonoBehaviour {
	
	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		RectTransform rectTransform = (RectTransform)transform;
		rectTransform.sizeDelta = new Vector2 (largeurBouton, largeurBouton);
		rectTransform.position = new Vector2 ( largeurBouton*0.75f, Screen.height - largeurBouton*0.75f);
	}
}
