using UnityEngine;

/// <summary>
/// One remote player's slot in PlayerNetwork: its model and the values of its row from the server.
/// </summary>
public class OtherPlayer {

	public GameObject gameobject;
	public int idJoueur;
	public int numero;
	public int life;
	public int input;
	public int isMove;
	public int ping;
	public int score;
	public int isJump;
	public int vitesseAdversaire;
	public int lastMuzzleFrame;
	public string name;
	public Vector3 pos;
	public Vector3 lastPos;
	public float rotY;
	public float rotationSpineX;
}
