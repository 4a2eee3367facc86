/*
 * Steps through the weapon shop with simulated clicks and checks what buying does to the bank,
 * weapon levels and ammo in ShareData. Boutique wires the shop's objects and runs one frame, after
 * which M4 is shown without a buy button.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Monde
{
	ManageShop Boutique()
	{
		ManageShop shop = Objet<ManageShop>("Shop");
		shop.gameObject.AddComponent<AudioSource>();
		shop.clickSound = new AudioClip();
		shop.buttonBuy = new GameObject("Buy");
		shop.imgM4 = new GameObject("M4");
		shop.imgPump = new GameObject("Pump");
		shop.imgAK47 = new GameObject("AK47");
		shop.imgSniper = new GameObject("Sniper");
		shop.imgMP5 = new GameObject("MP5");
		shop.weaponName = Objet<Text>();
		shop.ammoNumber = Objet<Text>();
		shop.nbAmmoFor100 = Objet<Text>();
		Host.Frame();
		return shop;
	}

	[Fact]
	public void BuysAWeaponAndAmmoFromTheBank()
	{
		ShareData.bank = 1200;
		ShareData.niveauPUMP = 0;
		ShareData.nbFusilPump = 0;
		ManageShop shop = Boutique();
		Assert.Equal("M4", shop.weaponName.text);
		Assert.False(shop.buttonBuy.activeSelf);

		Clic(shop.nextClick);
		Assert.Equal("PUMP", shop.weaponName.text);
		Assert.True(shop.imgPump.activeSelf);
		Assert.False(shop.imgM4.activeSelf);
		Assert.True(shop.buttonBuy.activeSelf);

		// Here the pump costs 1000: the bank drops from 1200 to 200, and the buy button hides once
		// the level is 1.
		Clic(shop.buyClick);
		Assert.Equal(200, ShareData.bank);
		Assert.Equal(1, ShareData.niveauPUMP);
		Assert.False(shop.buttonBuy.activeSelf);
		Assert.Same(shop.clickSound, shop.audio.lastPlayed);

		// One ammo purchase takes 50, from 200 to 150, and brings the total to 20.
		Clic(shop.buyAmmoClick);
		Assert.Equal(150, ShareData.bank);
		Assert.Equal("Total ammo : 20", shop.ammoNumber.text);
	}

	[Fact]
	public void RefusesWhenTheBankIsShortAndWrapsAround()
	{
		ShareData.bank = 1900;
		ShareData.niveauSNIPER = 0;
		ShareData.nbSniper = 0;
		ManageShop shop = Boutique();
		// Going back from M4 wraps to MP5, then to SNIPER.
		Clic(shop.previousClick);
		Assert.Equal("MP5", shop.weaponName.text);
		Clic(shop.previousClick);
		Assert.Equal("SNIPER", shop.weaponName.text);

		// 1900 is not enough for the sniper, so the bank and level stay the same and the button
		// remains shown.
		Clic(shop.buyClick);
		Assert.Equal(1900, ShareData.bank);
		Assert.Equal(0, ShareData.niveauSNIPER);
		Assert.True(shop.buttonBuy.activeSelf);

		ShareData.bank = 40;
		Clic(shop.buyAmmoClick);
		Assert.Equal(40, ShareData.bank);
		Assert.Equal(0, ShareData.nbSniper);
	}
}
