// The start: does the engine's part for the multiplayer menu and one match, against the GameServer stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

ShareData.adresseServeur = args.Length > 0 ? args[0] : "127.0.0.1";
Button[] serveurs = Scene.MenuServer();
Host.Run(10, () => Internet.server1Max > 0);
Console.WriteLine("Servers: " + string.Join(" ", Internet.server1, Internet.server2, Internet.server3, Internet.server4, Internet.server5, Internet.server6,
	Internet.server7, Internet.server8, Internet.server9, Internet.server10, Internet.server11, Internet.server12));

serveurs[0].onClick.Invoke();
Host.Run(2, () => Host.loadedLevel != null);
Console.WriteLine("Level: " + Host.loadedLevel + ", port " + ShareData.numeroServeur);

PlayerNetwork player = Scene.Match();
Host.Run(10, () => PlayerNetwork.playerNumber > 0 && player.myScore.text.Length > 0);
Console.WriteLine("Player number: " + PlayerNetwork.playerNumber);
Console.WriteLine("Scores: " + string.Join(" | ", player.scorePlayer1.text, player.scorePlayer2.text, player.scorePlayer3.text, player.scorePlayer4.text,
	player.scorePlayer5.text, player.scorePlayer6.text, player.scorePlayer7.text, player.myScore.text));

Host.Press(KeyCode.Escape);
Host.Run(5, () => Host.loadedLevel != "Serveur1");
Console.WriteLine("Level: " + Host.loadedLevel);
