/*
 * Drives a weapon shop screen that cycles through five weapons. The static numeroArme (1–5)
 * selects the weapon, and afficherArme redraws the image, name, pack label, ammo total and buy
 * button from it and the ShareData counters. Ammo purchases and weapon unlocks deduct from
 * ShareData.bank and refresh the display. Start resets the selection to the first weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManageShop : MonoBehaviour {

	public GameObject buttonUpgrade;
	public GameObject buttonBuy;
	public GameObject imgPump;
	public GameObject imgM4;
	public GameObject imgAK47;
	public GameObject imgSniper;
	public GameObject imgMP5;

	/// <summary>
	/// Static, so it survives scene loads, but Start sets it back to 1. Values outside 1–5 match no
	/// case in afficherArme and leave the display unchanged.
	/// </summary>
	public static int numeroArme = 1;

	public AudioClip clickSound;

	public Text ammoNumber;
	public Text weaponName;
	public Text nbAmmoFor100;

	/// <summary>
	/// Each case shows exactly one weapon image. The buy button appears only while the weapon's
	/// niveau level is below 1; case 1 has no level and never shows it. The pack label matches what
	/// buyAmmoClick adds: 50 rounds, or 20 for cases 2 and 4.
	/// </summary>
	public void afficherArme()
	{
		switch(numeroArme)
		{
			case 1:
			imgM4.SetActive(true);
			imgPump.SetActive(false);
			imgAK47.SetActive(false);
			imgSniper.SetActive(false);
			imgMP5.SetActive(false);
			weaponName.text = "M4";
			buttonBuy.SetActive(false);
			nbAmmoFor100.text = "x50";
			ammoNumber.text = "Total ammo : " + ShareData.nbM4;
			break;
			
			case 2:
			imgM4.SetActive(false);
			imgPump.SetActive(true);
			imgAK47.SetActive(false);
			imgSniper.SetActive(false);
			imgMP5.SetActive(false);
			weaponName.text = "PUMP";
			nbAmmoFor100.text = "x20";
			ammoNumber.text = "Total ammo : " + ShareData.nbFusilPump;
			if(ShareData.niveauPUMP < 1)
			{
				buttonBuy.SetActive(true);
			}
			else
			{
				buttonBuy.SetActive(false);
			}
			break;

			case 3:
			imgM4.SetActive(false);
			imgPump.SetActive(false);
			imgAK47.SetActive(true);
			imgSniper.SetActive(false);
			imgMP5.SetActive(false);
			weaponName.text = "AK47";
			nbAmmoFor100.text = "x50";
			ammoNumber.text = "Total ammo : " + ShareData.nbAk47;
			if(ShareData.niveauAK47 < 1)
			{
				buttonBuy.SetActive(true);
			}
			else
			{
				buttonBuy.SetActive(false);
			}
			break;

			case 4:
			imgM4.SetActive(false);
			imgPump.SetActive(false);
			imgAK47.SetActive(false);
			imgSniper.SetActive(true);
			imgMP5.SetActive(false);
			weaponName.text = "SNIPER";
			nbAmmoFor100.text = "x20";
			ammoNumber.text = "Total ammo : " + ShareData.nbSniper;
			if(ShareData.niveauSNIPER < 1)
			{
				buttonBuy.SetActive(true);
			}
			else
			{
				buttonBuy.SetActive(false);
			}
			break;

			case 5:
			imgM4.SetActive(false);
			imgPump.SetActive(false);
			imgAK47.SetActive(false);
			imgSniper.SetActive(false);
			imgMP5.SetActive(true);
			weaponName.text = "MP5";
			nbAmmoFor100.text = "x50";
			ammoNumber.text = "Total ammo : " + ShareData.nbMp5;
			if(ShareData.niveauMP5 < 1)
			{
				buttonBuy.SetActive(true);
			}
			else
			{
				buttonBuy.SetActive(false);
			}
			break;
		}
	}

	public void nextClick()
	{
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}	
		// Wraps from 5 back to 1; previousClick wraps from 1 to 5.
		numeroArme ++;
		if(numeroArme > 5)
		{
			numeroArme=1;
		}
		afficherArme();
	}

	public void previousClick()
	{
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}	
		numeroArme --;
		if(numeroArme < 1)
		{
			numeroArme = 5;
		}
		afficherArme();
	}

	public void buyAmmoClick()
	{
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}
		// Every ammo pack costs 50, whatever the weapon, and nothing changes when bank is below
		// 50. For example, bank 120 on case 4 becomes 70 and adds 20 rounds to nbSniper.
		if(ShareData.bank >= 50)
		{
			ShareData.bank -= 50;
			switch(numeroArme)
			{
				case 1:
				ShareData.nbM4 += 50;
				ammoNumber.text = "Total ammo : " + ShareData.nbM4;
				break;
				case 2:
				ShareData.nbFusilPump += 20;
				ammoNumber.text = "Total ammo : " + ShareData.nbFusilPump;
				break;
				case 3:
				ShareData.nbAk47 += 50;
				ammoNumber.text = "Total ammo : " + ShareData.nbAk47;
				break;
				case 4:
				ShareData.nbSniper += 20;
				ammoNumber.text = "Total ammo : " + ShareData.nbSniper;
				break;
				case 5:
				ShareData.nbMp5 += 50;
				ammoNumber.text = "Total ammo : " + ShareData.nbMp5;
				break;
			}
		}
	}

	public void upgradeClick()
	{
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}	
	}

	// Use this for initialization
	void Start () {
		numeroArme = 1;
		afficherArme();
	}
	
	/// <summary>
	/// Unlock prices are 1000 for case 2, 1500 for cases 3 and 5, and 2000 for case 4; case 1 has
	/// nothing to buy. Setting the level to 1 before afficherArme hides the buy button. No level
	/// check happens here, so the button's visibility is what prevents a second purchase.
	/// </summary>
	public void buyClick () {
		if(clickSound)
		{
			audio.volume = ShareData.getSoundVolume() / 50f;
			audio.clip = clickSound;
			audio.Play();
		}	
		switch(numeroArme)
		{
		case 2:
			if(ShareData.bank >= 1000)
			{
				ShareData.bank -= 1000;
				ShareData.niveauPUMP = 1;
				afficherArme();
			}
			break;

		case 3:
			if(ShareData.bank >= 1500)
			{
				ShareData.bank -= 1500;
				ShareData.niveauAK47 = 1;
				afficherArme();
			}
			break;

		case 4:
			if(ShareData.bank >= 2000)
			{
				ShareData.bank -= 2000;
				ShareData.niveauSNIPER = 1;
				afficherArme();
			}
			break;

		case 5:
			if(ShareData.bank >= 1500)
			{
				ShareData.bank -= 1500;
				ShareData.niveauMP5 = 1;
				afficherArme();
			}
			break;
		}
	}
}
