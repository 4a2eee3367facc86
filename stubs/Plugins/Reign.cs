// Stand-in for the Reign plug-in's ads and InputEx, compiled with the game's scripts. Ads behave like the
// plug-in's own test ad off a phone: created, visible as the desc says, no network; the host can raise an
// ad event with AdManager.RaiseEvent. InputEx reports the engine stand-in's held keys and analog values.
using System.Collections.Generic;
using UnityEngine;

namespace Reign
{
	public enum AdAPIs { EditorTestAd, MicrosoftAdvertising, AdMob, BlackBerryAdvertising }
	public enum AdGravity { Bottom, Top }
	public enum AdEvents { Refreshed, Clicked, FailedToReceiveAd }
	public enum WinRT_MicrosoftAdvertising_AdSize { AdSize300x50 }
	public enum WP8_MicrosoftAdvertising_AdSize { AdSize300x50, AdSize300x250, AdSize480x80 }
	public enum WP8_AdMob_AdSize { AdSize320x50 }
	public enum BB10_BlackBerryAdvertising_AdSize { AdSize320x50 }
	public enum iOS_AdMob_AdSize { AdSize320x50 }
	public enum Android_AdMob_AdSize { AdSize320x50, AdSize728x90 }
	public enum Android_AmazonAds_AdSize { AdSize320x50 }

	public delegate void AdEventCallbackMethod(AdEvents adEvent, string eventMessage);
	public delegate void AdCreatedCallbackMethod(bool succeeded);

	public class AdDesc
	{
		public bool Testing, Visible, UseClassicGUI, GUIOverrideEnabled;
		public AdEventCallbackMethod EventCallback;
		public float UnityUI_AdMaxWidth, UnityUI_AdMaxHeight, Editor_AdScale, BB10_AdScale;
		public int UnityUI_SortIndex;
		public AdAPIs Editor_AdAPI, WinRT_AdAPI, WP8_AdAPI, BB10_AdAPI, iOS_AdAPI, Android_AdAPI;
		public AdGravity Editor_AdGravity, Editor_MillennialMediaAdvertising_AdGravity, WinRT_MicrosoftAdvertising_AdGravity,
			WP8_MicrosoftAdvertising_AdGravity, WP8_AdMob_AdGravity, BB10_BlackBerryAdvertising_AdGravity,
			BB10_MillennialMediaAdvertising_AdGravity, iOS_iAd_AdGravity, iOS_AdMob_AdGravity, Android_AdMob_AdGravity, Android_AmazonAds_AdGravity;
		public string Editor_MillennialMediaAdvertising_APID, WinRT_MicrosoftAdvertising_ApplicationID, WinRT_MicrosoftAdvertising_UnitID,
			WP8_MicrosoftAdvertising_ApplicationID, WP8_MicrosoftAdvertising_UnitID, WP8_AdMob_UnitID, BB10_BlackBerryAdvertising_ZoneID,
			BB10_MillennialMediaAdvertising_APID, iOS_AdMob_UnitID, Android_AdMob_UnitID, Android_AmazonAds_ApplicationKey;
		public WinRT_MicrosoftAdvertising_AdSize WinRT_MicrosoftAdvertising_AdSize;
		public WP8_MicrosoftAdvertising_AdSize WP8_MicrosoftAdvertising_AdSize;
		public WP8_AdMob_AdSize WP8_AdMob_AdSize;
		public BB10_BlackBerryAdvertising_AdSize BB10_BlackBerryAdvertising_AdSize;
		public iOS_AdMob_AdSize iOS_AdMob_AdSize;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
		public Android_AmazonAds_AdSize Android_AmazonAds_AdSize;
	}

	public class Ad
	{
		internal AdDesc desc;
		public bool Visible;
		public void Refresh() { }
	}

	public static class AdManager
	{
		public static readonly List<Ad> ads = new List<Ad>();

		public static Ad CreateAd(AdDesc desc, AdCreatedCallbackMethod createdCallback)
		{
			Ad ad = new Ad { desc = desc, Visible = desc.Visible };
			ads.Add(ad);
			createdCallback(true);
			return ad;
		}

		/// <summary>The host's side: an ad network event reaching every ad's callback.</summary>
		public static void RaiseEvent(AdEvents adEvent, string eventMessage)
		{
			foreach (Ad ad in ads)
				if (ad.desc.EventCallback != null)
					ad.desc.EventCallback(adEvent, eventMessage);
		}
	}

	public static class InputEx
	{
		/// <summary>The buttons held this frame, null when there are none.</summary>
		public static string LogButtons()
		{
			return Host.keys.Count == 0 ? null : "Buttons: " + string.Join(", ", Host.keys);
		}

		/// <summary>The non-zero analog values this frame, null when there are none.</summary>
		public static string LogAnalogs()
		{
			List<string> values = new List<string>();
			foreach (KeyValuePair<string, float> axis in Host.axes)
				if (axis.Value != 0)
					values.Add(axis.Key + " " + axis.Value);
			return values.Count == 0 ? null : "Analogs: " + string.Join(", ", values);
		}
	}
}
