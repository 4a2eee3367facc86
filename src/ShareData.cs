using UnityEngine;

/// <summary>
/// State shared by the scenes: settings and progress, kept in PlayerPrefs by save() and read back
/// when the game starts; the backend's figures; the server chosen in the menu.
/// </summary>
public static class ShareData {

	private static int aimSpeed = PlayerPrefs.GetInt("aimSpeed", 25);
	private static int soundVolume = PlayerPrefs.GetInt("soundVolume", 25);
	private static string nom = PlayerPrefs.GetString("nom", "ENTER YOUR NAME");
	// The weapon in hand, 1 to 8, set by the weapon code.
	private static int armeActive = 1;

	// Quality level, 0 to 3.
	public static int gfx = PlayerPrefs.GetInt("gfx", 3);
	// Address of the game's web backend and match servers.
	public static string adresseServeur = PlayerPrefs.GetString("adresseServeur", "203.0.113.10");

	public static int uid = PlayerPrefs.GetInt("uid", 0);
	public static int bank = PlayerPrefs.GetInt("bank", 0);

	public static int nbM4 = PlayerPrefs.GetInt("nbM4", 0);
	public static int nbFusilPump = PlayerPrefs.GetInt("nbFusilPump", 0);
	public static int nbAk47 = PlayerPrefs.GetInt("nbAk47", 0);
	public static int nbSniper = PlayerPrefs.GetInt("nbSniper", 0);
	public static int nbMp5 = PlayerPrefs.GetInt("nbMp5", 0);

	public static int niveauPUMP = PlayerPrefs.GetInt("niveauPUMP", 0);
	public static int niveauAK47 = PlayerPrefs.GetInt("niveauAK47", 0);
	public static int niveauSNIPER = PlayerPrefs.GetInt("niveauSNIPER", 0);
	public static int niveauMP5 = PlayerPrefs.GetInt("niveauMP5", 0);

	// Filled by Internet from the backend.
	public static int rank;
	public static int kill;
	public static int score;
	public static string highscore = string.Empty;
	public static int numeroVersionMinimum;
	public static int numeroVersion;

	// Match port chosen in the menu, 9100 to 9111.
	public static int numeroServeur;
	public static bool afficherStat;

	public static int getAIMSpeed() { return aimSpeed; }
	public static void setAIMSpeed(int value) { aimSpeed = value; }

	public static int getSoundVolume() { return soundVolume; }
	public static void setSoundVolume(int value) { soundVolume = value; }

	public static string getName() { return nom; }

	public static int getArmeActive() { return armeActive; }
	public static void setArmeActive(int value) { armeActive = value; }

	public static void save()
	{
		PlayerPrefs.SetInt("aimSpeed", aimSpeed);
		PlayerPrefs.SetInt("soundVolume", soundVolume);
		PlayerPrefs.SetInt("gfx", gfx);
		PlayerPrefs.SetString("adresseServeur", adresseServeur);
		PlayerPrefs.SetInt("uid", uid);
		PlayerPrefs.SetInt("bank", bank);
		PlayerPrefs.SetInt("nbM4", nbM4);
		PlayerPrefs.SetInt("nbFusilPump", nbFusilPump);
		PlayerPrefs.SetInt("nbAk47", nbAk47);
		PlayerPrefs.SetInt("nbSniper", nbSniper);
		PlayerPrefs.SetInt("nbMp5", nbMp5);
		PlayerPrefs.SetInt("niveauPUMP", niveauPUMP);
		PlayerPrefs.SetInt("niveauAK47", niveauAK47);
		PlayerPrefs.SetInt("niveauSNIPER", niveauSNIPER);
		PlayerPrefs.SetInt("niveauMP5", niveauMP5);
		PlayerPrefs.Save();
	}
}
