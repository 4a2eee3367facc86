/*
 * Shows one advertising banner, built once per run and shared by later instances of the component,
 * and destroys this game object after a set time or after a failed ad load. The first Start fills
 * in a platform-by-platform ad description, choosing unit, position and size at random (on Android
 * also by screen size), and hands it to the ad manager. Later Starts only re-show the stored ad.
 * The static event callback raises a shared error flag, which Update checks alongside a shared
 * elapsed-time counter that Start resets.
 */
using UnityEngine;
using Reign;
using UnityEngine.UI;

public class Pub : MonoBehaviour {

    /// <summary>
    /// Static, so it outlives instances and scene loads: the first Start sets it, and every later
    /// Start then skips building a second ad.
    /// </summary>
    private static bool created = false;
    /// <summary>
    /// The ad built by the first Start; being static, later instances show and hide this same
    /// banner.
    /// </summary>
    private static Ad ad;
    private static Pub singleton = null;
    /// <summary>
    /// Seconds since the latest Start, summed in Update; zero marks the first frame after Start.
    /// </summary>
    public static float dt;
    /// <summary>
    /// Raised by the static event callback on a failed load, checked by Update, cleared by Start.
    /// </summary>
    private static bool erreur;
    /// <summary>
    /// Seconds the banner stays up before Update hides it and destroys this object.
    /// </summary>
    public float waitBeforeHide;

    public Text AdStatusText;

    private bool IsTablet ()
    {
        // The engine reports 0 when the density is unknown: the size can't be told, so no tablet.
        if (Screen.dpi == 0)
        {
            return false;
        }
        // Screen.width is an int and Screen.dpi a float, so this divides as floats and gives
        // inches: 1080 by 1920 pixels at 440 dpi is about 2.45 by 4.36 inches.
        float x = Screen.width / Screen.dpi;
        float y = Screen.height / Screen.dpi;
        
        // That example gives a diagonal of about 5.0, under 6, so a phone; 1600 by 2560 at 320 dpi
        // gives 5 by 8 inches, about 9.4, so a tablet.
        double screenDiagonal = Mathf.Sqrt( Mathf.Pow(x, 2) + Mathf.Pow(y, 2) );

        if (screenDiagonal > 6)
        {
            return true;
        }
        return false;
    }

    private void Start() {
        // Reset before the created check, so every instance, including one reusing the ad, starts
        // a fresh countdown with a clear error flag.
        dt = 0;
        erreur = false;
        singleton = this;
        
        if (created) {
            if (ad != null) {
            ad.Visible = true;
            }
            return;
        }
        
        created = true;
        
        AdDesc adDesc = new AdDesc();
        
        adDesc.Testing = false;
        adDesc.Visible = true;
        adDesc.EventCallback = eventCallback;
        
        adDesc.UnityUI_AdMaxWidth = 0.3f;
        adDesc.UnityUI_AdMaxHeight = 0.15f;
        
        adDesc.UseClassicGUI = false;
        
        adDesc.GUIOverrideEnabled = false;
        
        adDesc.UnityUI_SortIndex = 1000;
        
        adDesc.Editor_AdAPI = Reign.AdAPIs.EditorTestAd;
        adDesc.Editor_AdGravity = Reign.AdGravity.Bottom;
        adDesc.Editor_AdScale = 2;
        adDesc.Editor_MillennialMediaAdvertising_APID = string.Empty;
        adDesc.Editor_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.Bottom;
        
        adDesc.WinRT_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
        adDesc.WinRT_MicrosoftAdvertising_ApplicationID = string.Empty;
        adDesc.WinRT_MicrosoftAdvertising_UnitID = string.Empty;
        adDesc.WinRT_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Bottom;
        adDesc.WinRT_MicrosoftAdvertising_AdSize = Reign.WinRT_MicrosoftAdvertising_AdSize.AdSize300x50;

         // The integer overload returns 0 to 999, so 801 to 999 picks AdMob for Windows Phone 8,
         // roughly one time in five.
         if (Random.Range(0, 1000) > 800) {
            adDesc.WP8_AdAPI = Reign.AdAPIs.AdMob;
         } else {
             adDesc.WP8_AdAPI = Reign.AdAPIs.MicrosoftAdvertising;
         }

         // The upper bound is exclusive, so the draw is 0 to 4 and each of the five unit, position
         // and size sets below is reachable.
         int rand = Random.Range(0, 5);
         switch (rand)
         {
             case 0:
                 adDesc.WP8_MicrosoftAdvertising_ApplicationID = "YOUR_WP8_MS_APPLICATION_ID";
                 adDesc.WP8_MicrosoftAdvertising_UnitID = "YOUR_WP8_MS_UNIT_ID_1";
                 adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Bottom;
                 adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.AdSize300x50;
                 break;
             case 1:
                 adDesc.WP8_MicrosoftAdvertising_ApplicationID = "YOUR_WP8_MS_APPLICATION_ID";
                 adDesc.WP8_MicrosoftAdvertising_UnitID = "YOUR_WP8_MS_UNIT_ID_2";
                 adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Bottom;
                 adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.AdSize300x250;
                 break;
             case 2:
                 adDesc.WP8_MicrosoftAdvertising_ApplicationID = "YOUR_WP8_MS_APPLICATION_ID";
                 adDesc.WP8_MicrosoftAdvertising_UnitID = "YOUR_WP8_MS_UNIT_ID_3";
                 adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Top;
                 adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.AdSize300x50;
                 break;
             case 3:
                 adDesc.WP8_MicrosoftAdvertising_ApplicationID = "YOUR_WP8_MS_APPLICATION_ID";
                 adDesc.WP8_MicrosoftAdvertising_UnitID = "YOUR_WP8_MS_UNIT_ID_4";
                 adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Top;
                 adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.AdSize300x250;
                 break;
             case 4:
                 adDesc.WP8_MicrosoftAdvertising_ApplicationID = "YOUR_WP8_MS_APPLICATION_ID";
                 adDesc.WP8_MicrosoftAdvertising_UnitID = "YOUR_WP8_MS_UNIT_ID_5";
                 adDesc.WP8_MicrosoftAdvertising_AdGravity = Reign.AdGravity.Bottom;
                 adDesc.WP8_MicrosoftAdvertising_AdSize = Reign.WP8_MicrosoftAdvertising_AdSize.AdSize480x80;
                 break;
         }

         rand = Random.Range(0, 2);
        switch (rand)
         {
             case 0:
                 adDesc.WP8_AdMob_UnitID = "YOUR_WP8_ADMOB_UNIT_ID_1";
                 adDesc.WP8_AdMob_AdGravity = Reign.AdGravity.Bottom;
                 break;
             case 1:
                 adDesc.WP8_AdMob_UnitID = "YOUR_WP8_ADMOB_UNIT_ID_2";
                 adDesc.WP8_AdMob_AdGravity = Reign.AdGravity.Top;
                 break;
         }
        adDesc.WP8_AdMob_AdSize = Reign.WP8_AdMob_AdSize.AdSize320x50;
        
        adDesc.BB10_AdAPI = Reign.AdAPIs.BlackBerryAdvertising;
        adDesc.BB10_BlackBerryAdvertising_ZoneID = string.Empty;
        adDesc.BB10_BlackBerryAdvertising_AdGravity = Reign.AdGravity.Bottom;
        adDesc.BB10_BlackBerryAdvertising_AdSize = Reign.BB10_BlackBerryAdvertising_AdSize.AdSize320x50;
        adDesc.BB10_MillennialMediaAdvertising_APID = string.Empty;
        adDesc.BB10_MillennialMediaAdvertising_AdGravity = Reign.AdGravity.Bottom;
        adDesc.BB10_AdScale = 2;

        adDesc.iOS_AdAPI = Reign.AdAPIs.AdMob;
        adDesc.iOS_iAd_AdGravity = Reign.AdGravity.Bottom;
        adDesc.iOS_AdMob_AdGravity = Reign.AdGravity.Bottom;
        adDesc.iOS_AdMob_UnitID = "YOUR_IOS_ADMOB_UNIT_ID";
        adDesc.iOS_AdMob_AdSize = Reign.iOS_AdMob_AdSize.AdSize320x50;
        
        adDesc.Android_AdAPI = Reign.AdAPIs.AdMob;
        // One draw of 0 or 1 serves whichever switch runs below and is shown in the status label,
        // for example as "1;".
        rand = Random.Range(0, 2);
        AdStatusText.text = "" + rand + ";";
        // Tablets get a 728x90 banner and phones a 320x50 one; the draw picks the unit and top or
        // bottom.
        if (IsTablet())
        {
            switch (rand)
            {
                case 0:
                    adDesc.Android_AdMob_UnitID = "YOUR_ANDROID_ADMOB_TABLET_UNIT_ID_1";
                    adDesc.Android_AdMob_AdGravity = Reign.AdGravity.Top;
                    adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.AdSize728x90;
                    break;
                case 1:
                    adDesc.Android_AdMob_UnitID = "YOUR_ANDROID_ADMOB_TABLET_UNIT_ID_2";
                    adDesc.Android_AdMob_AdGravity = Reign.AdGravity.Bottom;
                    adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.AdSize728x90;
                    break;
            }
        }
        else
        {
            switch (rand)
            {

                case 0:
                    adDesc.Android_AdMob_UnitID = "YOUR_ANDROID_ADMOB_PHONE_UNIT_ID_1";
                    adDesc.Android_AdMob_AdGravity = Reign.AdGravity.Bottom;
                    adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.AdSize320x50;
                    break;
                case 1:
                    adDesc.Android_AdMob_UnitID = "YOUR_ANDROID_ADMOB_PHONE_UNIT_ID_2";
                    adDesc.Android_AdMob_AdGravity = Reign.AdGravity.Top;
                    adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.AdSize320x50;
                    break;
            }
        }
        adDesc.Android_AmazonAds_ApplicationKey = string.Empty;
        adDesc.Android_AmazonAds_AdSize = Reign.Android_AmazonAds_AdSize.AdSize320x50;
        adDesc.Android_AmazonAds_AdGravity = Reign.AdGravity.Bottom;
        // The static event callback travels with the description, so a failure reported at any
        // later time still reaches erreur.
        ad = AdManager.CreateAd(adDesc, adCreatedCallback);
    }
    
    private void refreshClicked() {
        ad.Refresh();
    }
    
    private void visibilityClicked() {
        ad.Visible = !ad.Visible;
    }
    
    private void adCreatedCallback(bool succeeded) {
        
    }
    
    /// <summary>
    /// Static so it can set the shared flag; every event other than a failed load is ignored.
    /// </summary>
    private static void eventCallback(AdEvents adEvent, string eventMessage) {
        switch (adEvent) {
            case AdEvents.FailedToReceiveAd:
                erreur = true;
                break;
          
        }
    }

    private void Update()
    {
        // On the first frame after Start, re-show a banner that an earlier instance hid when its
        // time ran out.
        if (dt == 0 && !ad.Visible)
        {
            ad.Visible = true;
        }
        dt += Time.deltaTime;
        // With waitBeforeHide at 5 and frames of about 0.016 s, this trips after roughly 313
        // frames. The banner is hidden first because the static ad outlives the destroyed object.
        if (dt > waitBeforeHide)
        {
            ad.Visible = false;
            Destroy(gameObject);
        }
        // A failed load destroys the object without hiding the banner.
        if (erreur == true)
        {
            Destroy(gameObject);
        }
    }
}
