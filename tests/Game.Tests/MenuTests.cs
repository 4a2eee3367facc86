/*
 * Drives the server menu and the ad banner through simulated clicks, key presses and host frames,
 * then checks the statics, saved preferences, loaded level and opened URLs they leave. Menu and
 * Banniere wire each script's objects and run one frame before a test touches it.
 */
using System.IO;
using Reign;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Monde
{
	static Loading Menu()
	{
		Loading menu = Objet<Loading>("Loading");
		menu.gameObject.AddComponent<AudioSource>();
		menu.clickSound = new AudioClip();
		menu.Tutorial = new GameObject("Tutorial");
		menu.Server1a8 = new GameObject("Server1a8");
		menu.Server9a16 = new GameObject("Server9a16");
		menu.nextServerButton = new GameObject("Next");
		menu.previousServerButton = new GameObject("Previous");
		Host.Frame();
		return menu;
	}

	[Fact]
	public void ServerButtonSavesShowsTheTutorialAndLoadsItsLevel()
	{
		Loading menu = Menu();
		Assert.False(menu.Tutorial.activeSelf);
		// Server 1 has 3 of 8 places taken, so the click is accepted, and the bank value then
		// shows up in the preferences file.
		Internet.server1 = 3;
		Internet.server1Max = 8;
		ShareData.bank = 777;
		Clic(menu.Server1);
		Assert.True(menu.Tutorial.activeSelf);
		Assert.Same(menu.clickSound, menu.audio.lastPlayed);
		Assert.Contains("bank\t777", File.ReadAllText(PlayerPrefs.file));
		// The level loads some time after the click, so the host keeps running until a level name
		// appears.
		Host.Run(1, () => Host.loadedLevel != null);
		Assert.Equal("Serveur1", Host.loadedLevel);
		Assert.Equal(9100, ShareData.numeroServeur);
	}

	[Fact]
	public void FullOrUnlistedServersAreRefusedAndLowMemoryGetsTheLightMap()
	{
		Loading menu = Menu();
		// Server 2 at 8 of 8 is full and server 3 has a maximum of 0; neither click may load a
		// level, even after 0.2 seconds.
		Internet.server2 = 8;
		Internet.server2Max = 8;
		Internet.server3 = 0;
		Internet.server3Max = 0;
		Clic(menu.Server2);
		Clic(menu.Server3);
		Host.Run(0.2f);
		Assert.Null(Host.loadedLevel);

		Internet.server5 = 2;
		Internet.server5Max = 8;
		// With 512 of memory, server 5 loads the level name ending in -512.
		Host.memorySize = 512;
		Clic(menu.Server5);
		Host.Run(1, () => Host.loadedLevel != null);
		Assert.Equal("Serveur3-512", Host.loadedLevel);
	}

	[Fact]
	public void LinksQuitServerPagesAndEscape()
	{
		Loading menu = Menu();
		Clic(menu.SelectFaceBook);
		Host.Run(0.1f);
		Assert.StartsWith("https://www.facebook.com/", Host.openedURL);
		Host.platform = RuntimePlatform.Android;
		Clic(menu.SelectUpdate);
		Host.Run(0.1f);
		Assert.StartsWith("https://play.google.com/", Host.openedURL);
		Clic(menu.SelectExit);
		Host.Run(0.1f);
		Assert.True(Host.quitCalled);

		// Paging forward hides the first eight servers and swaps the next button for the previous
		// one.
		Clic(menu.nextServers);
		Assert.False(menu.Server1a8.activeSelf);
		Assert.True(menu.Server9a16.activeSelf);
		Assert.False(menu.nextServerButton.activeSelf);
		Assert.True(menu.previousServerButton.activeSelf);

		Host.Press(KeyCode.Escape);
		Host.Run(1, () => Host.loadedLevel != null);
		Assert.Equal("Menu", Host.loadedLevel);
		Assert.False(menu.Tutorial.activeSelf);
	}

	static Pub Banniere(float duree)
	{
		Pub pub = Objet<Pub>("Pub");
		pub.AdStatusText = Objet<Text>();
		pub.waitBeforeHide = duree;
		Host.Frame();
		return pub;
	}

	[Fact]
	public void BannerShowsForItsTimeThenHides()
	{
		// With 0.4 seconds before hiding, the ad is still up at 0.2 seconds, and by 0.6 it is
		// hidden and Pub is destroyed.
		Banniere(0.4f);
		Ad ad = AdManager.ads[0];
		Assert.True(ad.Visible);
		Host.Run(0.2f);
		Assert.True(ad.Visible);
		Assert.NotNull(GameObject.Find("Pub"));
		Host.Run(0.4f);
		Assert.False(ad.Visible);
		Assert.Null(GameObject.Find("Pub"));
	}

	[Fact]
	public void FailedAdRemovesPub()
	{
		Banniere(60);
		// This event destroys Pub within one frame, long before its 60-second wait runs out.
		AdManager.RaiseEvent(AdEvents.FailedToReceiveAd, "no fill");
		Host.Frame();
		Assert.Null(GameObject.Find("Pub"));
	}
}
