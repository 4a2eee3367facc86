/*
 * Shows the picture of the active weapon in a strip at the top right of the screen. Each frame it
 * reads the weapon index from ShareData and swaps the GUITexture only when that index changes.
 */
using UnityEngine;

public class imgArme : MonoBehaviour {

	public Texture2D ak47;
	public Texture2D mp5;
	public Texture2D sniper;
	public Texture2D pistolet;
	public Texture2D shotgun;
	public Texture2D crawbar;
	private int armeActive;
	private int largeurBouton = 100;
	private int oldArmeActive = -1;

	// Use this for initialization
	void Start () {
		if (Screen.width < 1200) {
			largeurBouton = 128;
		} else {
			largeurBouton = 256;
		}
		
		// The strip is one fifth of the screen wide and a third as tall, flush with the top-right
		// corner; at width 1000 it is 200 by 66 pixels.
		largeurBouton = (Screen.width/5);
		Rect pos = new Rect(Screen.width - largeurBouton,Screen.height-largeurBouton/3,largeurBouton, largeurBouton/3);
		guiTexture.pixelInset = pos;
	}
	
	// Update is called once per frame
	void Update () {
			armeActive = ShareData.getArmeActive ();
			// oldArmeActive starts at -1, so the first frame sets a texture. An index outside 1 to
			// 8 leaves the current texture in place.
			if(armeActive != oldArmeActive){
				oldArmeActive = armeActive;
				if (armeActive == 1) {
					guiTexture.texture = crawbar;
				}
				if (armeActive == 2) {
					guiTexture.texture = pistolet;
				}
				if (armeActive == 3) {
					guiTexture.texture = shotgun;
				}
				if (armeActive == 4) {
					guiTexture.texture = mp5;
				}
				if (armeActive == 5) {
					guiTexture.texture = ak47;
				}
				if (armeActive == 6) {
					guiTexture.texture = sniper;
				}
				// Indices 7 and 8 reuse the mp5 and pistolet textures.
				if (armeActive == 7) {
					guiTexture.texture = mp5;
				}
				if (armeActive == 8) {
					guiTexture.texture = pistolet;
				}
			}
		
		}
}
