/*
 * Drives the local player in a networked shooter: each frame it applies pickups, turns input into
 * small action codes and moves and animates seven remote avatars toward the state last received. A
 * background thread, started from Update, loops over UDP exchanges. Each pass packs position,
 * rotation and pending actions into a semicolon-separated packet, sends it, and parses the
 * '#'-separated reply into listOtherPlayers, chat lines, server-side life and score. Update and
 * the thread share plain fields: Update writes position, input and hit data for the thread to
 * send, and the thread writes what Update displays. Every two seconds Update restarts the thread
 * if its loop counter has stopped moving, and the thread ends itself when Update stops refreshing
 * lastUpdateTime.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// Start and Update read the Rigidbody, AudioSource, FPSPlayer and InputControl on the same
/// GameObject without null checks, so the component needs all of them.
/// </summary>
public class PlayerNetwork : MonoBehaviour {
	
	

	public AudioClip soundMoney;
	public Material dress;
	/// <summary>
	/// Counts valid replies from the server; it is only ever incremented.
	/// </summary>
	private uint nbSocket=0;
	public string serverData ;
	public bool internetEnabled = true;
	public int numeroPort = 0;
	/// <summary>
	/// Link status written by the thread: 1 after a valid reply, -1 when the send fails, -2 after
	/// more than five bad replies in a row.
	/// </summary>
	public int UDP = -1;
	/// <summary>
	/// Damage sent with the hit target as "target/damage"; only the target is cleared after a send,
	/// so this keeps the last value.
	/// </summary>
	private int degat=35;
	

	/// <summary>
	/// Time since the last two-second tick; dtMessage below measures how long the current server
	/// message has been shown.
	/// </summary>
	private float dt;
	private float dtMessage=0;
	
	/// <summary>
	/// Zero until the server assigns a number; the thread negates it on timeout. It is static, so
	/// Start and the quit path reset it.
	/// </summary>
	public static int playerNumber = 0;
	
	public int nbPaquetEnvoye=0;
	/// <summary>
	/// Heartbeat: the thread increments nbThreadCall on every loop pass, and Update compares it
	/// with nbOldThreadCall every two seconds to detect a stalled thread.
	/// </summary>
	private int nbThreadCall=0;
	private int nbOldThreadCall = 0;
	public int nbPaquetRecu = 0;
	/// <summary>
	/// Position string built by matrixToString on the thread and sent as the last packet field.
	/// </summary>
	public string paquetEnvoye=string.Empty;

	/// <summary>
	/// Action codes sent in the packet: typeInput is 1 for a shot and 2 for a reload; bouge is 1
	/// forward, -1 back, 3 and 4 sideways, 2 running; saute is 1 for a jump.
	/// </summary>
	private int typeInput=0;
	private int bouge=0;
	private int saute=0;
	private int tir=0;
	/// <summary>
	/// Number of the remote player hit since the last send, copied from EnemyNetwork.damage in
	/// Update.
	/// </summary>
	private int adversaireTouche=0;
	
		
	public int uid=0;
		
	/// <summary>
	/// Copy of uid that goes into the packet; annulerAction restores it from uid after each
	/// successful send.
	/// </summary>
	private int uidTmp=0;
	public int nbEchecUDP;
	private short takeObjet = 0;
	private string messageChat=string.Empty;
	
		
	private string sNickSocket=string.Empty;
	
		
	private Transform myTransform;
	private Vector3 myPosition;
	private float myRotationY;
		
	/// <summary>
	/// Stays empty until the server assigns playerNumber, then holds exactly seven slots. A slot
	/// index is not a server row: the thread packs the other seven rows into slots 0 to 6.
	/// </summary>
	public List<OtherPlayer> listOtherPlayers = new List<OtherPlayer>();
	
	/// <summary>
	/// Tick timestamps (100 ns units): t_debut marks the start of each thread pass; lastUpdateTime
	/// is refreshed by Update every two seconds and checked by the thread.
	/// </summary>
	private long t_debut=0;
	private long lastUpdateTime = 0;
	/// <summary>
	/// Round-trip time of the last exchange in milliseconds, never below 50.
	/// </summary>
	private float t_ping = 0;
	
	private float distanceInterpol;
	private int sendUDP;

	public GameObject playerRed;
	public GameObject playerBlue;
	public GameObject playerWhite;
	public GameObject playerBotPrefab;
		
	public GameObject restart;
	private GameObject playerBot;
	
	/// <summary>
	/// Static flags that other scripts raise; Update consumes them and clears them.
	/// </summary>
	public static bool shooting = false;
	public static bool reloading = false;
	public static bool running = false;
	
	public static bool takeMoney = false;
	public static bool takeMedKit = false;
	public static bool wantToQuit = false;
	public static bool wantRevive = false;
	
	private Vector3 posPlayer2;
	public float player2RotationY = 0;
	
	private int player2Saute = 0;
	private int player2Bouge = 0;
	private bool init = true;
	
	/// <summary>
	/// Server state from the second field of the reply header.
	/// </summary>
	public int etatServeur = -2;
	private bool timeout = false;
	
	/// <summary>
	/// Life the server reports for this player; Update lowers local hit points to it once enough
	/// replies have arrived.
	/// </summary>
	public int viePlayerSurServeur=100;
	private int score=0;
	private int idPartie=0;
	
	/// <summary>
	/// Chat and message text are static and written by the thread; Start clears them so text from a
	/// previous game does not stay on screen.
	/// </summary>
	private static string sChat1=string.Empty;
	private static string sChat2=string.Empty;
	private static string sChat3=string.Empty;
	private static string sChat4=string.Empty;
	private static string sMessage=string.Empty;
	private static string sOldMessage=string.Empty;

	private string tuerPar=string.Empty;
	public string tmp = string.Empty;
	
	private InputControl inputControl;
	/// <summary>
	/// Static, so stopThread in a new instance can still abort a thread left running by an earlier
	/// one.
	/// </summary>
	private static Thread _t1;
	
	/// <summary>
	/// Loop condition of the socket thread; it is cleared on quit, on a "-10" reply and after ten
	/// seconds without an Update tick.
	/// </summary>
	private bool actif;

	private FPSPlayer fpsPlayer;
	
	private TouchScreenKeyboard keyboard;
	private string tempString;
	private bool keyboardOpen;
	private bool keyboardAskOpen = false;
	
	public Text chat1;
	public Text chat2;
	public Text chat3;
	public Text chat4;
	public Text chatMessage;
	public Text scorePlayer1;
	public Text scorePlayer2;
	public Text scorePlayer3;
	public Text scorePlayer4;
	public Text scorePlayer5;
	public Text scorePlayer6;
	public Text scorePlayer7;
	public Text myScore;
	public Text messageHelp;
    public Text message;
	public Image chatImg;

	public Transform camera;

	public GameObject recherche;
	
	private float cameraRotationX;
	
	//mesures reseaux
	private int speed ;
	private float speedX;
	private float speedZ;
	
	void Start () {
		
		GestionMusique.askMusique = UnityEngine.Random.Range(2,5);
		takeMoney = false;
		takeMedKit=false;
		playerNumber=0;
		
		this.rigidbody.drag = 2f;
		
		actif = true;
		wantToQuit = false;
		wantRevive = false;
		
		sChat1 = string.Empty;
		sChat2 = string.Empty;
		sChat3 = string.Empty;
		sChat4 = string.Empty;
		sMessage = string.Empty;
		sOldMessage = string.Empty;
		
		
		// A uid of 0 becomes 1, so the packet never carries 0 as the player id.
		uid = ShareData.uid;
		
		if (uid==0) {
			uid=1;
		}
		uidTmp=uid;
		
		myTransform = transform ;
				
		fpsPlayer = GetComponent<FPSPlayer>();
		
		dress.color = Color.white;
		
		sNickSocket = ShareData.getName();
		
		inputControl = this.GetComponent<InputControl>();
	
		if (internetEnabled)
			recherche.SetActive(true);
			
		// A port set in the inspector overrides the server number chosen elsewhere; it drives
		// spawn points, colors and the bot below.
		if (numeroPort>0)
		{
			ShareData.numeroServeur = numeroPort;
		}
		
		// Servers 9104 to 9107 start the player at fixed map positions; other servers keep the
		// scene position.
		if (ShareData.numeroServeur == 9104 ||ShareData.numeroServeur == 9105)
		{
			fpsPlayer.transform.position = new Vector3(45f, 23f, 10f);
		}
		
		if (ShareData.numeroServeur == 9106 ||ShareData.numeroServeur == 9107)
		{
			fpsPlayer.transform.position = new Vector3(45f, 23f, 60f);
		}
		
		if (QualitySettings.GetQualityLevel() == 0)
		{
			Destroy(GameObject.Find("Effets"));
		}
		
		// Both timestamps start now, so the thread's ten-second silence check starts counting from
		// scene start.
		t_debut = DateTime.Now.Ticks;
		lastUpdateTime = DateTime.Now.Ticks;
	}	
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Speeds above 15 units per second are cut to zero to stop physics glitches from throwing
		// the player across the map.
		if (rigidbody.velocity.magnitude > 15)
		{
			Debug.Log("rigidbody.velocity="+rigidbody.velocity.magnitude);
			rigidbody.velocity = Vector3.zero;
		}
		

		// Quitting sets actif to false, which ends the thread loop; after a timeout the slower
		// coroutine gives the player time to read the disconnect message.
		if (Input.GetKey(KeyCode.Escape) || wantToQuit) {
			ShareData.save();
			GestionMusique.askMusique = 1;
			playerNumber=0;
			actif = false;
			wantToQuit = true;
			if (timeout)
				StartCoroutine("playSoundThenReturnMenu");
			else
				StartCoroutine("playSoundThenLoad");
			
			
		}
		
		// Offline play (internetEnabled false) keeps the game loop running even when actif is
		// false.
		if (actif||!internetEnabled) { 
			
			
			dt+=Time.deltaTime;
			dtMessage+=Time.deltaTime;
			FPS.ping = (int) t_ping;
			
			if (takeMoney) {
				takeMoney=false;
				audio.PlayOneShot(soundMoney);
				ShareData.bank+=20;
			}
			
			// The medkit adds 50 only below 50 points and otherwise fills to 100: 30 becomes 80,
			// but 70 becomes 100.
			if (takeMedKit) {
				takeMedKit=false;
				if (fpsPlayer.hitPoints<50f)
					fpsPlayer.hitPoints +=50f;
				else
					fpsPlayer.hitPoints =100f;

			}
			
			
			// Runs once, on the first frame after the server assigns playerNumber, to build the
			// seven remote avatars.
			if (listOtherPlayers.Count==0 && playerNumber>0){
				recherche.SetActive(false);
				
				// On even server numbers everyone looks alike: remote avatars are white and the
				// local dress is gray. On odd numbers the local dress is blue for odd player
				// numbers and red for even ones.
				if (ShareData.numeroServeur%2==0) {
					dress.color = new Color(0.52156866f,0.52156866f,0.52156866f);
				}
				else if (playerNumber%2==1) {
					dress.color = new Color(0.22745098f,0.6039216f,1f);	
				}else {
					dress.color = new Color(1,0.2509804f,0.2509804f);
				}
				
				// Slot i holds player i+1 when i+1 is below playerNumber, otherwise player i+2
				// (see traiterReceptionSocket). Each case gives odd player numbers the blue prefab
				// and even ones the red. For example, with playerNumber 1, slot 0 is player 2 and
				// gets red.
				for (int i=0;i<7;i++) {
					OtherPlayer p = new OtherPlayer();
					if(ShareData.numeroServeur%2==0) {
						p.gameobject = (GameObject) Instantiate(playerWhite, new Vector3(0f, 0f, 0f), Quaternion.identity);
					}else {
					switch (i)
					{
						case 0:
							if(playerNumber>0 && playerNumber <2) {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}else {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							
							break;
							
						case 1:
							if(playerNumber>0 && playerNumber <3) {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							break;
						
						case 2:
							if(playerNumber>0 && playerNumber <4) {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							break;
							
						case 3:
							if(playerNumber>0 && playerNumber <5) {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							
							break;
						
						case 4:
							if(playerNumber>0 && playerNumber <6) {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							break;
							
						case 5:
							if(playerNumber>0 && playerNumber <7) {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							break;
							
						case 6:
							if(playerNumber>0 && playerNumber <8) {
								p.gameobject = (GameObject) Instantiate(playerRed, new Vector3(0f, 0f, 0f), Quaternion.identity);
							} else {
								p.gameobject = (GameObject) Instantiate(playerBlue, new Vector3(0f, 0f, 0f), Quaternion.identity);
							}
							break;
					}
					}
					listOtherPlayers.Add(p);
				}			
			}
			
			//chat
			if (!sMessage.Equals(sOldMessage))
			{
				// Resetting dtMessage restarts the five-second display of a new server message.
				dtMessage = 0;
				sOldMessage = sMessage;
                message.text = sMessage;
			}

			if (dtMessage>5)
			{
				message.text = string.Empty;
			}

			// code à exécuter toute les 2sec dans 1 thread spécifique pour la partie socket
			if ( dt > 2) {
				lastUpdateTime = DateTime.Now.Ticks;
				dt = 0;
				
				
				// Restarts the thread on the first tick, or when the loop counter has not moved in
				// two seconds. Example: ticks see 0 then 20, so nbOldThreadCall becomes 20; if the
				// next tick still sees 20, the thread is aborted and started again.
				if (internetEnabled && (init || (nbThreadCall!=0 && nbThreadCall == nbOldThreadCall)))
				{
					init=false;
					stopThread();
					_t1 = new Thread(new ThreadStart(this.traiterSocketUDP));
					_t1.Start();
				}
				else
				{
					nbOldThreadCall=nbThreadCall;
				}
				
				// affichage du chat
				if (sChat4.Length > 1 || sChat1.Length > 1 ) {
					chatImg.enabled=true;
					chat1.text = sChat1;
					chat2.text = sChat2;
					chat3.text = sChat3;
					chat4.text = sChat4;
				} else {
					chatImg.enabled=false;
				}
							
				// Labels fill in order and skip empty slots. Each empty slot clears one label from
				// the last one down, so the labels after the filled ones are empty.
				if (listOtherPlayers.Count > 0) {
					// Example: slots 0 and 3 filled, the rest empty. Slot 0 fills label 1, slot 1
					// clears label 7, slot 2 clears label 6, slot 3 fills label 2, and slots 4 to
					// 6 clear labels 5, 4 and 3.
					int num = 1;
					int vide = 7;
					for (int i=0; i<7; i++) {
						if (listOtherPlayers[i].idJoueur!=0)
						{
							switch(num)
							{
							case 1:
								scorePlayer1.text = listOtherPlayers[i].name +":" + listOtherPlayers[i].score;
								num++;
								break;
							case 2:
								scorePlayer2.text = listOtherPlayers[i].name +":" + listOtherPlayers[i].score;
								num++;
								break;
							case 3:
								scorePlayer3.text = listOtherPlayers[i].name +":" + listOtherPlayers[i].score;
								num++;
								break;
							case 4:
								scorePlayer4.text = listOtherPlayers[i].name +":" + listOtherPlayers[i].score;
								num++;
								break;
							case 5:
								scorePlayer5.text = listOtherPlayers[i].name +":"  + listOtherPlayers[i].score;
								num++;
								break;
							case 6:
								scorePlayer6.text = listOtherPlayers[i].name +":"  + listOtherPlayers[i].score;
								num++;
								break;
							case 7:
								scorePlayer7.text = listOtherPlayers[i].name +":"  + listOtherPlayers[i].score;
								num++;
								break;
							}
						}else
						{
							switch(--vide)
							{
							case 0:
								scorePlayer1.text = string.Empty;break;
							case 1:
								scorePlayer2.text = string.Empty;break;
							case 2:
								scorePlayer3.text = string.Empty;break;
							case 3:
								scorePlayer4.text = string.Empty;break;
							case 4:
								scorePlayer5.text = string.Empty;break;
							case 5:
								scorePlayer6.text = string.Empty;break;
							case 6:
								scorePlayer7.text = string.Empty;break;
							}
						}
						
						
					}
					myScore.text = score+ " KILLs";
					
					//instanciation du bot
					if (playerBot==null) {
						if (ShareData.numeroServeur == 9100 || ShareData.numeroServeur == 9102) {
						
							if (num==1) {
								int r = UnityEngine.Random.Range(0,100);
								if (r < 20) {
									playerBot = (GameObject) Instantiate(playerBotPrefab, new Vector3(30f,20f,25f), Quaternion.identity);
								}else if (r < 40) {
									playerBot = (GameObject) Instantiate(playerBotPrefab, new Vector3(22f,20f,60f), Quaternion.identity);
								}else if (r < 60) {
									playerBot = (GameObject) Instantiate(playerBotPrefab, new Vector3(-11f,20f,41f), Quaternion.identity);
								}else if (r < 80) {
									playerBot = (GameObject) Instantiate(playerBotPrefab, new Vector3(-11f,20f,1f), Quaternion.identity);
								}else {
									playerBot = (GameObject) Instantiate(playerBotPrefab, new Vector3(56f,20f,10f), Quaternion.identity);
								}
							}
						} 
					}
					
				}
				
				//respawn
				if (fpsPlayer.hitPoints<=0) {
					restart.SetActive(true);
					if (messageHelp.text != "Automatic respaw in 2 seconds") {
						messageHelp.text = "Automatic respaw in 2 seconds";
					}
					else {
						wantRevive = true;
					}
				}
				else {
					restart.SetActive(false);
				}
				
			}
			
			speedX = rigidbody.velocity.x;
			speedZ = rigidbody.velocity.z;
			
			// Revive teleports the player to a spawn for the current server. Integer Random.Range
			// excludes its upper bound, so Range(40, 47) gives 40 to 46.
			if (fpsPlayer.askRevive) {
				Pub.dt = 0f;
				if (playerNumber>0) {
					messageHelp.text = string.Empty;
					fpsPlayer.askRevive = false;
					
					//Ville des têtes de mort
					if (ShareData.numeroServeur == 9105){
						
						
						// On this map the team is chosen by player-number parity: even numbers
						// spawn at one base and odd at the other.
						if (playerNumber%2 == 0){
						
						fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-43, -35), 29f, UnityEngine.Random.Range(-74, -64));
						} else {
						
						fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(40, 47), 22f, UnityEngine.Random.Range(4, 12));
						}
						
					}else if (ShareData.numeroServeur == 9104){
						
						// Team-free maps choose one of five spawn zones, each with a 20% chance.
						int r = UnityEngine.Random.Range(0,100);
						if (r < 20){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-18, -14), 20f, UnityEngine.Random.Range(-10, 0));
						}else if (r < 40){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(16, 20), 20f, UnityEngine.Random.Range(-10, 0));
						}else if (r < 60){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(41, 48), 20f, UnityEngine.Random.Range(4, 12));
						}else if (r < 80){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-41, -35), 27f, UnityEngine.Random.Range(-73, -67));
						}else{ 
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-58, -50), 27f, UnityEngine.Random.Range(-59, -57));
						}	
						
					}else if (ShareData.numeroServeur == 9106){
						
						int r = UnityEngine.Random.Range(0,100);
						if (r < 20){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(32, 59), 20f, UnityEngine.Random.Range(56, 61));
						}else if (r < 40){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(31, 59), 20f, UnityEngine.Random.Range(-1, 3));
						}else if (r < 60){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(31, 33), 20f, UnityEngine.Random.Range(21, 26));
						}else if (r < 80){
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(54, 58), 20f, UnityEngine.Random.Range(36, 43));
						}else{ 
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(34, 44), 20f, UnityEngine.Random.Range(37, 41));
						}	
						
					}else if (ShareData.numeroServeur == 9107){
						
						
						if (playerNumber%2 == 0){
						
						fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(30, 59), 20f, UnityEngine.Random.Range(-1, 2));
						} else {
						
						fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(30, 59), 20f, UnityEngine.Random.Range(55, 61));
						}
						
					}else if (ShareData.numeroServeur == 9108 || ShareData.numeroServeur == 9109){
						if (playerNumber%2 ==0) {
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-20, 33), 2f, UnityEngine.Random.Range(-89, -66));
						}else {
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(135, 162), 7f, UnityEngine.Random.Range(160, 190));
						}
						
					}else if (ShareData.numeroServeur == 9110 || ShareData.numeroServeur == 9111){
						
						int r = UnityEngine.Random.Range(0,100);
						if (r < 20){ 	//D
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(4, 12), 20f, UnityEngine.Random.Range(93, 100));
						}else if (r < 40){	//C
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(44, 54), 20f, UnityEngine.Random.Range(67, 76));
						}else if (r < 60){	//B
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(13, 26), 20f, UnityEngine.Random.Range(-22, -32));
						}else if (r < 80){	//A
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(-52, -42), 20f, UnityEngine.Random.Range(0, 10));
						}else{ 					//E
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(0, 8), 20f, UnityEngine.Random.Range(23, 33));
						}	
						
					}else { //Aste
						
						
						int r = UnityEngine.Random.Range(0,100);
						if (r < 20){ 	//C
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(50, 58), 20f, UnityEngine.Random.Range(30, 32));
						}else if (r < 40){	//D
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(52, 56), 20f, 48);
						}else if (r < 60){	//B
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(20, 24), 20f, UnityEngine.Random.Range(57, 61));
						}else if (r < 80){	//A
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(9, 13), 20f, UnityEngine.Random.Range(-11, -9));
						}else{ 					//E
							fpsPlayer.transform.position = new Vector3(UnityEngine.Random.Range(46, 50), 20f, UnityEngine.Random.Range(-4, -6));
						}	
					}
				}
				// The sent and received counters restart on every revive, so the hit-point
				// correction below waits for more than ten fresh replies.
				nbPaquetEnvoye=0;
				nbPaquetRecu=0;

			}

			// Snapshot of the transform and camera, read by matrixToString on the thread, because
			// the thread cannot call Transform members itself.
			myPosition = myTransform.position;
			myRotationY = myTransform.rotation.eulerAngles.y;
			
			cameraRotationX = camera.rotation.eulerAngles.x;
			
			FPS.ping = (int) t_ping;
			FPS.numeroPlayer = playerNumber;
			FPS.nbPaquetEnvoye = nbPaquetEnvoye;
			FPS.nbPaquetRecu = nbPaquetRecu;
				
			//interpolation position
			if (listOtherPlayers.Count>0) {
				for (int i=0; i<7; i++) {
					
					// A slot with idJoueur 0 has no player, so its avatar is hidden and skipped.
					if (listOtherPlayers[i].idJoueur==0){
						
						if (i>-10) {
							listOtherPlayers[i].gameobject.SetActive(false);
						}else {
							listOtherPlayers[i].gameobject.SetActive(true);
							if (listOtherPlayers[i].life==0) {
								listOtherPlayers[i].name = "Player1";
								listOtherPlayers[i].gameobject.transform.position = initPosition();
								listOtherPlayers[i].life = 100;
							}
						}
						continue;
				}
					else {
						// Only live players are shown here; dead ones keep the visibility they
						// had.
						if (listOtherPlayers[i].life>0) {
						listOtherPlayers[i].gameobject.SetActive(true);
						}
					}
					
					distanceInterpol = Vector3.Distance(listOtherPlayers[i].gameobject.transform.position,listOtherPlayers[i].pos);
				   // Above 200 ms on either side, the blend factor shrinks with the larger ping.
				   // With maxPing 250, a moving avatar moves 10/250 = 0.04 of the way per frame
				   // and an idle one 0.12. A gap over 10 units always snaps straight to the
				   // position.
				   if (t_ping>200 || listOtherPlayers[i].ping>200) {
						int maxPing = (int) t_ping;
						if (t_ping<listOtherPlayers[i].ping) {
							maxPing = listOtherPlayers[i].ping;  
						}
						
						if (distanceInterpol>10f) {
							listOtherPlayers[i].gameobject.transform.position=listOtherPlayers[i].pos;
						}else if (listOtherPlayers[i].isMove!=0){
							
						
							listOtherPlayers[i].gameobject.transform.position = Vector3.Slerp(listOtherPlayers[i].gameobject.transform.position, listOtherPlayers[i].pos, (float)10/maxPing );
						} else {
							listOtherPlayers[i].gameobject.transform.position = Vector3.Slerp(listOtherPlayers[i].gameobject.transform.position, listOtherPlayers[i].pos, (float)30/maxPing );
							
							
						}
					 }else {
						if (distanceInterpol>10f) {
							listOtherPlayers[i].gameobject.transform.position=listOtherPlayers[i].pos;
						}else {
                    		// At low ping the avatar closes 10% of the remaining gap every frame.
                    		listOtherPlayers[i].gameobject.transform.position = Vector3.Slerp(listOtherPlayers[i].gameobject.transform.position, listOtherPlayers[i].pos, 0.1f);
							listOtherPlayers[i].lastPos = listOtherPlayers[i].pos;
						}
					}
					
					//interpolation orientation
					Quaternion rotQuaternion = Quaternion.Euler(0f, listOtherPlayers[i].rotY, 0f);
					// Turning eases toward the received yaw at a rate of five times the frame
					// time.
					listOtherPlayers[i].gameobject.transform.rotation = Quaternion.Slerp(listOtherPlayers[i].gameobject.transform.rotation, rotQuaternion, Time.deltaTime * 5.0f);
								
					//affichage muzzle
					if (listOtherPlayers[i].input == 1 && Time.frameCount - listOtherPlayers[i].lastMuzzleFrame > 2) {
						listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().muzzle.SetActive(true);
						listOtherPlayers[i].lastMuzzleFrame = Time.frameCount;
					} else {
						listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().muzzle.SetActive(false);
						if (listOtherPlayers[i].input == 2) {
							listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().reload = 2;
						}
					}
					
					//transmission des actions
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().saute = listOtherPlayers[i].isJump;
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().bouge = listOtherPlayers[i].isMove;
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().numero = listOtherPlayers[i].numero;
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().life = listOtherPlayers[i].life;
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().rotationSpineX = listOtherPlayers[i].rotationSpineX;
					listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().name = listOtherPlayers[i].name;
								
					// calcul tir
					if (listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().damage > 0){
						degat = listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().damage;
						adversaireTouche = listOtherPlayers[i].numero;
						listOtherPlayers[i].gameobject.GetComponent<EnemyNetwork>().damage=0;
					}
					
				}
			}
			
			/// ****** controles ******
			
			if (inputControl.privateChatHold)
			{
				keyboardAskOpen = true;
			}
			
			if (keyboardAskOpen)
			{
				keyboardMethod();
			}
			
			// Later checks override earlier ones, so running beats sideways, sideways beats back,
			// and back beats forward.
			if (inputControl.jumpPress){
				saute = 1;
			}else {
				saute=0;
			}
			
			if (inputControl.forwardHold) {
				bouge = 1;
			}else  {
				bouge = 0;
			}
			if (inputControl.backHold) {
				bouge = -1;
			}
			if (inputControl.moveX>0.5f) {
				bouge = 3;
			}
			if (inputControl.moveX<-0.5f) {
				bouge = 4;
			}
			if (running) {
				bouge = 2;
			}
			// If both flags are set in one frame, reload (2) overrides shot (1).
			if (shooting)     {
				typeInput = 1;
				shooting = false;
			}
			if (reloading) {
				typeInput = 2;
				reloading = false;
			}
			
			//corrige hitpoints serveur  et locaux
			if (nbPaquetRecu>10 && fpsPlayer.hitPoints > viePlayerSurServeur ) {
				fpsPlayer.ApplyDamage(fpsPlayer.hitPoints - viePlayerSurServeur);
				fpsPlayer.hitPoints = viePlayerSurServeur;
			}
		}else if (!wantToQuit) {
			timeout = true;
			myScore.text = "Server timeout";
			messageHelp.text = "You have been disconnected";
			wantToQuit = true;
		}
	}
	
	/// <summary>
	/// Random point with x from 40 to 49 and z from 50 to 59 at height 22.
	/// </summary>
	private Vector3 initPosition() {
		return new Vector3(UnityEngine.Random.Range(40, 50), 22f, UnityEngine.Random.Range(50, 60));
	}
	

	
	private void keyboardMethod()
	{
	
		if (!keyboardOpen)
		{
			// The keyboard opens only once per request; later frames just poll it.
			keyboard = TouchScreenKeyboard.Open(tempString, TouchScreenKeyboardType.Default, false, false, false,false,"Default Keyboard");
    		keyboardOpen = true;
		}
			
		// When input finishes, the cleaned text waits in messageChat until a successful send
		// clears it in annulerAction.
		if (keyboard.done)
    	{
			chatMessage.text=string.Empty;
			
			if (keyboard.text.Length > 0)
			{
				messageChat = keyboard.text;
				//suppression caracteres spéciaux
				messageChat = Regex.Replace(messageChat, "[^a-zA-Z0-9 ?]", "");
				messageChat = messageChat.Replace("#"," ");
				messageChat = messageChat.Replace(";"," ");
				messageChat = messageChat.Replace(","," ");
				messageChat = messageChat.Replace("^"," ");
				messageChat = messageChat.Replace("="," ");
				messageChat = messageChat.Replace("/"," ");
				messageChat = messageChat.Replace("'"," ");
				messageChat = messageChat	.Replace("@","(at)");
				messageChat = messageChat	.Replace("+"," ");
				messageChat = messageChat	.Replace("&"," ");
				messageChat = messageChat	.Replace("-"," ");
				messageChat = messageChat	.Replace(":"," ");
				messageChat = messageChat	.Replace("*"," ");
				messageChat = messageChat	.Replace(@"\"," ");
				messageChat = messageChat	.Replace("\""," ");
				// Text is cut to 88 characters.
				if (messageChat.Length > 88)
					messageChat = messageChat.Substring(0,88);
					
				tempString = string.Empty;
				
			}
			
			keyboardOpen = false;
			keyboardAskOpen = false;
			
		} else {
			// While typing, the chat box shows the text as it is being entered.
			chatMessage.text=keyboard.text;
		}
	}
	
	/// <summary>
	/// Aborts the thread twice with waits in between, in case the watchdog started a new one in the
	/// meantime, then loads the server menu.
	/// </summary>
	IEnumerator playSoundThenReturnMenu()
	{
		stopThread();
		yield return new WaitForSeconds(2f);
		stopThread();
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("MenuServer");
	}
	
	IEnumerator playSoundThenLoad()
	{
		stopThread();
		yield return new WaitForSeconds(0.2f);
		stopThread();
		yield return new WaitForSeconds(0.2f);
		
		Application.LoadLevel("MenuServer");
	}
	
	IEnumerator CloseGame()
	{
		stopThread();
		yield return new WaitForSeconds(0.1f);
		stopThread();
		yield return new WaitForSeconds(0.1f);
	}
	
 	/// <summary>
 	/// Abort exceptions are only logged, so quitting still goes on.
 	/// </summary>
 	private void stopThread() {
		try {
		if (_t1!=null)
			_t1.Abort();
		} catch (Exception ex) {
			Debug.Log("stopThread:" +ex.Message);
		}
	
	}


	/// <summary>
	/// Socket loop run on _t1. Each pass connects, sends, receives, measures the round trip and
	/// sleeps, until actif becomes false.
	/// </summary>
	private void traiterSocketUDP () {
		 bool isConnected = false;
		SocketClientUDP clientSocket = new SocketClientUDP();
		
		while (actif) {
		t_debut = DateTime.Now.Ticks;
		
		// 100000000 ticks is ten seconds. Update refreshes lastUpdateTime every two seconds, so
		// ten seconds without it ends the loop and marks the player number negative.
		if (t_debut - lastUpdateTime > 100000000L)
		{
			actif=false;
			playerNumber = -playerNumber;
		}

		// Heartbeat that Update's watchdog reads.
		nbThreadCall++;
		
		try {
			isConnected=clientSocket.Connect(ShareData.adresseServeur,ShareData.numeroServeur);
			matrixToString();

		} catch (Exception ex) {
			tmp = "traiterSocketUDP Connect:"+ ex.Message;
		}
       
        if (isConnected) {
			try {
		
		//uid;playerNumber;nbPaquetEnvoye;typeInput;bouge;adversaireTouche/degat;takeObjet;sNickSocket;messageChat;pingJoueur;saute;vitesseLocale;matrice
				String requestString = uidTmp+";"+ playerNumber +";"+ nbPaquetEnvoye +";"+ typeInput +";"+ bouge +";"+ adversaireTouche+"/"+degat+";"+ takeObjet+";"+ sNickSocket+";" + messageChat+";"+(int) t_ping+";"+saute+";"+speed+";"+ paquetEnvoye;
				sendUDP = clientSocket.SendUDP(requestString);
				// One-shot actions are cleared as soon as the send succeeds, before the reply
				// arrives, so a failed reply does not resend them.
				if (clientSocket.returnCode == 0) {
					//réinitialisation du paquet à envoyer
					annulerAction();
						
					clientSocket.ReceiveUDP();
					serverData = clientSocket.response;
					clientSocket.Close();
					
						// These replies count as failures; more than five in a row sets UDP to -2,
						// and any valid reply resets the count.
						if (serverData != "Operation Timeout"
							&& serverData != "ConnectionReset"
							&& serverData != string.Empty
							&& serverData != "NotConnected")
						{
							nbSocket++;
							
							
							UDP=1;
							nbEchecUDP=0;
							FPS.serverData = serverData;
							// Until a number is assigned, the whole reply is the player number.
							// The default nickname "ENTER YOUR NAME" is then replaced, for example
							// by "Player3".
							if (playerNumber<1) {
								if (serverData.Length>0) {
									playerNumber = int.Parse(serverData);
									
									if (sNickSocket.Equals("ENTER YOUR NAME"))
										sNickSocket = "Player"+playerNumber;
									
								}
							} else if (!serverData.Equals("-10")) {
							
								traiterReceptionSocket();
										
							} else {
								actif = false;
								playerNumber = 0;
							}
						} else {
							Debug.Log("Erreur serverData:"+serverData);
							nbEchecUDP++;
							if (nbEchecUDP>5)
								UDP=-2;
						}

				} else {
					UDP=-1;
					clientSocket.Close();
				}
			} catch (Exception ex) {
				Debug.Log("traiterSocketUDP:"+ex.Message  +" "+ ex.StackTrace);
				tmp = "traiterSocketUDP:"+ex.Message  +" "+ ex.StackTrace;
				if (clientSocket!=null)
					clientSocket.Close();
			}
		} //fin if connected
		
		// Ticks divided by 10000 give milliseconds; the result is raised to at least 50 ms.
		t_ping = (DateTime.Now.Ticks - t_debut)/10000f ;
		
		if (t_ping<50) {
			t_ping=50;
		}
		
		// Sleeping half the round trip sets the send rate: a 120 ms round trip gives a 60 ms
		// sleep, and anything faster than 50 ms gives 25 ms.
		Thread.Sleep((int) (t_ping/2f));
		} //fin while
	}
	
	/// <summary>
	/// Parses a full game-state reply into chat, message, header fields, own life and score, and
	/// the seven other player slots.
	/// </summary>
	private void traiterReceptionSocket() {
		
			// Short replies, or ones with 15 or fewer '#', are ignored and not counted.
			if (serverData.Length > 100 && Regex.Matches(serverData, "#").Count > 15 )
			{
				nbPaquetRecu++;
			//réception des chaines et extraction des données
			try {
				// serverData débute par idpartie;etatServeur
				// #message (index 2)
				// #chat4/chat3/chat2/chat1 (index 3)
				// #donnéeJoueur1 à #donnéeJoueur8 (index 10 à 17) séparées par #
				// donnéeJoueur : valeurs séparées par ; dont la matrice position/rotation séparée par /
				
				string [] serverOBJETS = serverData.Split('#');
				string[] serverPARTIE = serverOBJETS[0].Split(';');
				// Chat lines arrive newest first, so they are reversed into sChat1 to sChat4.
				string[] tabChat = serverOBJETS[3].Split('/');
				sChat1 = tabChat[3];
				sChat2 = tabChat[2];
				sChat3 = tabChat[1];
				sChat4 = tabChat[0];
				etatServeur = int.Parse(serverPARTIE[1]);
				idPartie = int.Parse(serverPARTIE[0]);
				sMessage = serverOBJETS[2];
				
				//l'ordre des joueurs dans le tableau peut changer il faut donc utiliser la ligne juste pour le joueur actuel
				//les autres joueurs doivent figurer dans la liste recalculée en fonction de la ligne du joueur courant (playerNumber)
				
				int cnt=0;
				// The own row (playerNumber-1) supplies server life and score; the other rows fill
				// slots in order. With playerNumber 3, rows 0 and 1 go to slots 0 and 1, row 2 is
				// skipped, and rows 3 to 7 go to slots 2 to 6.
				for (int i=0; i<8 ; i++) {
					if (i == playerNumber-1) {
						string[] myPlayerData = serverOBJETS[i+10].Split(';');						
						viePlayerSurServeur = int.Parse(myPlayerData[2]);
						score = int.Parse(myPlayerData[9]);
					}	else {
						traiterObjJoueur(serverOBJETS[i+10].Split(';'),cnt);
						
						cnt++;
					}
				}
			
			} catch (Exception ex) {
				
				 Debug.Log("Exception traiterReceptionSocket:" + ex.Message);
				Debug.Log("Exception "+serverData);
				tmp = "traiterReceptionSocket:"+ex.Message + "\n" +serverData;
			}
			
			}
			
	}
	
	/// <summary>
	/// Copies one player row into slot num. A parse failure throws to traiterReceptionSocket and
	/// leaves that slot partly updated.
	/// </summary>
	private void traiterObjJoueur(string[] tabJoueur, int num) {
		
		listOtherPlayers[num].idJoueur= int.Parse(tabJoueur[0]);
		listOtherPlayers[num].numero = int.Parse(tabJoueur[1]);						
		listOtherPlayers[num].life = int.Parse(tabJoueur[2]);
		listOtherPlayers[num].input = int.Parse(tabJoueur[3]);
		listOtherPlayers[num].isMove = int.Parse(tabJoueur[4]);
		listOtherPlayers[num].name = tabJoueur[7];
		listOtherPlayers[num].ping = int.Parse(tabJoueur[8]);
		listOtherPlayers[num].score = int.Parse(tabJoueur[9]);
		listOtherPlayers[num].isJump = int.Parse(tabJoueur[10]);
		listOtherPlayers[num].vitesseAdversaire = int.Parse(tabJoueur[11]);
		string[] tabMatrice = tabJoueur[12].Split('/');
		// Values with a decimal point are read as invariant-culture floats; bare integers are the
		// format matrixToString sends, scaled by 10000. Example: "123456/205000/-50000/900000"
		// gives x 12.3456, y 20.5 - 1.1 = 19.4, z -5 and rotY 90.
		if (tabJoueur[12].Contains(".") || tabJoueur[12].Contains(",")) {
			listOtherPlayers[num].pos.x = float.Parse(tabMatrice[0],System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			listOtherPlayers[num].pos.y = float.Parse(tabMatrice[1],System.Globalization.CultureInfo.InvariantCulture.NumberFormat) - 1.1f ;						
			listOtherPlayers[num].pos.z = float.Parse(tabMatrice[2],System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			
			
			listOtherPlayers[num].rotY = float.Parse(tabMatrice[3],System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		} else {
				listOtherPlayers[num].pos.x = float.Parse(tabMatrice[0])/10000 ;
			listOtherPlayers[num].pos.y = float.Parse(tabMatrice[1])/10000 - 1.1f;						
			listOtherPlayers[num].pos.z = float.Parse(tabMatrice[2])/10000 ;
			
			listOtherPlayers[num].rotY = float.Parse(tabMatrice[3])/10000;
		}
		
		// The optional fifth part is the camera pitch, which is not scaled.
		if (tabMatrice.Length >4)
		{
			listOtherPlayers[num].rotationSpineX = float.Parse(tabMatrice[4],System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
		}
	}
	
	/// <summary>
	/// Runs after each successful send: counts the packet, clears one-shot actions and chat, and
	/// restores uidTmp.
	/// </summary>
	private void annulerAction() {
		nbPaquetEnvoye++;

		if (adversaireTouche>0) {
			adversaireTouche =0;
		}
		if (saute>0) {
			saute =0;
		}

		
		if (takeObjet>0) {
			takeObjet = 0;
		}

		if (messageChat!=string.Empty)
		{
			messageChat = string.Empty;
		}
		
		
		if (typeInput >0) {
			typeInput = 0;
			if (typeInput==1)
				shooting = false;
		}

				uidTmp = uid ;
		
	}
	
	private void matrixToString()
	{
		// Position and yaw are rounded after scaling by 10000, so x 12.34567 is sent as 123457;
		// the camera pitch is only rounded.
		paquetEnvoye = Mathf.Round(myPosition.x*10000f)+"/"+ Mathf.Round(myPosition.y*10000f)+"/" + Mathf.Round(myPosition.z*10000f)+"/"+ Mathf.Round(myRotationY*10000f) +"/"+ Mathf.Round(cameraRotationX);
		
		// Planar speed is the mean of the absolute x and z velocities, truncated: vx 3 and vz -4
		// give 3.5, sent as 3.
		speed = (int) ((Mathf.Abs(speedX)+Mathf.Abs(speedZ))/2f);
		
	}

}
