// Stand-in for the on-screen debug console plug-in, compiled with the game's scripts: its lines go to Debug.Log.
using UnityEngine;

public class DebugConsole {

	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
