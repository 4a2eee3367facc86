using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics and the engine stand-in holds one world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean world, with the server address setting on this machine.</summary>
public abstract class Monde
{
	static bool serveurDemarre;

	protected Monde()
	{
		Host.Reset();
		ShareData.adresseServeur = "127.0.0.1";
	}

	protected static void DemarrerServeur()
	{
		if (!serveurDemarre)
			GameServer.Start("127.0.0.1", Path.Combine(AppContext.BaseDirectory, "data"));
		serveurDemarre = true;
	}

	protected static T Objet<T>(string nom = "Objet") where T : Component, new()
	{
		return new GameObject(nom).AddComponent<T>();
	}

	protected static void Clic(UnityAction action)
	{
		Button bouton = Objet<Button>("Bouton");
		bouton.onClick.AddListener(action);
		bouton.onClick.Invoke();
	}

	/// <summary>Another player's client on a match port: sends one of PlayerNetwork's packets and returns the reply.</summary>
	protected static string Envoyer(int port, string paquet)
	{
		using (UdpClient udp = new UdpClient())
		{
			udp.Client.ReceiveTimeout = 1000;
			byte[] octets = Encoding.UTF8.GetBytes(paquet);
			udp.Send(octets, octets.Length, "127.0.0.1", port);
			IPEndPoint source = null;
			return Encoding.UTF8.GetString(udp.Receive(ref source));
		}
	}
}
