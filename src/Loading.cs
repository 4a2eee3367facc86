/*
 * Routes menu button presses to scene loads, external links or quitting. Each public handler
 * stores a choice code in the shared field number and starts playSoundThenLoad. That coroutine
 * saves ShareData, plays the click, waits briefly and then switches on the code; pressing Escape
 * in Update picks the menu code the same way. Server choices load their scene only when the
 * matching Internet counters pass a check, and they record a value in ShareData.numeroServeur.
 * nextServers and previousServers swap which of two server button panels is visible without
 * leaving the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour {

	/// <summary>
	/// Choice code that playSoundThenLoad reads after its wait: 1–12 are servers and 100 and up are
	/// menu actions. 0, the value Start sets, matches no case.
	/// </summary>
	int number = 0;

	public AudioClip clickSound;

	/// <summary>
	/// Paging controls: nextServers and previousServers show one of Server1a8 or Server9a16,
	/// together with the button that leads to the other page.
	/// </summary>
	public GameObject nextServerButton;
	public GameObject previousServerButton;
	public GameObject Server1a8;
	public GameObject Server9a16;

	/// <summary>
	/// Optional. Start hides it and playSoundThenLoad shows it only for codes below 100, so a null
	/// reference simply skips both steps.
	/// </summary>
	public GameObject Tutorial;
	// Use this for initialization
	void Start () {
		if(Tutorial != null)
		{
			Tutorial.SetActive(false);
		}
		number = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so one press starts one
		// coroutine, which loads the Menu scene.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			number = 100;
			StartCoroutine(playSoundThenLoad());
		}
	}

	/// <summary>
	/// Runs synchronously up to the yield, so the save, sound and tutorial happen in the caller's
	/// frame. The switch runs after the wait using whatever number holds at that moment, so a later
	/// handler call also changes where an earlier pending coroutine goes.
	/// </summary>
	IEnumerator playSoundThenLoad()
	{
		ShareData.save();
		if(clickSound)
		{
			// Stored sound levels run from 0 to 50 because the settings scrollbar writes value×50,
			// so dividing by 50 gives the 0–1 AudioSource range; for example, 25 becomes 0.5.
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}

		if(Tutorial != null && number< 100)
		{
			Tutorial.SetActive(true);
		}

		// Lets at least one frame pass after the click sound and the tutorial start, before the
		// scene or app changes.
		yield return new WaitForSeconds(0.01f);

		switch(number)
		{
			case 1:
			// A server scene loads only when its Internet counter is below 8 and its max is above
			// 0; otherwise nothing happens and the current scene stays. Servers share scenes in
			// pairs (1–2, 3–4, up to 11–12), and each server sets its own numeroServeur.
			if(Internet.server1 < 8 && Internet.server1Max > 0)
			{
				ShareData.numeroServeur = 9100;
				Application.LoadLevel("Serveur1");
			}
			break;
			
			case 2:
			if(Internet.server2 < 8 && Internet.server2Max > 0)
			{
				ShareData.numeroServeur = 9101;
				Application.LoadLevel("Serveur1");
			}
			break;
			
			case 3:
			if(Internet.server3 < 8 && Internet.server3Max > 0)
			{
				ShareData.numeroServeur = 9102;
				Application.LoadLevel("Serveur2");
			}
			break;
			
			case 4:
			if(Internet.server4 < 8 && Internet.server4Max > 0)
			{
				ShareData.numeroServeur = 9103;
				Application.LoadLevel("Serveur2");
			}
			break;
			
			case 5:
			if(Internet.server5 < 8 && Internet.server5Max > 0)
			{
				ShareData.numeroServeur = 9104;
				// systemMemorySize is in megabytes. Devices reporting under 580 get the -512 scene
				// variant, the same threshold MenfouScrollBar uses to force quality level 0.
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur3-512");
				}
				else
				{
					Application.LoadLevel("Serveur3");
				}
			}
			break;
			
			case 6:
			if(Internet.server6 < 8 && Internet.server6Max > 0)
			{
				ShareData.numeroServeur = 9105;
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur3-512");
				}
				else
				{
					Application.LoadLevel("Serveur3");
				}
			}
			break;
			
			case 7:
			if(Internet.server7 < 8 && Internet.server7Max > 0)
			{
				ShareData.numeroServeur = 9106;
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur4-512");
				}
				else
				{
					Application.LoadLevel("Serveur4");
				}
			}
			break;
			
			case 8:
			if(Internet.server8 < 8 && Internet.server8Max > 0)
			{
				ShareData.numeroServeur = 9107;
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur4-512");
				}
				else
				{
					Application.LoadLevel("Serveur4");
				}
			}
			break;
			
			case 9:
			if(Internet.server9 < 8 && Internet.server9Max > 0)
			{
				ShareData.numeroServeur = 9108;
				Application.LoadLevel("Serveur5");
			}
			break;
			
			case 10:
			if(Internet.server10 < 8 && Internet.server10Max > 0)
			{
				ShareData.numeroServeur = 9109;
				Application.LoadLevel("Serveur5");
			}
			break;
			
			case 11:
			if(Internet.server11 < 8 && Internet.server11Max > 0)
			{
				ShareData.numeroServeur = 9110;
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur6-512");
				}
				else
				{
					Application.LoadLevel("Serveur6");
				}
			}
			break;
			
			case 12:
			if(Internet.server12 < 8 && Internet.server12Max > 0)
			{
				ShareData.numeroServeur = 9111;
				if(SystemInfo.systemMemorySize < 580)
				{
					Application.LoadLevel("Serveur6-512");
				}
				else
				{
					Application.LoadLevel("Serveur6");
				}
			}
			break;
			
			// Codes 100 and up are menu actions with no server check; Escape and SelectMenu both
			// use 100.
			case 100:
			Application.LoadLevel("Menu");
			break;
			
			case 101:
			Application.LoadLevel("Settings");
			break;

			case 105:
			Application.LoadLevel("MenuServer");
			break;

			case 104:
			Application.LoadLevel("Highscore");
			break;
			
			case 102:
			Application.OpenURL("https://www.facebook.com/ExampleGamePage");
			break;
			
			case 103:
			Application.OpenURL("mailto:contact@example.com?subject=Death And Dust&body=Email from game");
			break;

			case 106:
			Application.LoadLevel("Shop");
			break;

			case 111:
			Application.LoadLevel("Single1");
			break;

			// Opens the store page for the running platform. On any other platform none of the
			// three checks match and nothing opens.
			case 107:
			if(Application.platform == RuntimePlatform.WP8Player)
			{
				Application.OpenURL("http://www.windowsphone.com/s?appid=YOUR_WINDOWS_PHONE_APP_ID");
			}
			if(Application.platform == RuntimePlatform.Android)
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
			}
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("https://itunes.apple.com/us/app/death-and-dust/idYOUR_APP_STORE_ID?l=fr&ls=1&mt=8");
			}
			break;
			
			case 999:
			Application.Quit();
			break;
		}
	}

	/// <summary>
	/// Server1 through Server12 each set their own code and start the shared coroutine.
	/// </summary>
	public void Server1()
	{
		number = 1;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server2()
	{
		number = 2;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server3()
	{
		number = 3;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server4()
	{
		number = 4;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server5()
	{
		number = 5;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server6()
	{
		number = 6;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server7()
	{
		number = 7;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server8()
	{
		number = 8;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server9()
	{
		number = 9;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server10()
	{
		number = 10;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server11()
	{
		number = 11;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server12()
	{
		number = 12;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server13()
	{
		number = 13;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server14()
	{
		number = 14;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server15()
	{
		number = 15;
		StartCoroutine(playSoundThenLoad());
	}

	public void Server16()
	{
		number = 16;
		StartCoroutine(playSoundThenLoad());
	}

	public void Multiplayer()
	{
		number = 105;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectExit()
	{
		number = 999;
		StartCoroutine(playSoundThenLoad());
	}
	
	public void SelectMenu()
	{
		number = 100;
		StartCoroutine(playSoundThenLoad());
		// Runs after the coroutine's synchronous part has saved, and sets the global listener
		// volume from the same 0–50 level scaled to 0–1.
		AudioListener.volume = ShareData.getSoundVolume() / 50f;
	}
	
	public void SelectSettings()
	{
		number = 101;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectScores()
	{
		number = 104;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectShop()
	{
		number = 106;
		StartCoroutine(playSoundThenLoad());
	}
	
	public void SelectFaceBook()
	{
		number = 102;
		StartCoroutine(playSoundThenLoad());
	}
	
	public void SelectContact()
	{
		number = 103;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectUpdate()
	{
		number = 107;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectSingle1()
	{
		number = 111;
		StartCoroutine(playSoundThenLoad());
	}

	public void SelectSingle2()
	{
		number = 112;
		StartCoroutine(playSoundThenLoad());
	}

	/// <summary>
	/// Only flips the shared stats flag, with no sound and no scene change.
	/// </summary>
	public void InverserStats()
	{
		ShareData.afficherStat = !ShareData.afficherStat;
	}

	/// <summary>
	/// Shows the second server page by hiding the first panel and the next button and showing the
	/// second panel and the back button. previousServers does the reverse, so one page and one
	/// paging button stay visible.
	/// </summary>
	public void nextServers()
	{

		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}
		Server1a8.SetActive(false);
		Server9a16.SetActive(true);
		nextServerButton.SetActive(false);
		previousServerButton.SetActive(true);
	}

	public void previousServers()
	{
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}
		Server1a8.SetActive(true);
		Server9a16.SetActive(false);
		nextServerButton.SetActive(true);
		previousServerButton.SetActive(false);
	}
}
