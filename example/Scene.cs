/*
 * Builds in code the objects that the menu and match scripts expect, so a host can drive them
 * frame by frame. MenuServer creates an Internet object set to "ListeServeur" and a Loading
 * object. It fills in Loading's clip, its two server panels and its paging buttons. It then
 * returns twelve buttons wired to Loading's handlers. Match adds the player's components and fills
 * PlayerNetwork's fields with a camera, player models made by Modele and HUD texts made by Texte.
 * None of their Start or Update methods run until the host steps frames.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The objects of the two scenes the start goes through, built as the engine would load them.
/// </summary>
public static class Scene {

	/// <summary>MenuServer: the server list from the backend, and Loading with its twelve server buttons.</summary>
	public static Button[] MenuServer()
	{
		new GameObject("Internet").AddComponent<Internet>().type = "ListeServeur";
		GameObject menu = new GameObject("Loading");
		menu.AddComponent<AudioSource>();
		Loading loading = menu.AddComponent<Loading>();
		loading.clickSound = new AudioClip();
		loading.Server1a8 = new GameObject("Server1a8");
		loading.Server9a16 = new GameObject("Server9a16");
		loading.nextServerButton = new GameObject("NextServers");
		loading.previousServerButton = new GameObject("PreviousServers");
		// The order here sets the wiring: the button at index i gets the (i + 1)th handler, so
		// boutons[0], named "Server1", calls loading.Server1 and boutons[11] calls
		// loading.Server12.
		UnityAction[] serveurs = { loading.Server1, loading.Server2, loading.Server3, loading.Server4, loading.Server5, loading.Server6,
			loading.Server7, loading.Server8, loading.Server9, loading.Server10, loading.Server11, loading.Server12 };
		Button[] boutons = new Button[serveurs.Length];
		for (int i = 0; i < serveurs.Length; i++)
		{
			boutons[i] = new GameObject("Server" + (i + 1)).AddComponent<Button>();
			// A test clicks a server by calling onClick.Invoke on the returned button, which runs
			// every listener added here.
			boutons[i].onClick.AddListener(serveurs[i]);
		}
		return boutons;
	}

	/// <summary>A match level: the player with PlayerNetwork, its HUD texts and the remote player models.</summary>
	public static PlayerNetwork Match()
	{
		GameObject joueur = new GameObject("!!!FPS Player");
		joueur.tag = "Player";
		joueur.AddComponent<Rigidbody>();
		joueur.AddComponent<AudioSource>();
		joueur.AddComponent<FPSPlayer>();
		joueur.AddComponent<InputControl>();
		PlayerNetwork player = joueur.AddComponent<PlayerNetwork>();
		player.soundMoney = new AudioClip();
		player.dress = new Material();
		player.camera = new GameObject("!!!FPS Camera").transform;
		// Each call builds a separate model, so the red, blue and white player models and the bot
		// each get their own EnemyNetwork and muzzle.
		player.playerRed = Modele("PlayerRed");
		player.playerBlue = Modele("PlayerBlue");
		player.playerWhite = Modele("PlayerWhite");
		player.playerBotPrefab = Modele("Bot");
		player.restart = new GameObject("Restart");
		player.recherche = new GameObject("Recherche");
		player.chatImg = new GameObject("ChatImg").AddComponent<Image>();
		player.chat1 = Texte("Chat1");
		player.chat2 = Texte("Chat2");
		player.chat3 = Texte("Chat3");
		player.chat4 = Texte("Chat4");
		player.chatMessage = Texte("ChatMessage");
		player.scorePlayer1 = Texte("ScorePlayer1");
		player.scorePlayer2 = Texte("ScorePlayer2");
		player.scorePlayer3 = Texte("ScorePlayer3");
		player.scorePlayer4 = Texte("ScorePlayer4");
		player.scorePlayer5 = Texte("ScorePlayer5");
		player.scorePlayer6 = Texte("ScorePlayer6");
		player.scorePlayer7 = Texte("ScorePlayer7");
		player.myScore = Texte("MyScore");
		player.messageHelp = Texte("MessageHelp");
		player.message = Texte("Message");
		return player;
	}

	/// <summary>
	/// Makes a new object named after the field it fills, holding a Text whose text starts empty.
	/// </summary>
	static Text Texte(string nom)
	{
		return new GameObject(nom).AddComponent<Text>();
	}

	/// <summary>A remote player prefab: its model with EnemyNetwork and a muzzle flash.</summary>
	static GameObject Modele(string nom)
	{
		GameObject modele = new GameObject(nom);
		modele.AddComponent<Animation>();
		EnemyNetwork enemy = modele.AddComponent<EnemyNetwork>();
		enemy.muzzle = new GameObject("Muzzle");
		// The muzzle object is a child of the model's transform.
		enemy.muzzle.transform.parent = modele.transform;
		return modele;
	}
}
