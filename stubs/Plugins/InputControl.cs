// Stand-in for the FPS kit's input script, compiled with the game's scripts: reads the engine stand-in's keys
// every frame (W, S, A/D, Space, LeftShift, T).
using UnityEngine;

public class InputControl : MonoBehaviour {

	public bool forwardHold;
	public bool backHold;
	public float moveX;
	public bool jumpPress;
	public bool sprintHold;
	public bool privateChatHold;

	void Update () {
		forwardHold = Input.GetKey(KeyCode.W);
		backHold = Input.GetKey(KeyCode.S);
		moveX = Input.GetKey(KeyCode.D) ? 1f : Input.GetKey(KeyCode.A) ? -1f : 0f;
		jumpPress = Input.GetKey(KeyCode.Space);
		sprintHold = Input.GetKey(KeyCode.LeftShift);
		privateChatHold = Input.GetKey(KeyCode.T);
	}
}
