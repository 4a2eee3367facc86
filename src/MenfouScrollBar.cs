/*
 * Binds a scrollbar to one setting chosen by the name field. AIM and SOUND map the bar's 0–1 range
 * to 0–50, and GFX maps it to quality levels. Start loads the bar from ShareData, and Update
 * writes back only when the rounded value differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenfouScrollBar : MonoBehaviour {

	public Scrollbar SensitivityBar;

	public string name;
	// Use this for initialization
	void Start () {
		if(name.Equals("AIM"))
		{
			SensitivityBar.value = ShareData.getAIMSpeed()/50f;
		}

		if(name.Equals("SOUND"))
		{
			SensitivityBar.value = ShareData.getSoundVolume()/50f;
		}

		if(name.Equals("GFX"))
		{
			SensitivityBar.value = ShareData.gfx/4f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(name.Equals("AIM") && Mathf.Round(SensitivityBar.value * 50) != ShareData.getAIMSpeed())
		{
			ShareData.setAIMSpeed((int)Mathf.Round(SensitivityBar.value * 50));
		}
		if(name.Equals("SOUND")  && Mathf.Round(SensitivityBar.value * 50) != ShareData.getSoundVolume())
		{
			ShareData.setSoundVolume((int)Mathf.Round(SensitivityBar.value * 50));
		}

		// For example, a bar value of 0.8 rounds to 3, and 1.0 gives 4, which is capped to 3.
		// Devices under 580 MB are forced to 0 before the quality level is applied.
		if(name.Equals("GFX") && Mathf.Round(SensitivityBar.value * 4) != ShareData.gfx)
		{
			ShareData.gfx = (int)Mathf.Round(SensitivityBar.value * 4);

			if(ShareData.gfx > 3)
			{
				ShareData.gfx = 3;
			}

			if(SystemInfo.systemMemorySize < 580)
			{
				ShareData.gfx = 0;
			}

			QualitySettings.SetQualityLevel(ShareData.gfx);
		}
	}
}
