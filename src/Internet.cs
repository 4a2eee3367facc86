/*
 * A Unity component that polls a game server over HTTP, picking one of four requests from its
 * inspector-set type string. Start maps that string to a mode. Update adds frame time and, once
 * the timer passes one second, resets it and starts the matching coroutine. Each coroutine posts a
 * form, waits for the reply and, if there is no error, writes the semicolon-separated values into
 * static fields here or in ShareData, where other scripts read them.
 */
using UnityEngine; 
using System.Collections;


public class Internet : MonoBehaviour {
	private float dt;
	/// <summary>
	/// Player counts for twelve servers, filled from reply fields 0 to 11 by getServeurInfo.
	/// </summary>
	public static int server1 = 0;
	public static int server2;
	public static int server3;
	public static int server4;
	public static int server5;
	public static int server6;
	public static int server7;
	public static int server8;
	public static int server9;
	public static int server10;
	public static int server11;
	public static int server12;
	public static int server1Max = 0;
	public static int server2Max;
	public static int server3Max;
	public static int server4Max;
	public static int server5Max;
	public static int server6Max;
	public static int server7Max;
	public static int server8Max;
	public static int server9Max;
	public static int server10Max;
	public static int server11Max;
	public static int server12Max;

	
	public string type;
	
	
	/// <summary>
	/// Stays at the default 0 if type matches no string, so the component then acts as
	/// RecupInfosPlayer.
	/// </summary>
	private int typeInternet;

	void Start() {
		// Starting above 1 makes the first Update send a request at once.
		dt = 2;
		//on prépare les listes de lobby
		if(type.Equals("ListeServeur")) {
			typeInternet = 3;
		}
		if(type.Equals("RecupInfosPlayer")) {
			typeInternet = 0;
		}
		if(type.Equals("RecupHighscore")) {
			typeInternet = 1;
		}
		if(type.Equals("RecupVersion")) {
			typeInternet = 2;
		}

	}

	void Update() {
		dt += Time.deltaTime;
		if(dt > 1) {

			switch (typeInternet) {
				case 0:
					// Resetting to -10000 delays the next request by about 10001 seconds, so in
					// practice it is sent once. Case 2 repeats about every 61 seconds and case 3
					// about every second.
					dt = -10000;
					StartCoroutine("getInfoPlayer");
				break;

				case 1:
					dt = -10000;
					StartCoroutine("getHighscore");
				break;
			case 2:
				dt = -60;
				StartCoroutine("getVersion");
				break;
			case 3:
				dt = 0;
				StartCoroutine("getServeurInfo");
				break;

			
			}
			
		}	
		
	}

	IEnumerator getServeurInfo(){
		
		// The random tick gives each call a different URL, so a cached reply is not reused.
		string PostInfoUrl = "http://"+ShareData.adresseServeur+"/DeathAndDust/listerServeurs.php?tick="+Random.Range(0, 100000);
		string deviceModel = "1";

		WWWForm form = new WWWForm();
		form.AddField("deviceModel", deviceModel);
		WWW www = new WWW(PostInfoUrl, form);
		yield return www;
		if (www != null) {
			// On error the coroutine ends and the previous static values are kept.
			if(www.error != null) {
				
				yield break;
			}
			// The reply must have at least twelve fields. A field that does not parse sets its
			// counter to 0.
			string[] tabResult = www.text.Split(';');
			int.TryParse(tabResult[0], out server1);
			int.TryParse(tabResult[1], out server2);
			int.TryParse(tabResult[2], out server3);
			int.TryParse(tabResult[3], out server4);
			int.TryParse(tabResult[4], out server5);
			int.TryParse(tabResult[5], out server6);
			int.TryParse(tabResult[6], out server7);
			int.TryParse(tabResult[7], out server8);
			int.TryParse(tabResult[8], out server9);
			int.TryParse(tabResult[9], out server10);
			int.TryParse(tabResult[10], out server11);
			int.TryParse(tabResult[11], out server12);

			// A count of 0 for servers 1 and 3 is raised to 1.
			if(server1 == 0) {
				server1 = 1;
			}
			if(server3 == 0) {
				server3 = 1;
			}
			server1Max = 8;
			server2Max = 8;
			server3Max = 8;
			server4Max = 8;
			server5Max = 8;
			server6Max = 8;
			server7Max = 8;
			server8Max = 8;
			server9Max = 8;
			server10Max = 8;
			server11Max = 8;
			server12Max = 8;

			
		}
		
	}

	IEnumerator getInfoPlayer(){
		
		string PostInfoUrl = "http://"+ShareData.adresseServeur+"/DeathAndDust/recupInfoPlayer.php?tick="+Random.Range(0, 100000);

		WWWForm form = new WWWForm();
		form.AddField("idJoueur", ShareData.uid);
		WWW www = new WWW(PostInfoUrl, form);
		yield return www;
		if (www != null) {
			if(www.error != null) {
				
				yield break;
			}
			string[] tabResult = www.text.Split(';');
			int.TryParse(tabResult[0], out ShareData.rank);
			int.TryParse(tabResult[1], out ShareData.kill);
			// Field 2 is skipped, and the score comes from field 3.
			int.TryParse(tabResult[3], out ShareData.score);


			
		}
		
	}

	IEnumerator getHighscore(){
		
		string PostInfoUrl = "http://"+ShareData.adresseServeur+"/DeathAndDust/recupHighscore.php?tick="+Random.Range(0, 100000);
		
		WWWForm form = new WWWForm();
		form.AddField("idJoueur", ShareData.uid);
		WWW www = new WWW(PostInfoUrl, form);
		yield return www;
		if (www != null) {
			if(www.error != null) {
				
				yield break;
			}
			
			// The reply is stored as raw text without parsing.
			ShareData.highscore = www.text;
			
			
		}
		
	}

	IEnumerator getVersion(){
		
		string PostInfoUrl = "http://"+ShareData.adresseServeur+"/DeathAndDust/recupVersion.php?tick="+Random.Range(0, 100000);
		
		WWWForm form = new WWWForm();
		form.AddField("idJoueur", ShareData.uid);
		WWW www = new WWW(PostInfoUrl, form);
		yield return www;
		if (www != null) {
			if(www.error != null) {
				
				yield break;
			}
			
			string[] tabResult = www.text.Split(';');
			// Field 0 is the minimum version number and field 1 is the current one.
			int.TryParse(tabResult[0], out ShareData.numeroVersionMinimum);
			int.TryParse(tabResult[1], out ShareData.numeroVersion);
			
		}
		
	}
}
