// Stand-in for the first-person player script of the FPS kit the game is built on, compiled with the game's
// scripts: hit points, damage, and the revive that PlayerNetwork asks for.
using UnityEngine;

public class FPSPlayer : MonoBehaviour {

	public float hitPoints = 100f;
	public bool askRevive;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
	}

	void Update () {
		if(hitPoints <= 0 && PlayerNetwork.wantRevive)
		{
			hitPoints = 100f;
			askRevive = true;
			PlayerNetwork.wantRevive = false;
		}
	}
}
