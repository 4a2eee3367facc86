using UnityEngine;

/// <summary>
/// On the remote player models: PlayerNetwork hands on the player's actions, and reads back the
/// damage the local weapon gave it.
/// </summary>
public class EnemyNetwork : MonoBehaviour {

	public GameObject muzzle;
	public int reload;
	public int saute;
	public int bouge;
	public int numero;
	public int life;
	public int damage;
	public float rotationSpineX;

	void Update () {
		// The movement clip for bouge, as MyLegs picks it for the local player: 1 forward, 2
		// running, -1 back, 3 and 4 strafing right and left.
		switch(bouge)
		{
			case 1:
			animation.CrossFade("WalkAim");
			break;
			case 2:
			animation.CrossFade("RunAim");
			break;
			case -1:
			animation.CrossFade("WalkBackwardsAim");
			break;
			case 3:
			animation.CrossFade("StrafeWalkRightAim");
			break;
			case 4:
			animation.CrossFade("StrafeWalkLeftAim");
			break;
			default:
			animation.CrossFade("StandingAim");
			break;
		}
	}
}
