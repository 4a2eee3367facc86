using UnityEngine;

/// <summary>
/// On-screen counter: the frame rate and PlayerNetwork's network figures, shown while
/// ShareData.afficherStat is on.
/// </summary>
public class FPS : MonoBehaviour {

	public static int ping;
	public static string serverData = string.Empty;
	public static int numeroPlayer;
	public static int nbPaquetEnvoye;
	public static int nbPaquetRecu;

	void Update () {
		if(ShareData.afficherStat)
		{
			guiText.text = (int)(1f / Time.deltaTime) + " FPS  ping " + ping + "  player " + numeroPlayer + "  sent " + nbPaquetEnvoye + "  received " + nbPaquetRecu + "\n" + serverData;
		}
		else
		{
			guiText.text = string.Empty;
		}
	}
}
