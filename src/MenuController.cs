/*
 * Drives the main menu of a parking game. It switches between the first menu, garage, level-select
 * and settings panels, and keeps the player's coins, unlocked cars, unlocked level count, star
 * counts and sound flags in ObscuredPrefs. Awake reads the unlocked level count and stars before
 * Start reads cars and coins, and ParkingModeAc relies on both to lay out the level packs. In the
 * garage the static carNumber moves through the cars array, and CarShow with ArabaAcikKapali keeps
 * the visible car, its price and the buy or select button matched to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Palette for CarColor: indices 0 to 8 follow the order of the nine colour names it checks.
    /// </summary>
    public Color[] colors = new Color[9];

    /// <summary>
    /// Coin balance, loaded from "ToplamPara" in Start and saved after each purchase or reward. The
    /// label shows it cut to an int, so 1234.7 reads as 1234.
    /// </summary>
    private float toplamPara;

    /// <summary>
    /// Price per car, indexed like cars and carAcikKapaki. CarShow shows it and CarBuy charges it.
    /// </summary>
    public float[] arabaFiyatlari;
    private int arabaGosterNumara, acikArabaNumara;
    /// <summary>
    /// Count of unlocked parking levels. Levels 1 to parkingAc are drawn as open, and the count
    /// also picks the starting pack in ParkingModeAc.
    /// </summary>
    private int parkingAc;
   
    /// <summary>
    /// Static, so the values outlive the scene change in LevelAc. ParkingGit sets parkingLevel, and
    /// the garage arrows and CarSelect use carNumber.
    /// </summary>
    public static int parkingLevel, carNumber;

    public GameObject[] cars;
    public GameObject[] parkingLevellar;
    public Material[] carMaterial;

    /// <summary>
    /// Per-car unlock flag, where 1 is owned and 0 is locked. Start forces entry 0 to 1 and reads
    /// the other entries from "ArabaAcikKapali{n}".
    /// </summary>
    public int[] carAcikKapaki;
    /// <summary>
    /// Stars per level, indexed from 1 to match level numbers, so entry 0 is never filled. Awake
    /// loads it and ParkingModeAc turns it into 1 to 3 star images.
    /// </summary>
    public int[] parkingYildizSayisi;

    public GameObject ilkMenuPanel, garagePanel, levelSelectPanel, settingPanel, sagOk, solOk, 
    carBuyButton, carSelectButton, yeterliParaYokPanel;

    public Image buttonImage, tiltImage, steerImage;
    public Image musicChechImage, effectChechImage;
    public Color selectColor, nonSelectColor;
    public Text toplamParaText;

    /// <summary>
    /// Index of the pack on screen. ParkingModeAc sets it to 0 to 4, and the arrow methods step it
    /// and read it modulo 5.
    /// </summary>
    int levelActive;

    public Text levelPaketSayi;
    public UnityEngine.UI.Image loadingImage;
    public GameObject loadingGameobjectPanel;

    /// <summary>
    /// Toggle flags where 0 means on. For ses, 0 shows the check mark and plays music at half
    /// volume; for effect, 0 only shows the check mark.
    /// </summary>
    private int ses, effect;

    public Text arabaFiyat;

    private void Awake()
    {
        parkingAc = ObscuredPrefs.GetInt("ParkingAc");

        ses = ObscuredPrefs.GetInt("Ses");
        effect = ObscuredPrefs.GetInt("Effect");
        // Runs before any Start method and looks up a scene object named "Sound", so that object
        // must be active when the menu loads.
        SesAyari();
        EffectAyari();

        // Reads from 1 to parkingAc inclusive, so parkingYildizSayisi needs at least parkingAc + 1
        // entries. With parkingAc 0, nothing is read.
        for (int a = 1; a <= parkingAc; a++)
        {
            parkingYildizSayisi[a] = ObscuredPrefs.GetInt("ParkingYildiz" + a.ToString());
        }
    }
    void Start()
    {
        // The menu always opens on the first panel, with the other three hidden.
        ilkMenuPanel.SetActive(true);
        garagePanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        settingPanel.SetActive(false);
        // Colours the three control-mode buttons from the saved "OynamaSekli" choice.
        OynamaRenk();

        // Restores the last chosen car. Only that car is activated here, so the others keep their
        // state from the scene.
        carNumber = ObscuredPrefs.GetInt("SonAraba");
        Debug.Log(ObscuredPrefs.GetInt("SonAraba"));

        cars[carNumber].SetActive(true);
        // Car 0 is marked owned before the loop, which starts reading at index 1.
        carAcikKapaki[0] = 1;
        for (int a = 1;a< carAcikKapaki.Length; a++)
        {
            carAcikKapaki[a] = ObscuredPrefs.GetInt("ArabaAcikKapali"+a.ToString());
            
            // Refreshes the buy and select buttons for carNumber on each pass. What remains on
            // screen is the result of the last pass.
            ArabaAcikKapali();
        }
        toplamPara = ObscuredPrefs.GetFloat("ToplamPara");
        toplamParaText.text = "" + (int)toplamPara;
   }

    void Update()
    {
        
        // Clamps the balance at zero every frame. The clamped value is not saved here.
        if (toplamPara <= 0f)
        {
            toplamPara = 0f;
        }
    }

    public void ParkingGit(int parkingLevelSayisi)
    {
        // Only records the level number. No panel changes and no loading happen in this method.
        parkingLevel = parkingLevelSayisi;
    }
    public void LevelSelectGit()
    {
        ilkMenuPanel.SetActive(false);
        garagePanel.SetActive(false);
        levelSelectPanel.SetActive(true);
        settingPanel.SetActive(false);

        // Rebuilds the level grid, which also resets levelActive to the pack that holds the newest
        // unlocked level.
        ParkingModeAc();
    }
    public void LevelSelectGeri()
    {
        ilkMenuPanel.SetActive(true);
        garagePanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        settingPanel.SetActive(false);
    }
    public void SettingGit()
    {
        ilkMenuPanel.SetActive(false);
        garagePanel.SetActive(false);
        levelSelectPanel.SetActive(false);
        settingPanel.SetActive(true);
    }
    public void GarageMenuGit()
    {
        ilkMenuPanel.SetActive(false);
        garagePanel.SetActive(true);
        levelSelectPanel.SetActive(false);
        settingPanel.SetActive(false);
        // Opens the garage on carNumber, which Start restored from the last saved choice.
        CarShow();
    }
    public void SagOk()
    {
        // CarShow hides this arrow on the last car, which keeps carNumber inside cars.
        carNumber++;
        CarShow();
    }
    public void SolOk()
    {
        // CarShow hides this arrow on car 0, so carNumber does not go below it.
        carNumber--;
        CarShow();
    }
    private void CarShow()
    {
        // Only the two neighbours are switched off. Because the arrows move one step at a time,
        // the car left behind is always one of them.
        cars[carNumber].SetActive(true);
        arabaFiyat.text = arabaFiyatlari[carNumber].ToString();
        if (carNumber < cars.Length-1)
        {
            cars[carNumber + 1].SetActive(false);
        }
        if (carNumber != 0)
        {
            cars[carNumber - 1].SetActive(false);
        }
        // Arrow visibility follows the position. With five cars, carNumber 4 shows only solOk, 0
        // shows only sagOk, and 2 shows both.
        if (carNumber == cars.Length-1)
        {
            solOk.SetActive(true);
            sagOk.SetActive(false);
        }
        else if (carNumber == 0)
        {
            solOk.SetActive(false);
            sagOk.SetActive(true);
        }
        else
        {
            solOk.SetActive(true);
            sagOk.SetActive(true);
        }
        // Updates the buttons and price visibility for the car now shown.
        ArabaAcikKapali();
    }
    public void LevelAc()
    {
        // Level select is hidden and the loading panel shown before the async load starts, so the
        // spinner is visible while the scene loads.
        levelSelectPanel.SetActive(false);
        loadingGameobjectPanel.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync("Traffic Parking");
        StartCoroutine(LoadingLevel(async));
    }
    /// <summary>
    /// Spins the loading image about its z axis at 100 degrees per second, scaled by frame time,
    /// until the scene load reports it is done.
    /// </summary>
    IEnumerator LoadingLevel(AsyncOperation async)
    {
        while (!async.isDone)
        {
            loadingImage.rectTransform.Rotate(Vector3.forward * Time.deltaTime * 100f);
            yield return null;
        }
    }
    private void ArabaAcikKapali()
    {
        // An owned car (1) gets the select button with the price hidden. A locked car (0) gets the
        // buy button and the price. Any other stored value leaves all three as they were.
        if (carAcikKapaki[carNumber] == 1)
        {
            carSelectButton.SetActive(true);
            carBuyButton.SetActive(false);
            arabaFiyat.gameObject.SetActive(false);
        }
        else if (carAcikKapaki[carNumber] == 0)
        {
            carSelectButton.SetActive(false);
            carBuyButton.SetActive(true);     
            arabaFiyat.gameObject.SetActive(true);
        }
    }
    public void CarSelect()
    {
        garagePanel.SetActive(false);
        levelSelectPanel.SetActive(true);
        // Saved so Start reopens the garage on this car next time.
        ObscuredPrefs.SetInt("SonAraba", carNumber);
        Debug.Log(carNumber);

        ParkingModeAc();
    }
    public void CarBuy()
    {
        // Equal money is enough: 500 coins buy a 500-coin car and leave 0.
        if (toplamPara >= arabaFiyatlari[carNumber])
        {
            toplamPara -= arabaFiyatlari[carNumber];
            toplamParaText.text = "" + (int)toplamPara;
            arabaGosterNumara = carNumber;
            carAcikKapaki[carNumber] = 1;
            // The unlock flag and the new balance are saved together, so a restart keeps both the
            // car and the spent coins.
            ObscuredPrefs.SetInt("ArabaAcikKapali" + carNumber.ToString(), carAcikKapaki[carNumber]);
            ObscuredPrefs.SetFloat("ToplamPara", toplamPara);
            ArabaAcikKapali();
        }
        else
        {
            yeterliParaYokPanel.SetActive(true);
        }
    }

    public void GetFreeCoins()
    {
        // Does nothing while no ad is ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
            // Rereads the saved balance before adding 1000, which picks up coins RatingMenu wrote
            // without touching this field.
            toplamPara = ObscuredPrefs.GetFloat("ToplamPara");
            toplamPara = toplamPara + 1000;
            ObscuredPrefs.SetFloat("ToplamPara", toplamPara);
            toplamParaText.text = "" + (int)toplamPara;
            yeterliParaYokPanel.SetActive(false);
        }
    }

    public void YeterliParaYokAc()
    {
        yeterliParaYokPanel.SetActive(true);
    }
    public void YeterliParaYokKapat()
    {
        yeterliParaYokPanel.SetActive(false);
    }

    /// <summary>
    /// Level objects are found by name: "LevelText{n}", "Level{n}", "LevelKilit{n}" and
    /// "LevelStar{n}{1..3}". Find only returns active objects, so every pack is shown first.
    /// </summary>
    public void ParkingModeAc()
    {
        for (int a = 0; a < parkingLevellar.Length; a++)
        {
            parkingLevellar[a].SetActive(true);
        }

        // For each unlocked level, this enables the text and button, hides the lock and clears all
        // three stars. It then turns on as many stars as parkingYildizSayisi holds; a count of 0
        // or above 3 leaves them all off.
        for (int a = 1; a <= parkingAc; a++)
        {
            GameObject.Find("LevelText" + a.ToString()).GetComponent<Text>().enabled = true;
            GameObject.Find("Level" + a.ToString()).GetComponent<Button>().enabled = true;
            GameObject.Find("LevelKilit" + a.ToString()).GetComponent<Image>().enabled = false;
            GameObject.Find("LevelStar" + a.ToString() + "1").GetComponent<Image>().enabled = false;
            GameObject.Find("LevelStar" + a.ToString() + "2").GetComponent<Image>().enabled = false;
            GameObject.Find("LevelStar" + a.ToString() + "3").GetComponent<Image>().enabled = false;

            if (parkingYildizSayisi[a] == 3)
            {
                GameObject.Find("LevelStar" + a.ToString() + "1").GetComponent<Image>().enabled = true;
                GameObject.Find("LevelStar" + a.ToString() + "2").GetComponent<Image>().enabled = true;
                GameObject.Find("LevelStar" + a.ToString() + "3").GetComponent<Image>().enabled = true;
            }
            else if (parkingYildizSayisi[a] == 2)
            {
                GameObject.Find("LevelStar" + a.ToString() + "1").GetComponent<Image>().enabled = true;
                GameObject.Find("LevelStar" + a.ToString() + "2").GetComponent<Image>().enabled = true;
            }
            else if (parkingYildizSayisi[a] == 1)
            {
                GameObject.Find("LevelStar" + a.ToString() + "1").GetComponent<Image>().enabled = true;
            }
        }

        // Nine levels per pack: 1-9 pack 1, 10-18 pack 2, up to 37+ pack 5. For example parkingAc
        // 20 opens pack 3 (index 2). The other packs are hidden here; the chosen one stays shown.
        if (parkingAc <= 9)
        {
            // A parkingAc of 0 also lands here and shows pack 1.
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
            levelActive = 0;
            levelPaketSayi.text = "1/5";
        }
        else if (parkingAc <= 18 && parkingAc > 9)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
            levelActive = 1;
            levelPaketSayi.text = "2/5";
        }
        else if (parkingAc <= 27 && parkingAc > 18)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
            levelActive = 2;
            levelPaketSayi.text = "3/5";
        }
        else if (parkingAc <= 36 && parkingAc > 27)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[4].SetActive(false);
            levelActive = 3;
            levelPaketSayi.text = "4/5";
        }
        else if (parkingAc > 36)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            levelActive = 4;
            levelPaketSayi.text = "5/5";
        }
        
    }

    /// <summary>
    /// Steps forward with wraparound through modulo 5. From index 4, levelActive becomes 5, which
    /// shows pack 0 and the text "1/5". The counter itself keeps growing until ParkingModeAc resets
    /// it.
    /// </summary>
    public void ParkingLevellarIleri()
    {
        levelActive++;

        levelPaketSayi.text = (levelActive % 5+1) + "/5";

        if (levelActive % 5 == 0)
        {
            parkingLevellar[0].SetActive(true);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 1)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(true);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 2)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(true);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 3)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(true);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 4)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(true);
        }
    }

    public void ParkingLevellarGeri()
    {
        // The wrap from -1 to 4 is done by hand because C# % keeps the sign: -1 % 5 is -1, which
        // would match no branch. Above 4 it just decrements, so 5 becomes 4 and shows pack 4 as
        // "5/5".
        levelActive--;
        if (levelActive == -1)
        {
            levelActive = 4;
        }
        levelPaketSayi.text = (levelActive % 5 + 1) + "/5";

        if (levelActive % 5 == 0)
        {
            parkingLevellar[0].SetActive(true);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 1)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(true);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 2)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(true);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 3)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(true);
            parkingLevellar[4].SetActive(false);
        }
        else if (levelActive % 5 == 4)
        {
            parkingLevellar[0].SetActive(false);
            parkingLevellar[1].SetActive(false);
            parkingLevellar[2].SetActive(false);
            parkingLevellar[3].SetActive(false);
            parkingLevellar[4].SetActive(true);
        }
    }

    public void OynamaSekliSec(int oynamaNumara)
    {
        // Modes 0, 1 and 2 map to buttonImage, tiltImage and steerImage in OynamaRenk. Any other
        // number is saved but leaves the colours unchanged.
        ObscuredPrefs.SetInt("OynamaSekli", oynamaNumara);
        OynamaRenk();
    }
    private void OynamaRenk()
    {
        if (ObscuredPrefs.GetInt("OynamaSekli") == 0)
        {
            buttonImage.color = selectColor;
            tiltImage.color = nonSelectColor;
            steerImage.color = nonSelectColor;
        }
        else if (ObscuredPrefs.GetInt("OynamaSekli") == 1)
        {
            buttonImage.color = nonSelectColor;
            tiltImage.color = selectColor;
            steerImage.color = nonSelectColor;
        }
        else if (ObscuredPrefs.GetInt("OynamaSekli") == 2)
        {
            buttonImage.color = nonSelectColor;
            tiltImage.color = nonSelectColor;
            steerImage.color = selectColor;
        }
    }
    public void SettingMenuKapat()
    {
        settingPanel.SetActive(false);
        ilkMenuPanel.SetActive(true);
    }
    public void SesAc()
    {
        // Flips between 0 and 1, applies the result and saves it. A stored value outside 0 and 1
        // stays unchanged and counts as off in SesAyari.
        if(ses == 0)
        {
            ses = 1;
        }
        else if(ses == 1)
        {
            ses = 0;
        }
        SesAyari();
        ObscuredPrefs.SetInt("Ses", ses);
    }
    public void EffectAc()
    {
        if (effect == 0)
        {
            effect = 1;
        }
        else if (effect == 1)
        {
            effect = 0;
        }
        EffectAyari();
        ObscuredPrefs.SetInt("Effect", effect);
    }

    private void SesAyari()
    {
        if (ses == 0)
        {
            musicChechImage.enabled = true;

            // "Sound" is looked up again on every call. When on, its AudioSource plays at half
            // volume; otherwise it is silent.
            GameObject.Find("Sound").GetComponent<AudioSource>().volume = 0.5f;
        }
        else
        {
            musicChechImage.enabled = false;
            GameObject.Find("Sound").GetComponent<AudioSource>().volume = 0f;
        }
    }
    private void EffectAyari()
    {
        // Only the check mark changes here; no effect volume is set.
        if (effect == 0)
        {
            effectChechImage.enabled = true;
        }
        else
        {
            effectChechImage.enabled = false;
        }
    }
    public void CarColor(string carColor)
    {
        // Writes the named entry of colors to "_BaseColor" on the current car's material. A name
        // outside the nine checked leaves the material unchanged.
        if(carColor == "Kirmizi")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[0]);
        }
        else if (carColor == "Turkuaz")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[1]);
        }
        else if (carColor == "Sari")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[2]);
        }
        else if (carColor == "Mavi")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[3]);
        }
        else if (carColor == "Beyaz")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[4]);
        }
        else if (carColor == "Yesil")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[5]);
        }
        else if (carColor == "Penbe")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[6]);
        }
        else if (carColor == "Siyah")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[7]);
        }
        else if (carColor == "Kahverengi")
        {
            carMaterial[carNumber].SetColor("_BaseColor", colors[8]);
        }

    }
}
