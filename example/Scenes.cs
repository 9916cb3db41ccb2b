// The game's three scenes, built in code for the engine stand-in: only the objects, names, tags,
// parents and inspector values that the scripts look up or are given. Level data is scene data:
// plain values picked here.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code when Engine.Load runs the registered action. Engine holds Awake back
/// until the build ends, so every field set here after AddComponent is already in place when the
/// scripts wake.
/// </summary>
public static class Scenes
{
    // Colours and car materials are assets, shared by the scenes that use them.
    static readonly Color[] palette = { Color.red, new Color(0, .8f, .8f), new Color(1, .9f, 0), new Color(0, 0, 1), Color.white,
        Color.green, new Color(1, .5f, .7f), new Color(0, 0, 0), new Color(.45f, .3f, .15f) };
    /// <summary>
    /// Being static, these four materials outlive scene loads. The menu's car Araba i and the
    /// parking scene's car i get the same Material object, so a colour set on it in the menu is the
    /// colour the parking car shows.
    /// </summary>
    static readonly Material[] carMaterials = { new Material(), new Material(), new Material(), new Material() };

    public static void Register()
    {
        Engine.Register(0, "Acilis", () => Add<AcilisLoading>("AcilisLoading").loadingImage = Add<Image>("LoadingImage"));
        Engine.Register(1, "MainMenu", MainMenu);
        Engine.Register(2, "Traffic Parking", TrafficParking);
    }

    /// <summary>
    /// The parent is set before SetActive because activeInHierarchy looks up the parent chain. The
    /// GameObject constructor already lists the object in Engine.objects, so it is in the scene at
    /// once.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets an object of its own, named so that Find and the host's commands can
    /// reach it.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true, string tag = "Untagged") where T : Component, new() =>
        Obj(name, parent, active, tag).AddComponent<T>();

    static void MainMenu()
    {
        Add<AudioSource>("Sound").gameObject.AddComponent<Dontsetroy>();
        MenuController m = Add<MenuController>("MenuController");
        m.colors = palette;
        m.arabaFiyatlari = new float[] { 0, 5000, 12000, 25000 };
        m.carMaterial = carMaterials;
        m.cars = Enumerable.Range(0, 4).Select(i => Obj("Araba" + i, null, false)).ToArray();
        for (int i = 0; i < 4; i++) m.cars[i].AddComponent<MeshRenderer>().material = carMaterials[i];
        m.carAcikKapaki = new int[4];
        // Arrays of 46 are indexed by level number 1 to 45, so index 0 goes unused.
        m.parkingYildizSayisi = new int[46];
        m.ilkMenuPanel = Obj("IlkMenuPanel");
        m.garagePanel = Obj("GaragePanel");
        m.levelSelectPanel = Obj("LevelSelectPanel");
        m.settingPanel = Obj("SettingPanel");
        m.yeterliParaYokPanel = Obj("YeterliParaYokPanel", null, false);
        m.sagOk = Obj("SagOk", m.garagePanel);
        m.solOk = Obj("SolOk", m.garagePanel);
        m.carBuyButton = Obj("CarBuyButton", m.garagePanel);
        m.carSelectButton = Obj("CarSelectButton", m.garagePanel);
        m.arabaFiyat = Add<Text>("ArabaFiyat", m.garagePanel);
        m.buttonImage = Add<Image>("ButtonImage", m.settingPanel);
        m.tiltImage = Add<Image>("TiltImage", m.settingPanel);
        m.steerImage = Add<Image>("SteerImage", m.settingPanel);
        m.musicChechImage = Add<Image>("MusicChechImage", m.settingPanel);
        m.effectChechImage = Add<Image>("EffectChechImage", m.settingPanel);
        m.selectColor = Color.green;
        m.nonSelectColor = Color.white;
        m.toplamParaText = Add<Text>("ToplamParaText");
        m.levelPaketSayi = Add<Text>("LevelPaketSayi", m.levelSelectPanel);
        m.loadingGameobjectPanel = Obj("LoadingPanel", null, false);
        m.loadingImage = Add<Image>("LoadingImage", m.loadingGameobjectPanel);
        // Five packs of nine levels; level 1 is open from the start.
        m.parkingLevellar = new GameObject[5];
        for (int p = 0; p < 5; p++)
        {
            m.parkingLevellar[p] = Obj("ParkingLevellar" + (p + 1), m.levelSelectPanel);
            // Pack p holds levels p*9+1 to p*9+9, so pack index 2 holds levels 19 to 27. Only
            // level 1 gets its text and button enabled and its lock hidden, and every star starts
            // off. A star's name joins the level and star numbers, so level 12 star 3 is
            // LevelStar123; names stay unique because the star number is one digit.
            for (int n = p * 9 + 1; n <= p * 9 + 9; n++)
            {
                Add<Text>("LevelText" + n, m.parkingLevellar[p]).enabled = n == 1;
                Add<Button>("Level" + n, m.parkingLevellar[p]).enabled = n == 1;
                Add<Image>("LevelKilit" + n, m.parkingLevellar[p]).enabled = n != 1;
                for (int s = 1; s <= 3; s++) Add<Image>("LevelStar" + n + s, m.parkingLevellar[p]).enabled = false;
            }
        }
        Add<RatingMenu>("RatingMenu").ratingMenu = Obj("RatingPanel");
        Add<AdmobYukle>("AdmobYukle");
    }

    /// <summary>
    /// Builds player car i, tagged Player, with a child tagged Parking that carries the collider
    /// the host hands to bay and checkpoint triggers. Engine.Prefab takes the car and its child out
    /// of Engine.objects, so Find and the tag lookups miss them and they never wake; only a copy
    /// made by Instantiate is in play.
    /// </summary>
    static Transform Car(int i)
    {
        GameObject car = Obj("Araba" + i, null, true, "Player");
        car.AddComponent<RCCCarControllerV2>().mobileController = true;
        car.AddComponent<CarControl>().player = true;
        car.AddComponent<MeshRenderer>().material = carMaterials[i];
        Add<Collider>("ParkingCollider", car, true, "Parking");
        Engine.Prefab(car);
        return car.transform;
    }

    static void TrafficParking()
    {
        GameController g = Add<GameController>("GameController", null, true, "GameController");
        g.cars = Enumerable.Range(0, 4).Select(Car).ToArray();
        g.button = Obj("ButtonPanel");
        g.tilt = Obj("TiltPanel");
        g.steer = Obj("SteerPanel");
        g.direksiyon = Add<Image>("Direksiyon", g.steer);
        // Sag and Sol sit under ButtonPanel, so GameObject.Find, and with it the host's press and
        // release, reaches them only while that panel is active. Gaz, Fren and ElFreni sit at the
        // root.
        Add<RCCUIController>("Sag", g.button);
        Add<RCCUIController>("Sol", g.button);
        Add<RCCUIController>("Gaz");
        Add<RCCUIController>("Fren");
        Add<RCCUIController>("ElFreni");
        g.pauseMenu = Obj("PauseMenu");
        g.gameOverMenu = Obj("GameOverMenu", null, false);
        g.buttonImage = Add<Image>("ButtonImage", g.pauseMenu);
        g.tiltImage = Add<Image>("TiltImage", g.pauseMenu);
        g.steerImage = Add<Image>("SteerImage", g.pauseMenu);
        g.musicChechImage = Add<Image>("MusicChechImage", g.pauseMenu);
        g.effectChechImage = Add<Image>("EffectChechImage", g.pauseMenu);
        g.absAcikKapali = Add<Image>("AbsAcikKapali", g.pauseMenu);
        g.asrAcikKapali = Add<Image>("AsrAcikKapali", g.pauseMenu);
        g.selectColor = Color.green;
        g.nonSelectColor = Color.white;
        g.reklamGosterText = Add<Text>("ReklamGosterText");
        // Levels 1 to 45: one to three checkpoints, a target of 30 to 50 seconds, and the counter
        // starting at 0.
        g.levelSaniye = new float[46];
        g.levelsHedef = new int[46];
        g.parkingLevelAc = new GameObject[46];
        for (int n = 1; n <= 45; n++)
        {
            // Checkpoint counts cycle 1, 2, 3 over the levels: level 5 gives (5 - 1) % 3 = 1, so 2
            // checkpoints and 20 + 10 * 2 = 40 seconds.
            g.levelsHedef[n] = 1 + (n - 1) % 3;
            g.levelHedefSure[n] = 20 + 10 * g.levelsHedef[n];
            // Every layout starts inactive, and all layouts reuse the names Hedef1 to Hedef3 and
            // ParkingNokta0 to ParkingNokta3. Find therefore reaches the points of whichever
            // layout is active, or the first in object order if more than one is.
            GameObject layout = g.parkingLevelAc[n] = Obj("ParkingLevel" + n, null, false);
            for (int i = 1; i <= g.levelsHedef[n]; i++) Add<Hedef>("Hedef" + i, layout);
            GameObject bay = Obj("Parking", layout);
            // Points are numbered 0 to 3, the same numbers the host's park command uses when given
            // none.
            for (int j = 0; j < 4; j++) Add<Parking>("ParkingNokta" + j, bay).noktaSayisi = j;
        }
        // The finish menu starts inactive, so its stars, texts and NextLevel cannot be found by
        // name until it is shown.
        g.parkFinishMenu = Obj("ParkFinishMenu", null, false);
        g.yildiz = Enumerable.Range(1, 3).Select(s => Add<Image>("Yildiz" + s, g.parkFinishMenu)).ToArray();
        g.parkKazanilanPara = Add<Text>("ParkKazanilanPara", g.parkFinishMenu);
        g.parkKalanZaman = Add<Text>("ParkKalanZaman", g.parkFinishMenu);
        Obj("NextLevel", g.parkFinishMenu);
        g.carpiMoneyButton = Obj("CarpiMoneyButton", g.parkFinishMenu);
        g.parkingYesil = Enumerable.Range(1, 3).Select(s => Obj("ParkingYesil" + s)).ToArray();
        g.ucIkiBirGo = Add<Text>("UcIkiBirGo");
        g.geriSayim = Add<AudioSource>("GeriSayim");

        Obj("ArabaUretmeNoktasi").transform.position = new Vector3(0, 0, -20);
        Add<RCCCarCamera>("MainCamera", null, true, "MainCamera");
        Add<Text>("KMH");
        Add<Image>("DamageCarImage").color = Color.green;
        Add<AudioSource>("StreetSound");
        for (int t = 1; t <= 2; t++)
        {
            // Both traffic cars carry the TrafficCar tag, and the host's hit command takes the
            // first active one. Unlike the player cars, each traffic car gets a Material of its
            // own rather than a shared one.
            RakipCar rakip = Add<RakipCar>("TrafficCar" + t, null, true, "TrafficCar");
            rakip.materials = rakip.gameObject.AddComponent<MeshRenderer>();
            rakip.materials.material = new Material();
            rakip.colors = palette;
        }
        Add<AdmobYukle>("AdmobYukle");
    }
}
