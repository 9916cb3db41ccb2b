/*
 * Plays the game end to end by sending text commands to a Host and then checking scene objects,
 * PlayerPrefs and component fields. The constructor runs again for every test: it wipes
 * PlayerPrefs and starts a new Host in the menu. Tests that need saved state write PlayerPrefs
 * first and call Start again, so the menu reads the values when it loads. The static lookups
 * search the current scene by name or tag on each use, so they always see whatever scene the last
 * command loaded. Parallel runs are disabled because the tests share PlayerPrefs, Time.timeScale,
 * Console output and static fields such as GameController.hedefScore and GoogleMobileAd.IsInited.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, then the rules that the jobs rest on, all through the scenes
/// and frames of the example host. Each test starts from cleared prefs, in the main menu.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each Start replaces this field, and Run sends every command to the newest Host only.
    /// </summary>
    Host host;

    public GameTests()
    {
        // Wiping first means the menu loads with defaults, so coins start at zero. The
        // out-of-coins and free-coins tests depend on that.
        PlayerPrefs.DeleteAll();
        Start();
    }

    // Starts the game again and runs through the opening screen into the menu.
    void Start()
    {
        host = new Host();
        // A tenth of a second is enough to get through the opening screen. The opening test shows
        // scene 0 still loaded at 0.02 s and MainMenu loaded at 0.04 s.
        Run("wait 0.1");
    }

    void Run(params string[] lines)
    {
        // Lines run strictly in order. Only "wait" lines move time forward, so a check made
        // straight after a button command sees only that command's immediate effect.
        foreach (string line in lines) host.Run(line);
    }

    // Opens a level from the menu and runs past the countdown's GO!.
    void Play(int level) => Run("MenuController.ParkingGit " + level, "MenuController.LevelAc", "wait 3");

    // Passes the level's checkpoints and rests in the bay until the run is scored.
    void Finish(int checkpoints = 1)
    {
        // Checkpoints are passed in order starting from 1, with a short wait after each. Each one
        // appears only after the one before it has been passed.
        for (int i = 1; i <= checkpoints; i++) Run("hedef " + i, "wait 0.02");
        // A 2.2 s rest is longer than the two seconds the bay needs, so the run is scored before
        // Finish returns. The default of one checkpoint fits level 1, and level 45 needs three.
        Run("park", "speed 0", "wait 2.2");
    }

    /// <summary>
    /// GameObject.Find returns null when nothing by that name is loaded, so this throws
    /// NullReferenceException if the scene holding the object isn't up yet.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// These properties search again on every access, so after a Start or a scene load they return
    /// the new objects. A local copy such as m keeps pointing at the old ones.
    /// </summary>
    static MenuController Menu => Get<MenuController>("MenuController");
    static GameController Game => Get<GameController>("GameController");
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    static RCCCarControllerV2 Car => Player.GetComponent<RCCCarControllerV2>();
    /// <summary>
    /// Reads the saved total, not the on-screen text, so the tests check both separately.
    /// </summary>
    static float Coins => PlayerPrefs.GetFloat("ToplamPara");
    /// <summary>
    /// Reads the private field by reflection. If that field is renamed, GetField returns null and
    /// this throws.
    /// </summary>
    static float Timer => (float)typeof(GameController).GetField("parkKalanTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);

    // What the scripts and the engine logged, exceptions included, while the action ran.
    static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Everything written to Console while the action runs goes into the buffer.
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an assertion that fails inside the action still leaves
            // Console pointing at its original writer.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    // --- Opening and menu ---

    [Fact]
    public void OpeningScreenSpinsUntilTheMenuHasLoaded()
    {
        // Builds a Host without waiting, so the opening scene can be seen before it hands over to
        // the menu. The Host made by the constructor is dropped.
        host = new Host();
        Run("wait 0.02");
        Assert.Equal(0, Application.loadedLevel);
        // A z angle above zero shows the loading image has turned since the scene loaded.
        Assert.True(Get<Image>("LoadingImage").rectTransform.eulerAngles.z > 0);
        Run("wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MenuButtonsShowThePanelTheyName()
    {
        MenuController m = Menu;
        // Reads ilkMenuPanel, garagePanel, levelSelectPanel and settingPanel in that order. Each
        // check expects exactly one of them to be active.
        bool[] Panels() => new[] { m.ilkMenuPanel, m.garagePanel, m.levelSelectPanel, m.settingPanel }.Select(p => p.activeSelf).ToArray();
        Run("MenuController.LevelSelectGit");
        Assert.Equal(new[] { false, false, true, false }, Panels());
        Run("MenuController.LevelSelectGeri", "MenuController.SettingGit");
        Assert.Equal(new[] { false, false, false, true }, Panels());
        Run("MenuController.SettingMenuKapat");
        Assert.Equal(new[] { true, false, false, false }, Panels());
        Run("MenuController.GarageMenuGit");
        Assert.Equal(new[] { false, true, false, false }, Panels());
        Run("MenuController.YeterliParaYokAc");
        Assert.True(m.yeterliParaYokPanel.activeSelf);
        Run("MenuController.YeterliParaYokKapat");
        Assert.False(m.yeterliParaYokPanel.activeSelf);
    }

    [Fact]
    public void GarageShowsEachCarWithItsPriceAndButtons()
    {
        MenuController m = Menu;
        Run("MenuController.GarageMenuGit");
        // On the first car the left arrow is hidden. That car is owned from the start, so the
        // select button is shown.
        Assert.False(m.solOk.activeSelf);
        Assert.True(m.carSelectButton.activeSelf);
        Run("MenuController.SagOk");
        Assert.True(m.cars[1].activeSelf);
        Assert.False(m.cars[0].activeSelf);
        // Car 1 is not owned, so its price 5000 and the buy button are shown instead of select.
        Assert.Equal("5000", m.arabaFiyat.text);
        Assert.True(m.carBuyButton.activeSelf);
        Assert.False(m.carSelectButton.activeSelf);
        // Two more steps reach index 3, where the right arrow is hidden.
        Run("MenuController.SagOk", "MenuController.SagOk");
        Assert.False(m.sagOk.activeSelf);
        Assert.True(m.solOk.activeSelf);
    }

    [Fact]
    public void BuyingACarChargesItsPriceOrOpensTheOutOfCoinsPanel()
    {
        // With zero coins, buying car 1 only opens the out-of-coins panel and leaves
        // ArabaAcikKapali1 at 0.
        Run("MenuController.GarageMenuGit", "MenuController.SagOk", "MenuController.CarBuy");
        Assert.True(Menu.yeterliParaYokPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("ArabaAcikKapali1"));

        PlayerPrefs.SetFloat("ToplamPara", 6000);
        Start();
        Run("MenuController.GarageMenuGit", "MenuController.SagOk", "MenuController.CarBuy");
        // 6000 minus the price of 5000 leaves 1000, and the saved total and the label both show
        // it.
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", Menu.toplamParaText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("ArabaAcikKapali1"));
        Assert.True(Menu.carSelectButton.activeSelf);
        // After a restart, car 1 still shows select, so ownership is kept in PlayerPrefs.
        Start();
        Run("MenuController.GarageMenuGit", "MenuController.SagOk");
        Assert.True(Menu.carSelectButton.activeSelf);
    }

    [Fact]
    public void TheChosenCarIsShownAtTheNextStartAndDrivenInTheLevel()
    {
        // Two right steps reach car 2. CarSelect saves 2 under SonAraba and goes on to level
        // select.
        Run("MenuController.GarageMenuGit", "MenuController.SagOk", "MenuController.SagOk", "MenuController.CarSelect");
        Assert.Equal(2, PlayerPrefs.GetInt("SonAraba"));
        Assert.True(Menu.levelSelectPanel.activeSelf);
        Start();
        Assert.True(Menu.cars[2].activeSelf);
        Play(1);
        // "(Clone)" is the suffix Unity gives to instantiated copies, so the level spawned the
        // Araba2 prefab.
        Assert.Equal("Araba2(Clone)", Player.name);
    }

    [Fact]
    public void CarColourSetsTheBaseColourOfTheCarsMaterial()
    {
        Run("MenuController.CarColor Mavi");
        Assert.Equal(new Color(0, 0, 1), Menu.carMaterial[0].GetColor("_BaseColor"));
        // Mor leaves the base colour blue, as it was after Mavi.
        Run("MenuController.CarColor Mor");
        Assert.Equal(new Color(0, 0, 1), Menu.carMaterial[0].GetColor("_BaseColor"));
    }

    [Fact]
    public void LevelSelectUnlocksTheReachedLevelsWithTheirStarsAndShowsTheirPack()
    {
        // ParkingAc 12 unlocks levels up to 12, and ParkingYildiz10 stores two stars for level 10.
        // The menu should open on the pack holding level 12.
        PlayerPrefs.SetInt("ParkingAc", 12);
        PlayerPrefs.SetInt("ParkingYildiz10", 2);
        Start();
        Run("MenuController.LevelSelectGit");
        MenuController m = Menu;
        Assert.Equal("2/5", m.levelPaketSayi.text);
        Assert.Equal(new[] { false, true, false, false, false }, m.parkingLevellar.Select(p => p.activeSelf));
        Assert.True(Get<Button>("Level12").enabled);
        Assert.False(Get<Image>("LevelKilit12").enabled);
        Assert.False(Get<Button>("Level13").enabled);
        // LevelStar102 is on and LevelStar103 is off, which matches the two stars saved for level
        // 10.
        Assert.True(Get<Image>("LevelStar102").enabled);
        Assert.False(Get<Image>("LevelStar103").enabled);
        Run("MenuController.ParkingLevellarIleri");
        Assert.Equal("3/5", m.levelPaketSayi.text);
        Assert.Equal(new[] { false, false, true, false, false }, m.parkingLevellar.Select(p => p.activeSelf));
        // Leaving and coming back shows the reached level's pack again, not the last pack viewed.
        Run("MenuController.LevelSelectGeri", "MenuController.LevelSelectGit");
        Assert.Equal("2/5", m.levelPaketSayi.text);
        Assert.Equal(new[] { false, true, false, false, false }, m.parkingLevellar.Select(p => p.activeSelf));
    }

    [Fact]
    public void StartingALevelShowsTheLoadingPanelAndLoadsThatLevel()
    {
        // The loading panel shows as soon as the level starts, before any wait. The next wait
        // loads "Traffic Parking" with the chosen level's entry in parkingLevelAc active.
        Run("MenuController.LevelSelectGit", "MenuController.ParkingGit 4", "MenuController.LevelAc");
        Assert.True(Menu.loadingGameobjectPanel.activeSelf);
        Assert.False(Menu.levelSelectPanel.activeSelf);
        Assert.True(Menu.loadingImage.rectTransform.eulerAngles.z > 0);
        Run("wait 0.02");
        Assert.Equal("Traffic Parking", Application.loadedLevelName);
        Assert.True(Game.parkingLevelAc[4].activeSelf);
    }

    [Fact]
    public void MenuSettingsApplyAndSave()
    {
        MenuController m = Menu;
        // Choosing mode 1 saves it and swaps the highlight colours between the tilt and button
        // images.
        Run("MenuController.OynamaSekliSec 1");
        Assert.Equal(1, PlayerPrefs.GetInt("OynamaSekli"));
        Assert.Equal(m.selectColor, m.tiltImage.color);
        Assert.Equal(m.nonSelectColor, m.buttonImage.color);
        // SesAc toggles. The first call mutes the Sound object, hides the check and saves Ses as
        // 1. The second call brings the volume back to 0.5.
        Run("MenuController.SesAc");
        Assert.Equal(0, Get<AudioSource>("Sound").volume);
        Assert.False(m.musicChechImage.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Ses"));
        Run("MenuController.SesAc");
        Assert.Equal(0.5f, Get<AudioSource>("Sound").volume);
        Run("MenuController.EffectAc");
        Assert.False(m.effectChechImage.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Effect"));
    }

    [Fact]
    public void MenuReadsTheSavedEffectsSetting()
    {
        // A saved Effect of 1 hides the check at load, and toggling it stores 0 again.
        PlayerPrefs.SetInt("Effect", 1);
        Start();
        Assert.False(Menu.effectChechImage.enabled);
        Run("MenuController.EffectAc");
        Assert.True(Menu.effectChechImage.enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("Effect"));
    }

    [Fact]
    public void FreeCoinsAddAThousandAfterAnAd()
    {
        // Free coins add 1000 to the zero-coin start and close the out-of-coins panel.
        Run("MenuController.YeterliParaYokAc", "MenuController.GetFreeCoins");
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", Menu.toplamParaText.text);
        Assert.False(Menu.yeterliParaYokPanel.activeSelf);
    }

    [Fact]
    public void RatingPromptComesEveryFifteenthStartUntilRated()
    {
        // Starting from 13, the first start shows no prompt and the second shows it and resets
        // RatingSay to 0.
        PlayerPrefs.SetInt("RatingSay", 13);
        Start();
        Assert.False(Get<RatingMenu>("RatingMenu").ratingMenu.activeSelf);
        Start();
        Assert.True(Get<RatingMenu>("RatingMenu").ratingMenu.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("RatingSay"));
        Run("RatingMenu.RateUs");
        // Rating pays 10000 coins, saved and shown.
        Assert.Equal(10000, Coins);
        Assert.Equal("10000", Menu.toplamParaText.text);
        Start();
        // After RateUs, starting again leaves the counter at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("RatingSay"));
        Run("RatingMenu.AfterRating");
        Start();
        // After AfterRating, counting starts again, so the next start stores 1.
        Assert.Equal(1, PlayerPrefs.GetInt("RatingSay"));
        Run("RatingMenu.NeverRate");
        Assert.Equal(1, PlayerPrefs.GetInt("RatingMenu"));
    }

    [Fact]
    public void InterstitialsInitialiseTheAdServiceOnce()
    {
        string log = Logged(() =>
        {
            // IsInited is static and survives other tests, so it is reset before counting
            // initialisations.
            GoogleMobileAd.IsInited = false;
            Start();
            // A start with the default ReklamSayisiMenu does not initialise the ad service.
            // Setting it to 2 makes the next start do so, and entering the level loads a second
            // interstitial.
            Assert.False(GoogleMobileAd.IsInited);
            PlayerPrefs.SetInt("ReklamSayisiMenu", 2);
            Start();
            Play(1);
        });
        Assert.Single(Regex.Matches(log, "initialised"));
        Assert.Equal(2, Regex.Matches(log, "interstitial loaded").Count);
    }

    [Fact]
    public void OneMusicObjectOutlivesTheSceneLoads()
    {
        GameObject sound = GameObject.Find("Sound");
        Play(1);
        Run("GameController.MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // After the round trip exactly one Sound object exists and it is the same instance, so the
        // menu's own copy never piles up.
        Assert.Same(sound, Assert.Single(Engine.objects, g => g.name == "Sound"));
        Run("MenuController.SesAc");
        Assert.Equal(0, sound.GetComponent<AudioSource>().volume);
    }

    // --- Parking scene ---

    [Fact]
    public void LevelStartAppliesTheSavedChoicesAndHoldsTheCarUntilGo()
    {
        // Sets every toggle to 1, car 1 and camera preset 2, then calls Start so both the menu and
        // the level read them.
        foreach (string key in new[] { "OynamaSekli", "Ses", "Effect", "Abs" }) PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("SonAraba", 1);
        PlayerPrefs.SetInt("KameraDegis", 2);
        Start();
        // Waits only 0.1 s, which stops inside the countdown.
        Run("MenuController.ParkingGit 2", "MenuController.LevelAc", "wait 0.1");
        Assert.Equal("Araba1(Clone)", Player.name);
        Assert.Equal(-20, Player.transform.position.z);
        Assert.NotNull(GameObject.Find("Hedef1"));
        Assert.Null(GameObject.Find("Hedef2"));
        Assert.Null(GameObject.Find("Parking"));
        RCCCarCamera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>();
        // Camera preset 2 gives distance 7 and height 4.
        Assert.Equal((7, 4), (camera.distance, camera.height));
        Assert.Equal(1, Player.GetComponent<CarControl>().oynamaSekli);
        Assert.True(Game.tilt.activeSelf);
        Assert.Equal(0, Get<AudioSource>("Sound").volume);
        Assert.True(Car.effectKapali);
        // An Abs pref of 1 switches ABS off. Asr was not set, so ASR stays on.
        Assert.False(Car.ABS);
        Assert.True(Car.ASR);

        // Gas held from load gives no input at 2.1 s, while the countdown shows "1". By 2.6 s it
        // shows GO! and gas input is 1, which is why Play waits 3 s.
        Run("press Gaz", "wait 2");
        Assert.Equal("1", Game.ucIkiBirGo.text);
        Assert.Equal(0, Car.gasInput);
        Run("wait 0.5");
        Assert.Equal("GO!", Game.ucIkiBirGo.text);
        Assert.Equal(1, Car.gasInput);
    }

    [Fact]
    public void DrivingFeedsTheCarControllerByTheChosenMode()
    {
        Play(1);
        // In the default button mode each held button gives 1. A speed of 57.8 is shown truncated
        // as "57".
        Run("press Gaz", "press Sag", "press ElFreni", "speed 57.8", "wait 0.02");
        Assert.Equal((1f, 1f, 1f), (Car.gasInput, Car.steerInput, Car.handbrakeInput));
        Assert.Equal("57", Get<Text>("KMH").text);
        // Holding left and right together cancels to 0 steer, and releasing the handbrake gives 0.
        Run("press Sol", "release ElFreni", "wait 0.02");
        Assert.Equal((0f, 0f), (Car.steerInput, Car.handbrakeInput));
        Run("GameController.OynamaSekliSec 1", "tilt 0.3", "wait 0.02");
        // Tilt mode doubles the tilt: 0.3 becomes 0.6.
        Assert.Equal(0.6f, Car.steerInput, 0.001f);
        Run("GameController.OynamaSekliSec 2", "wheel -0.5", "wait 0.02");
        // Wheel mode passes the wheel value through unchanged.
        Assert.Equal(-0.5f, Car.steerInput);
    }

    [Fact]
    public void TrafficHitsWearTheCarDownToGameOver()
    {
        Play(1);
        Image damage = Get<Image>("DamageCarImage");
        // A car that the player doesn't drive starts and takes hits without touching the bar.
        GameObject other = new GameObject("Araba");
        other.AddComponent<RCCCarControllerV2>();
        other.AddComponent<CarControl>();
        string log = Logged(() =>
        {
            Run("wait 0.02");
            // The extra car has no Player tag. Its collision with a traffic car must not throw and
            // must leave the bar full.
            Engine.Send(other, "OnCollisionEnter", new Collision { gameObject = GameObject.FindGameObjectWithTag("TrafficCar") });
        });
        Assert.DoesNotContain("Exception", log);
        Assert.Equal(1, damage.fillAmount);
        // Each hit takes a quarter off the bar: one hit leaves 0.75 and green, two turn it red,
        // and four empty it.
        Run("hit");
        Assert.Equal(0.75f, damage.fillAmount);
        Assert.Equal(Color.green, damage.color);
        Run("hit");
        Assert.Equal(Color.red, damage.color);
        Run("hit", "hit");
        Assert.Equal(0, damage.fillAmount);
        Assert.True(Game.gameOverMenu.activeSelf);
        // An empty bar opens game over and freezes time with timeScale 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CheckpointsRevealTheNextAndThenTheBay()
    {
        // Level 3 has three checkpoints. Passing the first sets hedefScore to 2, removes Hedef1
        // and shows Hedef2, and Parking appears only after the third.
        Play(3);
        Run("hedef 1", "wait 0.02");
        Assert.Equal(2, GameController.hedefScore);
        Assert.Null(GameObject.Find("Hedef1"));
        Assert.NotNull(GameObject.Find("Hedef2"));
        Assert.Null(GameObject.Find("Parking"));
        Run("hedef 2", "wait 0.02", "hedef 3", "wait 0.02");
        Assert.NotNull(GameObject.Find("Parking"));
    }

    [Fact]
    public void RestingInTheBayLightsTheLampsAndScoresTheRun()
    {
        Play(1);
        // After 1.1 s of rest in the bay, two of the three lamps are lit.
        Run("hedef 1", "wait 0.02", "park", "speed 0", "wait 1.1");
        Assert.Equal(new[] { true, true, false }, Game.parkingYesil.Select(l => l.activeSelf));
        Run("wait 1.1");
        Assert.True(Game.parkFinishMenu.activeSelf);
        Assert.All(Game.yildiz, star => Assert.True(star.enabled));
        // Coins started at zero, so the saved total equals the award shown. ParkingAc moves to 2
        // and three stars are saved for level 1.
        Assert.Equal(int.Parse(Game.parkKazanilanPara.text), (int)Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("ParkingAc"));
        Assert.Equal(3, PlayerPrefs.GetInt("ParkingYildiz1"));
        Assert.NotNull(GameObject.Find("NextLevel"));
    }

    [Fact]
    public void GameMenusPauseRestartAndLeave()
    {
        Play(1);
        Run("GameController.PauseMenu");
        Assert.True(Game.pauseMenu.activeSelf);
        // Pausing zeroes both the time scale and the listener volume, and resuming sets both back
        // to 1.
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Run("GameController.ResumeMenu");
        Assert.False(Game.pauseMenu.activeSelf);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        // Restarting reloads the level, so the passed Hedef1 is back.
        Run("hedef 1", "wait 0.02", "GameController.RestartMenu");
        Assert.NotNull(GameObject.Find("Hedef1"));
        Run("GameController.ParkingNext");
        Assert.True(Game.parkingLevelAc[2].activeSelf);
        Run("GameController.MainMenu");
        // MainMenu loads scene 0 at once, and the menu itself is up after the wait.
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CameraButtonCyclesThePresetsAndSavesTheChoice()
    {
        Play(1);
        RCCCarCamera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>();
        // Preset 0 is distance 8 and height 6, and each press moves to the next preset and saves
        // it.
        Assert.Equal((8f, 6f), (camera.distance, camera.height));
        Run("GameController.KameraDegis");
        Assert.Equal((9f, 6f), (camera.distance, camera.height));
        Assert.Equal(1, PlayerPrefs.GetInt("KameraDegis"));
        Run("GameController.KameraDegis", "GameController.KameraDegis");
        // Two more presses wrap back to preset 0, so there are three presets: 0, 1 and 2.
        Assert.Equal((8f, 6f), (camera.distance, camera.height));
        Assert.Equal(0, PlayerPrefs.GetInt("KameraDegis"));
    }

    [Fact]
    public void InGameSettingsApplyAndSave()
    {
        Play(1);
        Run("GameController.OynamaSekliSec 2", "GameController.SesAc", "GameController.EffectAc", "GameController.AbsAc", "GameController.AsrAc");
        // Mode 2 shows the steer panel and enables direksiyon.
        Assert.True(Game.steer.activeSelf);
        Assert.True(Game.direksiyon.enabled);
        Assert.Equal(2, Player.GetComponent<CarControl>().oynamaSekli);
        Assert.Equal(0, Get<AudioSource>("Sound").volume);
        Assert.Equal(0, Get<AudioSource>("StreetSound").volume);
        Assert.Equal((true, false, false), (Car.effectKapali, Car.ABS, Car.ASR));
        // Saves mode 2 and 1 for each toggled setting.
        Assert.Equal(new[] { 2, 1, 1, 1, 1 }, new[] { "OynamaSekli", "Ses", "Effect", "Abs", "Asr" }.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void AdsDoubleTheAwardOnceAndGiveAGift()
    {
        Play(1);
        Finish();
        // Coins started at zero, so the total after finishing is the award itself.
        float award = Coins;
        Run("GameController.CarpiMoney");
        Assert.Equal(2 * award, Coins);
        Assert.Equal(((int)(2 * award)).ToString(), Game.parkKazanilanPara.text);
        // The double button hides after use, so the award can be doubled only once.
        Assert.False(Game.carpiMoneyButton.activeSelf);
        Run("GameController.HediyePara");
        // The gift adds an amount from 1001 to 1999.
        Assert.InRange(Coins - 2 * award, 1001, 1999);
    }

    [Fact]
    public void ContinuingAfterGameOverRefillsTheCarAndCountsDownSlowly()
    {
        Play(1);
        // Four hits empty the bar and open game over, and continuing starts from there.
        Run("wait 1", "hit", "hit", "hit", "hit", "GameController.GameOverDevam");
        Image damage = Get<Image>("DamageCarImage");
        Assert.Equal((1f, Color.green), (damage.fillAmount, damage.color));
        Assert.False(Game.gameOverMenu.activeSelf);
        // Continuing refills the bar and leaves between 9 and 10 s on the timer.
        Assert.InRange(Timer, 9, 10);
        Run("wait 2");
        // A countdown runs again at timeScale 0.01. Normal time and GO! return by 2.6 s.
        Assert.Equal(0.01f, Time.timeScale);
        Run("wait 0.6");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GO!", Game.ucIkiBirGo.text);
        Assert.True(Player.GetComponent<CarControl>().oyunBaslar);
    }

    [Fact]
    public void TrafficCarsTakeOneOfTheirFirstSixColours()
    {
        Play(1);
        RakipCar traffic = Get<RakipCar>("TrafficCar1");
        // The traffic car's colour is one of the first six entries of colors.
        Assert.Contains(traffic.materials.material.color, traffic.colors.Take(6));
    }

    [Fact]
    public void RepairIsHandedToTheCarController()
    {
        Play(1);
        Run("Player.RepairNow");
        Assert.True(Car.repairNow);
    }

    // --- Rules ---

    [Theory]
    [InlineData(8, 3)]
    [InlineData(4.5, 2)]
    [InlineData(2, 1)]
    [InlineData(-2, 1)]
    [InlineData(3.5, 1)]
    [InlineData(5.5, 2)]
    [InlineData(-5, 0)]
    public void StarsAndCoinsFollowTheTimeLeft(float left, int stars)
    {
        Play(1);
        Run("hedef 1", "wait 0.02");
        // The run is scored just over two seconds after the car comes to rest.
        Game.levelHedefSure[1] = Timer + 2 + left;
        Run("park", "speed 0", "wait 2.2");
        float k = Game.levelHedefSure[1] - Timer;
        Assert.Equal(stars, Game.yildiz.Count(star => star.enabled));
        Assert.Equal(stars, PlayerPrefs.GetInt("ParkingYildiz1"));
        // Three stars pay k times 1500 and two pay k times 1250. One star pays k times 750 when k
        // is 0 or more, otherwise -k times 500. No stars pays a flat 1000. For example, three
        // stars with k of 8 pay 12000.
        float coins = stars == 3 ? k * 1500 : stars == 2 ? k * 1250 : stars == 0 ? 1000 : k >= 0 ? k * 750 : -k * 500;
        Assert.Equal(coins, Coins, 0.01f);
    }

    [Fact]
    public void OnlyTheHighestLevelReachedUnlocksTheNextAndNeverPastTheLast()
    {
        // With ParkingAc at 5, finishing level 2 leaves it at 5.
        PlayerPrefs.SetInt("ParkingAc", 5);
        Start();
        Play(2);
        Finish();
        Assert.Equal(5, PlayerPrefs.GetInt("ParkingAc"));

        PlayerPrefs.SetInt("ParkingAc", 45);
        Start();
        Play(45);
        // Level 45 has three checkpoints and is the last level. Finishing it keeps ParkingAc at 45
        // and shows no NextLevel button.
        Finish(3);
        Assert.True(Game.parkFinishMenu.activeSelf);
        Assert.Equal(45, PlayerPrefs.GetInt("ParkingAc"));
        Assert.Null(GameObject.Find("NextLevel"));
    }

    [Fact]
    public void BayNeedsAllFourPointsAndAResting()
    {
        Play(1);
        // With only three of the four points inside, even a long rest lights no lamp.
        Run("hedef 1", "wait 0.02", "park 0 1 2", "speed 0", "wait 2.5");
        Assert.False(Game.parkingYesil[0].activeSelf);
        // Moving at speed 2 in the full bay lights nothing either.
        Run("park", "speed 2", "wait 2.5");
        Assert.False(Game.parkingYesil[0].activeSelf);
        // At -1.5 the car still counts as resting, and the lamps start.
        Run("speed -1.5", "wait 1.5");
        Assert.True(Game.parkingYesil[1].activeSelf);
        // Leaving the bay turns the lamps off and stops the finish.
        Run("leave", "wait 0.02");
        Assert.False(Game.parkingYesil[0].activeSelf);
        Assert.False(Game.parkFinishMenu.activeSelf);
    }

    [Fact]
    public void DamageDuringTheCountdownEndsNoGame()
    {
        // The hits land during the countdown, 0.1 s after load. They empty the bar but open no
        // game over.
        Run("MenuController.ParkingGit 1", "MenuController.LevelAc", "wait 0.1", "hit", "hit", "hit", "hit");
        Assert.Equal(0, Get<Image>("DamageCarImage").fillAmount);
        Assert.False(Game.gameOverMenu.activeSelf);
    }

    [Fact]
    public void LevelPacksPageRoundBothWays()
    {
        // Going back from pack 1 wraps to 5/5, and going forward from 5 wraps to 1/5.
        Run("MenuController.LevelSelectGit", "MenuController.ParkingLevellarGeri");
        Assert.Equal("5/5", Menu.levelPaketSayi.text);
        Assert.Equal(new[] { false, false, false, false, true }, Menu.parkingLevellar.Select(p => p.activeSelf));
        Run("MenuController.ParkingLevellarIleri");
        Assert.Equal("1/5", Menu.levelPaketSayi.text);
        Assert.True(Menu.parkingLevellar[0].activeSelf);
        // Leaving and coming back returns to pack 1, where the default reached level lies, not the
        // pack last viewed.
        Run("MenuController.ParkingLevellarIleri", "MenuController.LevelSelectGeri", "MenuController.LevelSelectGit");
        Assert.Equal(new[] { true, false, false, false, false }, Menu.parkingLevellar.Select(p => p.activeSelf));
    }
}
