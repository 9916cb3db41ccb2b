/*
 * Prepares an interstitial ad during Awake, initialising the ad plugin first if it isn't already;
 * in MainMenu this happens only when the stored ReklamSayisiMenu value equals 2, and in any other
 * scene it always happens.
 */
using UnityEngine;

public class AdmobYukle : MonoBehaviour {


    private int reklamSayisi;
    public string sceneBannerId
    {
        // Joins the loaded scene name and this object's name, e.g. "Level1_Banner".
        get { return Application.loadedLevelName + "_" + gameObject.name; }
    }
    private void Awake()
    {
        if (Application.loadedLevelName == "MainMenu")
        {
            reklamSayisi = PlayerPrefs.GetInt("ReklamSayisiMenu");
            if (reklamSayisi == 2)
            {
                if (!GoogleMobileAd.IsInited)
                {
                    GoogleMobileAd.Init();
                }
                GoogleMobileAd.LoadInterstitialAd();
            }                    
        }
        else
        {            
            if (!GoogleMobileAd.IsInited)
            {
                GoogleMobileAd.Init();
            }
            GoogleMobileAd.LoadInterstitialAd();            
        }
    }
    void Start () {

    }

}
