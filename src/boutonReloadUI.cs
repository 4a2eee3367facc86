/*
 * Turns this UI element into a width/14 square with its pivot 0.75 sides from the right and 2.25
 * above the bottom.
 */
using UnityEngine;

public class boutonReloadUI : MonoBehaviour {
	
	private int largeurBouton = 100;
	
	void Start () {
		largeurBouton = Screen.width / 14;
		RectTransform rectTransform = (RectTransform)transform;
		rectTransform.sizeDelta = new Vector2 (largeurBouton, largeurBouton);
		rectTransform.position = new Vector2 ( Screen.width - largeurBouton*0.75f, largeurBouton*2.25f);
	}
}
