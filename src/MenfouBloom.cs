/*
 * Fades a yellowish UI glare image in when the camera looks toward the sun with an open view, and
 * fades it out otherwise. Start places and sizes the image from an 800×480 layout. Update raycasts
 * from the camera each frame to judge occlusion and eases the alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenfouBloom : MonoBehaviour {

	public int posX;
	public int posY;
	public int tailleX;
	public int tailleY;
	private RectTransform rectTransform;
	public Transform Sun;
	public Transform camera;
	private int nbTouche;
	private float forw;
	private Image img;
	private bool sun;

	
	// Use this for initialization
	void Start () {
		rectTransform = (RectTransform)this.transform;
		// Scales from 800×480 reference units; for example, tailleX 100 on a 1600-wide screen
		// gives a width of 200.
		rectTransform.sizeDelta = new Vector2(tailleX * Screen.width/800f,tailleY * Screen.height/480);
		rectTransform.position = new Vector2(posX * Screen.width/800f,posY * Screen.height/480f);
		img = this.GetComponent<Image>();
		img.color = new Color(1,1,0.5f,0);
		sun = false;
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 rayDir = camera.TransformDirection(Vector3.forward);
		Vector3 sunPos = rayDir;
		
		forw = Vector3.Dot(camera.forward,Sun.forward);

		// The dot product is negative when the camera faces against Sun.forward. The glare can
		// show only when it is below -0.6 and the view points upward.
		if(forw < 0)
		{
			if(forw < -0.6f && rayDir.y> 0)
			{
				sun = false;
				if(!Physics.Raycast(camera.position,rayDir,100) && rayDir.y > 0.3f)
				{
					sun = true;
				}

				// Counts hits among 36 tilted-up rays (3×4×3 offsets) within 100 units, and sets
				// all three loop variables to 999 to stop every loop at 5 hits. Fewer than 5 hits,
				// or a clear centre ray with y above 0.3, counts as seeing the sun.
				nbTouche = 0;
				for(int z = -1; z < 2; z ++)
				{
				for(int y = 2; y < 6; y ++)
				{
				for(int x = -1; x < 2; x ++)
				{
					sunPos = new Vector3(rayDir.x + x/5f, rayDir.y+y/5f , rayDir.z+z/5f);
					if(Physics.Raycast(camera.position,sunPos,100))
					{
						nbTouche ++;
					}

					if(nbTouche > 4)
					{
						x = 999;
						y = 999;
						z = 999;
					}
				}
				}
				}
				if(nbTouche < 5)
				{
					sun = true;
				}

				if(sun)
				{
					// Alpha eases 10% per frame toward |forw| − 0.6; for example, forw −0.9 gives
					// a target of 0.3.
					forw = -forw;
					img.color = new Color(1,1,0.5f,Mathf.Lerp(img.color.a, - 0.6f + forw,0.1f));
				}
				else
				{
					img.color = new Color(1,1,0.5f,Mathf.Lerp(img.color.a, 0,0.1f));
				}
			}
			else
			{
				img.color = new Color(1,1,0.5f,Mathf.Lerp(img.color.a, 0,0.1f));
			}
		}
		else
		{
			img.color = new Color(1,1,0.5f,Mathf.Lerp(img.color.a, 0,0.1f));
		}
	}
}
