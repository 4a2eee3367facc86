/*
 * Drives the game's HUD, settings and small scene scripts through the stub engine. Each test
 * builds GameObjects that carry one script together with the component it acts on. It sets shared
 * static state such as ShareData, the screen size, keys or the quality level, advances the world
 * with Host.Frame or Host.Run, and then checks what the script wrote back. The helpers below place
 * each script beside the RectTransform, GUITexture or GUIText it works on, so the values asserted
 * are the ones that script moved or resized.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Monde
{
	/// <summary>
	/// The RectTransform is added before the script, and in the stubs a Transform kind replaces the
	/// object's transform, so the returned value is the transform the script sees.
	/// </summary>
	static RectTransform Ui<T>() where T : MonoBehaviour, new()
	{
		GameObject g = new GameObject(typeof(T).Name);
		RectTransform r = g.AddComponent<RectTransform>();
		g.AddComponent<T>();
		return r;
	}

	/// <summary>
	/// Inset and Texte put the script on the same object as the GUITexture or GUIText whose
	/// pixelInset, texture, pixelOffset or fontSize the tests read afterwards.
	/// </summary>
	static GUITexture Inset<T>() where T : MonoBehaviour, new()
	{
		GUITexture t = Objet<GUITexture>(typeof(T).Name);
		t.gameObject.AddComponent<T>();
		return t;
	}

	static GUIText Texte<T>() where T : MonoBehaviour, new()
	{
		GUIText t = Objet<GUIText>(typeof(T).Name);
		t.gameObject.AddComponent<T>();
		return t;
	}

	[Fact]
	public void ButtonsAndTitlesScaleToTheScreen()
	{
		// Every expected value below is in pixels for this 1400 by 800 screen, so changing the
		// size means recomputing all of them; for example, the pause inset (25, 675, 100, 100) has
		// its top edge at 775, which is 25 below the 800-pixel height.
		Host.screenWidth = 1400;
		Host.screenHeight = 800;
		RectTransform jump = Ui<BoutonJumpUI>(), menu = Ui<BoutonMenuUI>(), next = Ui<BoutonNextUI>(), tirUI = Ui<BoutonTirUI>(),
			zoomUI = Ui<BoutonZoomUI>(), reloadUI = Ui<boutonReloadUI>();
		GUITexture pause = Inset<BoutonPause>(), reload = Inset<BoutonReload>(), sprint = Inset<BoutonSprint>(), tir = Inset<BoutonTir>(),
			zoom = Inset<BoutonZoom>(), mvt = Inset<boutonMvt>(), arme = Inset<imgArme>();
		GUIText titre = Texte<Titre>(), multi = Texte<boutonMultiplayer>();
		Host.Frame();

		Assert.Equal(new Vector2(100, 100), jump.sizeDelta);
		Assert.Equal(new Vector3(1150, 75, 0), jump.position);
		Assert.Equal(new Vector3(75, 725, 0), menu.position);
		Assert.Equal(new Vector3(1325, 375, 0), next.position);
		Assert.Equal(new Vector2(155, 155), tirUI.sizeDelta);
		Assert.Equal(new Vector3(1167.5f, 232.5f, 0), tirUI.position);
		Assert.Equal(new Vector3(1325, 75, 0), zoomUI.position);
		Assert.Equal(new Vector3(1325, 225, 0), reloadUI.position);
		Assert.Equal(new Rect(25, 675, 100, 100), pause.pixelInset);
		Assert.Equal(new Rect(1275, 175, 100, 100), reload.pixelInset);
		Assert.Equal(new Rect(1100, 25, 100, 100), sprint.pixelInset);
		Assert.Equal(new Rect(1090, 155, 155, 155), tir.pixelInset);
		Assert.Equal(new Rect(1275, 25, 100, 100), zoom.pixelInset);
		Assert.Equal(new Rect(155, 155, 155, 155), mvt.pixelInset);
		Assert.Equal(new Rect(1120, 707, 280, 93), arme.pixelInset);
		Assert.Equal(new Vector2(0, 340), titre.pixelOffset);
		Assert.Equal(200, titre.fontSize);
		Assert.Equal(new Vector2(93, 440), multi.pixelOffset);
		Assert.Equal(116, multi.fontSize);
	}

	[Fact]
	public void WeaponPictureFollowsTheActiveWeapon()
	{
		GUITexture image = Inset<imgArme>();
		imgArme arme = image.GetComponent<imgArme>();
		arme.ak47 = new Texture2D();
		arme.mp5 = new Texture2D();
		arme.pistolet = new Texture2D();
		// Ids 5, 7 and 8 pick ak47, mp5 and pistolet in turn, and a frame must run after each
		// change before the texture is read.
		ShareData.setArmeActive(5);
		Host.Frame();
		Assert.Same(arme.ak47, image.texture);
		ShareData.setArmeActive(7);
		Host.Frame();
		Assert.Same(arme.mp5, image.texture);
		ShareData.setArmeActive(8);
		Host.Frame();
		Assert.Same(arme.pistolet, image.texture);
		// 9 matches none of the three ids and is expected to leave pistolet shown.
		ShareData.setArmeActive(9);
		Host.Frame();
		Assert.Same(arme.pistolet, image.texture);
	}

	static MenfouScrollBar Slider(string reglage)
	{
		MenfouScrollBar slider = Objet<MenfouScrollBar>(reglage);
		// In the stubs a component has its own name field, apart from its GameObject's, so this
		// sets the name on the script itself.
		slider.name = reglage;
		slider.SensitivityBar = Objet<Scrollbar>();
		return slider;
	}

	[Fact]
	public void AimAndSoundSlidersReadAndWriteTheirSetting()
	{
		// These expectations follow a factor of 50 between setting and bar: AIM 10 reads as 0.2
		// and SOUND 40 as 0.8, and writing 0.5 and 0.1 gives 25 and 5.
		ShareData.setAIMSpeed(10);
		ShareData.setSoundVolume(40);
		MenfouScrollBar aim = Slider("AIM"), son = Slider("SOUND");
		Host.Frame();
		Assert.Equal(0.2f, aim.SensitivityBar.value);
		Assert.Equal(0.8f, son.SensitivityBar.value);
		aim.SensitivityBar.value = 0.5f;
		son.SensitivityBar.value = 0.1f;
		Host.Frame();
		Assert.Equal(25, ShareData.getAIMSpeed());
		Assert.Equal(5, ShareData.getSoundVolume());
	}

	[Fact]
	public void GfxSliderSetsTheQualityClampedToThreeAndZeroOnLowMemory()
	{
		// gfx 1 is expected to show as 0.25 on the bar, and moving the bar to 1 must give quality
		// 3. Once memorySize is set to 512, the next change of the bar, here to 0.5, must give
		// quality 0.
		ShareData.gfx = 1;
		MenfouScrollBar gfx = Slider("GFX");
		Host.Frame();
		Assert.Equal(0.25f, gfx.SensitivityBar.value);
		gfx.SensitivityBar.value = 1;
		Host.Frame();
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Host.memorySize = 512;
		gfx.SensitivityBar.value = 0.5f;
		Host.Frame();
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SunGlareRisesInOpenSkyAndFadesFacingAwayOrBlocked()
	{
		GameObject overlay = new GameObject("Bloom");
		overlay.AddComponent<RectTransform>();
		Image image = overlay.AddComponent<Image>();
		MenfouBloom bloom = overlay.AddComponent<MenfouBloom>();
		// With the stub's Euler order, the Sun's forward is (0, -0.707, -0.707) and the camera's
		// forward is (0, 0.707, 0.707), exactly opposite, so the camera looks straight back along
		// the Sun transform's forward. The alpha is read after ten frames.
		bloom.Sun = new GameObject("Sun").transform;
		bloom.Sun.eulerAngles = new Vector3(45, 180, 0);
		bloom.camera = new GameObject("Camera").transform;
		bloom.camera.eulerAngles = new Vector3(-45, 0, 0);
		for (int i = 0; i < 10; i++)
			Host.Frame();
		float ciel = image.color.a;
		Assert.True(ciel > 0.1f);

		// Yaw 180 gives a forward of (0, 0, -1), whose dot with the Sun's forward is +0.707, so
		// the camera now faces roughly the same way as the Sun transform.
		bloom.camera.eulerAngles = new Vector3(0, 180, 0);
		Host.Frame();
		Assert.True(image.color.a < ciel);

		// Pitch 30 gives a forward of about (0, -0.5, 0.866), a dot of about -0.26 with the Sun's
		// forward. The alpha is taken before the frame, so the drop is measured across that one
		// frame.
		bloom.camera.eulerAngles = new Vector3(30, 0, 0);
		float detourne = image.color.a;
		Host.Frame();
		Assert.True(image.color.a < detourne);

		bloom.camera.eulerAngles = new Vector3(-45, 0, 0);
		// The roof spans x -20 to 20, y 4.5 to 5.5 and z -15 to 25. The camera's view from the
		// origin, (0, 0.707, 0.707), enters it at about 6.4 units, where z is 4.5.
		Collider toit = Objet<Collider>("Toit");
		toit.transform.position = new Vector3(0, 5, 5);
		toit.size = new Vector3(40, 1, 40);
		float avant = image.color.a;
		Host.Frame();
		Assert.True(image.color.a < avant);
	}

	[Fact]
	public void LegsFollowTheCameraAndPlayTheMovementClip()
	{
		GameObject joueur = new GameObject("!!!FPS Player");
		joueur.AddComponent<InputControl>();
		joueur.transform.position = new Vector3(0, 5, 0);
		Transform camera = new GameObject("!!!FPS Camera").transform;
		camera.position = new Vector3(0, 6, 0);
		camera.eulerAngles = new Vector3(20, 90, 0);
		MyLegs legs = Objet<MyLegs>("Legs");
		Animation animation = legs.gameObject.AddComponent<Animation>();
		legs.objectWithAnims = legs.transform;

		// W with LeftShift is expected to play RunAim. Each later key change is followed by one
		// frame before the clip is checked, and with no key held StandingAim is expected.
		Host.Press(KeyCode.W);
		Host.Press(KeyCode.LeftShift);
		Host.Frame();
		Assert.True(animation.IsPlaying("RunAim"));
		Assert.Equal(-9.397, legs.transform.position.x, 3);
		Assert.Equal(3.9, legs.transform.position.y, 3);
		Assert.Equal(90, legs.transform.eulerAngles.y, 3);
		Assert.Equal(0, legs.transform.eulerAngles.x, 3);

		Host.Release(KeyCode.W);
		Host.Press(KeyCode.S);
		Host.Frame();
		Assert.True(animation.IsPlaying("WalkBackwardsAim"));
		Host.Release(KeyCode.S);
		Host.Press(KeyCode.A);
		Host.Frame();
		Assert.True(animation.IsPlaying("StrafeWalkLeftAim"));
		Host.Release(KeyCode.A);
		Host.Frame();
		Assert.True(animation.IsPlaying("StandingAim"));
	}

	[Fact]
	public void FollowerKeepsOneUnitFromTheSoldierAndItsYaw()
	{
		Transform soldat = new GameObject("Soldier").transform;
		soldat.eulerAngles = new Vector3(0, 30, 0);
		MySoldier suiveur = Objet<MySoldier>("Follower");
		suiveur.mySoldier = soldat;
		suiveur.transform.position = new Vector3(5, 2, 0);
		// The first frame runs with the soldier at the origin. After the soldier moves to (3, 1,
		// 0), the follower is expected at (2, 1, 0), one unit off along x, with the soldier's
		// 30-degree yaw.
		Host.Frame();
		soldat.position = new Vector3(3, 1, 0);
		Host.Frame();
		Assert.Equal(2, suiveur.transform.position.x, 4);
		Assert.Equal(1, suiveur.transform.position.y, 4);
		Assert.Equal(30, suiveur.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void FanTurnsByItsSpeedPerSecond()
	{
		fanRotate fan = Objet<fanRotate>("Fan");
		fan.rotationSpeed = new Vector3(0, 90, 0);
		Host.Frame();
		// The turn is compared with the game time that actually passed, read from Time.time, at 90
		// degrees per second and to one decimal.
		float angle = fan.transform.eulerAngles.y, debut = Time.time;
		Host.Run(0.5f);
		Assert.Equal(90 * (Time.time - debut), fan.transform.eulerAngles.y - angle, 1);
	}

	[Fact]
	public void DecorationIsRemovedAtLowQualityOnly()
	{
		// Deco1 is made while quality is 1 and Deco2 while it is 2, each followed by a frame, and
		// only the first is expected to be gone.
		QualitySettings.SetQualityLevel(1);
		Objet<deleteItem>("Deco1");
		Host.Frame();
		QualitySettings.SetQualityLevel(2);
		Objet<deleteItem>("Deco2");
		Host.Frame();
		Assert.Null(GameObject.Find("Deco1"));
		Assert.NotNull(GameObject.Find("Deco2"));
	}

	[Fact]
	public void DebrisTurnsOnItsColliderThenGravityAndSoundsOnHardHits()
	{
		GameObject debris = new GameObject("Debris");
		Collider collider = debris.AddComponent<Collider>();
		collider.enabled = false;
		Rigidbody corps = debris.AddComponent<Rigidbody>();
		corps.useGravity = false;
		AudioSource son = debris.AddComponent<AudioSource>();
		debris.AddComponent<destructionFX>();
		// After ten frames the collider must still be off; after eighty frames in all, both the
		// collider and gravity must be on.
		for (int i = 0; i < 10; i++)
			Host.Frame();
		Assert.False(collider.enabled);
		for (int i = 0; i < 70; i++)
			Host.Frame();
		Assert.True(collider.enabled);
		Assert.True(corps.useGravity);

		// These relative velocities have magnitudes of about 1.41 and 3, and only the second is
		// expected to start the sound.
		debris.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 1, 1) });
		Assert.False(son.isPlaying);
		debris.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 3, 0) });
		Assert.True(son.isPlaying);
	}

	[Fact]
	public void ClickSoundPlaysItsClip()
	{
		ManageSoundButton bouton = Objet<ManageSoundButton>();
		bouton.gameObject.AddComponent<AudioSource>();
		bouton.beepFx = new AudioClip();
		// The stub AudioSource plays nothing but records its last clip in lastPlayed, which is
		// what this checks.
		Clic(bouton.playMachin);
		Assert.Same(bouton.beepFx, bouton.audio.lastPlayed);
	}

	[Fact]
	public void InputLogShowsButtonsBeforeAnalogsAndBackLoadsTheDemoMenu()
	{
		InputExDemo demo = Objet<InputExDemo>();
		demo.BackButton = Objet<Button>();
		demo.InputText = Objet<Text>();
		// Space and LeftStickX are live in the same frame, and the log must show Space. Once Space
		// is released the stick value must show, and after the axes are cleared that last line
		// must stay.
		Host.Press(KeyCode.Space);
		Host.axes["LeftStickX"] = 0.5f;
		Host.Frame();
		Assert.Contains("Space", demo.InputText.text);
		Host.Release(KeyCode.Space);
		Host.Frame();
		Assert.Contains("LeftStickX 0.5", demo.InputText.text);
		Host.axes.Clear();
		Host.Frame();
		Assert.Contains("LeftStickX 0.5", demo.InputText.text);

		// Invoking onClick directly takes the place of a press on BackButton; the level load is
		// checked after the next frame.
		demo.BackButton.onClick.Invoke();
		Host.Frame();
		Assert.Equal("MainDemo", Host.loadedLevel);
	}

	[Fact]
	public void StatsShowWhileToggledOn()
	{
		GUIText texte = Objet<GUIText>("FPS");
		texte.gameObject.AddComponent<FPS>();
		Loading menu = Objet<Loading>("Loading");
		// Two toggles starting from false: the first must show player 6 in the FPS text, and the
		// second must leave the text empty.
		FPS.numeroPlayer = 6;
		ShareData.afficherStat = false;
		Clic(menu.InverserStats);
		Host.Frame();
		Assert.Contains("player 6", texte.text);
		Clic(menu.InverserStats);
		Host.Frame();
		Assert.Equal(string.Empty, texte.text);
	}
}
