/*
 * Plays whole matches over local UDP. DemarrerServeur and Envoyer put another player on a port,
 * and the test joins that port through Scene.Match as uid 42. It then runs frames with Host.Run
 * until a condition holds or the time runs out, and checks the PlayerNetwork state. Each networked
 * test uses its own port, and Quitter presses Escape and requires the MenuServer level to load.
 * The last two tests set internetEnabled to false and check only a pickup and the music.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class MatchTests : Monde
{
	// Another player's packets: uid 500, moving, at x 20, y 5, z 30, yaw 90.
	const string Rival = "500;1;{0};0;1;{1};0;Rival;{2};50;0;0;200000/50000/300000/900000/0";

	static PlayerNetwork Rejoindre(int port)
	{
		ShareData.uid = 42;
		ShareData.numeroServeur = port;
		return Scene.Match();
	}

	static void RivalJoue(int port)
	{
		DemarrerServeur();
		// The first packet must be answered with "1" before the moving packet is sent.
		Assert.Equal("1", Envoyer(port, "500;0;0;0;0;0/0;0;Rival;;50;0;0;0/0/0/0/0"));
		Envoyer(port, string.Format(Rival, 1, "0/0", ""));
	}

	static void Quitter()
	{
		Host.Press(KeyCode.Escape);
		Host.Run(5, () => Host.loadedLevel != null);
		Assert.Equal("MenuServer", Host.loadedLevel);
		Thread.Sleep(1200);
	}

	[Fact]
	public void JoinsAMatchShowsTheOtherPlayerTakesItsHitAndChat()
	{
		RivalJoue(9101);
		PlayerNetwork player = Rejoindre(9101);
		// Host.Run stops early as soon as the score line is filled, or after eight seconds at
		// most.
		Host.Run(8, () => player.scorePlayer1.text.Length > 0);
		Assert.Equal(2, PlayerNetwork.playerNumber);
		Assert.Equal("Rival:0", player.scorePlayer1.text);
		Assert.Equal("0 KILLs", player.myScore.text);
		Assert.Equal(new Color(1, 0.2509804f, 0.2509804f), player.dress.color);
		GameObject autre = player.listOtherPlayers[0].gameobject;
		Assert.Equal("PlayerBlue(Clone)", autre.name);
		Assert.True(autre.activeSelf);
		// Only the first slot of listOtherPlayers is active for the one rival; the second stays
		// hidden.
		Assert.False(player.listOtherPlayers[1].gameobject.activeSelf);
		Assert.Equal(20, autre.transform.position.x, 3);
		Assert.Equal(3.9, autre.transform.position.y, 3);
		Assert.Equal(30, autre.transform.position.z, 3);
		Assert.True(autre.GetComponent<Animation>().IsPlaying("WalkAim"));

		Envoyer(9101, string.Format(Rival, 2, "2/35", "hello there"));
		FPSPlayer fps = player.GetComponent<FPSPlayer>();
		// The hit 2/35 is expected to bring hitPoints from 100 to 65 and to show the chat as
		// "Rival : hello there".
		Host.Run(5, () => fps.hitPoints < 100 && player.chat4.text.Length > 0);
		Assert.Equal(65, fps.hitPoints);
		Assert.Equal("Rival : hello there", player.chat4.text);
		Assert.True(player.chatImg.enabled);
		Quitter();
	}

	[Fact]
	public void SentChatIsCleanedAndCutAt88AndTheBotComesAloneOn9102()
	{
		PlayerNetwork player = Rejoindre(9102);
		DemarrerServeur();
		Host.Run(3, () => PlayerNetwork.playerNumber > 0);
		Host.Press(KeyCode.T);
		Host.Frame();
		Host.Release(KeyCode.T);
		Host.Type("Hello, world! @you " + new string('a', 100));
		// The comma, exclamation mark and @ are dropped, leaving "Hello world you " of 16
		// characters; cutting to 88 then keeps 72 of the 100 a's.
		string propre = ("Hello world you " + new string('a', 100)).Substring(0, 88);
		Host.Run(5, () => player.chat4.text.Length > 0);
		Assert.Equal("Player" + PlayerNetwork.playerNumber + " : " + propre, player.chat4.text);
		// On 9102 a player alone gets a bot; NoBotAloneOnOtherServers expects none on 9107.
		Assert.NotNull(GameObject.Find("Bot(Clone)"));
		Quitter();
	}

	[Fact]
	public void NoBotAloneOnOtherServers()
	{
		DemarrerServeur();
		PlayerNetwork player = Rejoindre(9107);
		Host.Run(8, () => player.myScore.text.Length > 0);
		Assert.Equal("0 KILLs", player.myScore.text);
		Assert.Null(GameObject.Find("Bot(Clone)"));
		Quitter();
	}

	[Fact]
	public void KilledPlayerSeesTheMessageAndRespawnsOnItsTeamSide()
	{
		RivalJoue(9105);
		PlayerNetwork player = Rejoindre(9105);
		FPSPlayer fps = player.GetComponent<FPSPlayer>();
		Host.Run(4, () => player.nbPaquetRecu > 10);
		// The spawn point is checked once more than ten packets have arrived. The hit 2/100 must
		// then bring hitPoints to zero or below.
		Assert.Equal(new Vector3(45, 23, 10), fps.transform.position);
		Envoyer(9105, string.Format(Rival, 2, "2/100", ""));
		Host.Run(3, () => fps.hitPoints <= 0);
		Assert.Equal("Rival killed Player2", player.message.text);
		Host.Run(3, () => player.restart.activeSelf);
		Assert.Equal("Automatic respaw in 2 seconds", player.messageHelp.text);
		Host.Run(3, () => fps.hitPoints == 100);
		Assert.Equal(string.Empty, player.messageHelp.text);
		// After the respawn the player is expected at height 29, and hitPoints must stay at 100
		// for another 1.5 seconds.
		Assert.Equal(29, fps.transform.position.y);
		Host.Run(1.5f);
		Assert.Equal(100, fps.hitPoints);
		Quitter();
	}

	[Fact]
	public void ServerRefusingTheSlotEndsTheSession()
	{
		// Acts as the server on 9150: it answers the first datagram with "3" and the second with
		// "-10". Disposing the client at the end of the using block makes a blocking Receive throw
		// SocketException, which ends the background thread.
		using (UdpClient faux = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9150)))
		{
			new Thread(() =>
			{
				IPEndPoint de = null;
				try
				{
					for (int n = 0; n < 2; n++)
					{
						faux.Receive(ref de);
						byte[] reponse = Encoding.UTF8.GetBytes(n == 0 ? "3" : "-10");
						faux.Send(reponse, reponse.Length, de);
					}
				}
				catch (SocketException) { }
			}) { IsBackground = true }.Start();
			PlayerNetwork player = Rejoindre(9150);
			Host.Run(6, () => player.myScore.text == "Server timeout");
			Assert.Equal(0, PlayerNetwork.playerNumber);
			Assert.Equal("You have been disconnected", player.messageHelp.text);
			Host.Run(5, () => Host.loadedLevel != null);
			Assert.Equal("MenuServer", Host.loadedLevel);
		}
	}

	[Fact]
	public void SessionEndsWhenTheGameStallsForTenSeconds()
	{
		PlayerNetwork player = Rejoindre(9151);
		Host.Run(2.5f);
		// Blocking the test thread for 11 seconds stops frames for longer than ten seconds. The
		// following frames must then report the timeout and return to MenuServer.
		Thread.Sleep(11000);
		Host.Run(3, () => player.myScore.text == "Server timeout");
		Assert.Equal("You have been disconnected", player.messageHelp.text);
		Host.Run(5, () => Host.loadedLevel != null);
		Assert.Equal("MenuServer", Host.loadedLevel);
	}

	[Fact]
	public void MoneyPickupAddsTwentyToTheBankWithTheSound()
	{
		PlayerNetwork player = Scene.Match();
		player.internetEnabled = false;
		Collider corps = player.gameObject.AddComponent<Collider>();
		Collider caisse = Objet<Collider>("Caisse");
		GameObject billet = Objet<MoneyTrigger>("Billet").gameObject;
		ShareData.bank = 100;
		Host.Frame();
		// A trigger from a collider other than the player's must leave the bank at 100. The
		// player's own collider must add 20, making 120, and play soundMoney. The note is gone
		// after the frame, since stub destroys take effect at the end of the frame.
		billet.SendMessage("OnTriggerEnter", caisse);
		Host.Frame();
		Assert.Equal(100, ShareData.bank);
		billet.SendMessage("OnTriggerEnter", corps);
		Host.Frame();
		Assert.Equal(120, ShareData.bank);
		Assert.Same(player.soundMoney, player.audio.lastPlayed);
		Assert.Null(GameObject.Find("Billet"));
	}

	[Fact]
	public void MusicPlaysTheTrackTheMatchAsksFor()
	{
		GestionMusique musique = Objet<GestionMusique>("Musique");
		musique.gameObject.AddComponent<AudioSource>();
		musique.musiques = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		// Sound volume 25 is expected as an AudioSource volume of 0.5, the same factor of 50 as
		// the sliders. During the match the clip must be one of tracks 1 to 3, and two frames
		// after Escape it must be track 0.
		ShareData.setSoundVolume(25);
		PlayerNetwork player = Scene.Match();
		player.internetEnabled = false;
		Host.Frame();
		Host.Frame();
		Assert.InRange(Array.IndexOf(musique.musiques, musique.audio.clip), 1, 3);
		Assert.Equal(0.5f, musique.audio.volume);
		Host.Press(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Assert.Same(musique.musiques[0], musique.audio.clip);
	}
}
