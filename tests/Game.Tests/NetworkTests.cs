/*
 * Checks the Internet request script against the local game server, and the TCP socket client
 * against a listener on a free loopback port. The first test registers a player over UDP and
 * starts four Internet objects of different types. It then runs the host until all four results
 * have reached the shared statics. The others check that failed requests keep old values and that
 * each TCP receive gets its own reply.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class NetworkTests : Monde
{
	[Fact]
	public void InternetFillsTheServerListPlayerInfoHighscoreAndVersion()
	{
		DemarrerServeur();
		// The match port replies 1 to this packet, and the request after it should then count one
		// player on server 11.
		Assert.Equal("1", Envoyer(9110, "77;0;0;0;0;0/0;0;Rival;;50;0;0;0/0/0/0/0"));
		ShareData.uid = 2;
		ShareData.highscore = string.Empty;
		foreach (string type in new[] { "ListeServeur", "RecupInfosPlayer", "RecupHighscore", "RecupVersion" })
			Objet<Internet>(type).type = type;
		// The four requests finish in no set order, so the host runs for up to five seconds until
		// every value is in place.
		Host.Run(5, () => Internet.server11 == 1 && ShareData.rank == 3 && ShareData.highscore.Length > 0 && ShareData.numeroVersion == 5);
		Assert.Equal(1, Internet.server11);
		Assert.Equal(0, Internet.server12);
		Assert.Equal(8, Internet.server12Max);
		Assert.Equal(3, ShareData.rank);
		Assert.Equal(910, ShareData.kill);
		Assert.Equal(14800, ShareData.score);
		Assert.StartsWith("1;Sniper77;14800", ShareData.highscore);
		Assert.Equal(3, ShareData.numeroVersionMinimum);
		Assert.Equal(5, ShareData.numeroVersion);
	}

	[Fact]
	public void InternetKeepsItsValuesAfterARequestError()
	{
		// Both requests are expected to fail at this address, so the rank and version set here
		// must stay unchanged.
		ShareData.adresseServeur = "127.0.0.1:9";
		ShareData.rank = 42;
		ShareData.numeroVersion = 7;
		Objet<Internet>().type = "RecupInfosPlayer";
		Objet<Internet>().type = "RecupVersion";
		Host.Run(1);
		Assert.Equal(42, ShareData.rank);
		Assert.Equal(7, ShareData.numeroVersion);
	}

	[Fact]
	public void TcpClientConnectsSendsReceivesAndCloses()
	{
		TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
		ecoute.Start();
		SocketClientTCP client = Objet<SocketClientTCP>();
		// A receive before Connect returns a status string.
		Assert.Equal("Socket is not initialized", client.ReceiveTCP());
		Assert.Equal("Success", client.Connect("127.0.0.1", ((IPEndPoint)ecoute.LocalEndpoint).Port));
		using (TcpClient serveur = ecoute.AcceptTcpClient())
		{
			NetworkStream flux = serveur.GetStream();
			Assert.Equal("Success", client.SendTCP("hello"));
			byte[] recu = new byte[16];
			Assert.Equal("hello", Encoding.UTF8.GetString(recu, 0, flux.Read(recu, 0, recu.Length)));
			flux.Write(Encoding.UTF8.GetBytes("world"));
			Assert.Equal("world", client.ReceiveTCP());
			client.Close();
			// A read of 0 bytes shows that Close shut the connection.
			Assert.Equal(0, flux.Read(recu, 0, recu.Length));
		}
		ecoute.Stop();
	}

	[Fact]
	public async Task TcpReplyAfterTheTimeoutGoesToTheNextReceiveAndEachWaitIsItsOwn()
	{
		TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
		ecoute.Start();
		int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
		SocketClientTCP client = Objet<SocketClientTCP>(), autre = Objet<SocketClientTCP>();
		Assert.Equal("Success", client.Connect("127.0.0.1", port));
		using (TcpClient serveur = ecoute.AcceptTcpClient())
		{
			Assert.Equal("Success", autre.Connect("127.0.0.1", port));
			NetworkStream flux = serveur.GetStream();
			// Nothing has been written yet, so this receive times out, and the data written after
			// it goes to the next call.
			Assert.Equal("Operation Timeout", client.ReceiveTCP());
			flux.Write(Encoding.UTF8.GetBytes("late"));
			Assert.Equal("late", client.ReceiveTCP());

			Task<string> attente = Task.Run(() => client.ReceiveTCP());
			// The pause gives the background receive time to start waiting before the other client
			// sends, so only the server's own write can end it.
			Thread.Sleep(200);
			Assert.Equal("Success", autre.SendTCP("x"));
			Thread.Sleep(200);
			flux.Write(Encoding.UTF8.GetBytes("mine"));
			Assert.Equal("mine", await attente);
		}
		client.Close();
		autre.Close();
		ecoute.Stop();
	}
}
