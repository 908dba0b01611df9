/*
 * Plays the host's part, as Unity would: registers the scenes the run passes through (0 main menu,
 * 2 park levels, 4 game), makes in code only the objects their scripts look up or bind, and plays
 * park level 1 from the main menu as a player would, calling what the buttons call and, in place
 * of physics, driving the car onto the finish. Its own lines start with "> ".
 */
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main is the entry point. MainMenu, ParkLevels and Game are only registered as makers, and Host
/// runs one of them when that scene's load is pending.
/// </summary>
public static class Example
{
    /// <summary>
    /// One GameValues asset, shared through _GameValues by the showroom controller and the game
    /// controller. A scene load destroys only GameObjects, so this asset and what Main sets on it
    /// last across every load.
    /// </summary>
    static readonly GameValues values = ScriptableObject.CreateInstance<GameValues>();
    /// <summary>
    /// The scene makers set these fields, and each new load of a scene overwrites them with its
    /// fresh objects. Until a Host.Frame has made the scene, they stay null.
    /// </summary>
    static Menu menu;
    static MainMenuUIController showroom;
    static Level_Park levelOne;
    static GameController game;
    static GameManager park;
    static button_ic controls;
    static GameObject car;

    /// <summary>
    /// Made during a scene load, the object is not woken at once. Host wakes the scene's root
    /// objects, with their children, only after the maker returns.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Starts inactive, so Host neither wakes nor updates it or its children until a script
    /// activates it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent = null) { var go = Go(name, parent); go.SetActive(false); return go; }
    static T On<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
    /// <summary>
    /// Makes a fresh object for the component, where the overload above adds it to an object that
    /// already exists.
    /// </summary>
    static T On<T>(string name, GameObject parent = null) where T : Component { return On<T>(Go(name, parent)); }

    /// <summary>
    /// Four unparented objects whose names end in 0 to 3. Gos("j_0"), for example, gives j_00,
    /// j_01, j_02 and j_03.
    /// </summary>
    static GameObject[] Gos(string name)
    {
        var gos = new GameObject[4];
        for (int i = 0; i < 4; i++)
            gos[i] = Go(name + i);
        return gos;
    }

    /// <summary>
    /// The cast only succeeds because each object is made with a RectTransform in place of a plain
    /// Transform.
    /// </summary>
    static RectTransform[] Rects(string name, GameObject parent)
    {
        var rects = new RectTransform[4];
        for (int i = 0; i < 4; i++)
            (rects[i] = (RectTransform)new GameObject(name + i, typeof(RectTransform)).transform).parent = parent.transform;
        return rects;
    }

    static void Say(string line) { System.Console.WriteLine("> " + line); }

    public static void Main()
    {
        // Set before any scene exists, so whatever a script reads from the shared asset is already
        // in place.
        values.DefaultMoney = 1000;
        values.CarPrices = new[] { 0, 0, 5000 };
        values.WheelPrices = new[] { 0, 300 };
        values.CarsDefaultColors = new[] { new Color(1, 0, 0) };
        values.ParkOdulPara = new[] { new OdulParaMiktar { Max = 100, Min = 10 }, new OdulParaMiktar { Max = 150, Min = 15 } };
        // Two times give ParkLevels two buttons, named 1 and 2.
        values.ParkBolumZamanlari = new[] { 60f, 75f };
        // Only registers the index, the name and the maker. No scene exists until a load and a
        // frame.
        Host.Scene(0, "MainMenu", MainMenu);
        Host.Scene(2, "ParkLevels", ParkLevels);
        Host.Scene(4, "Game", Game);

        // Only marks scene 0 as pending. The next Host.Frame destroys the old roots, runs MainMenu
        // and wakes its objects, then runs Start, FixedUpdate and Update.
        SceneManager.LoadScene(0);
        Host.Frame();
        // Read after that frame, when showroom points at the new scene's controller. int.Parse
        // throws unless the text is a plain whole number.
        int money = int.Parse(showroom.MoneyText.text);
        Say("Main menu: money " + money);
        menu.Play();
        // A one-second frame: at timeScale 1, Time.deltaTime is 1, so a WaitForSeconds of up to a
        // second runs out in it.
        Host.Frame(1);
        menu.Parking();
        // Any load that Parking asks for happens in this frame. levelOne stays null until scene 2
        // has been made.
        Host.Frame();
        levelOne.Bas();
        Say("Level chosen: " + levelOne.name + " (index " + Level_Park.selectedLeveL_park + ")");
        // controls, car, game and park point at scene 4's objects only after the frame that makes
        // it.
        Host.Frame();

        controls.Gaz();
        var body = car.GetComponent<Rigidbody>();
        // With the prefab's finish at (10,0,20), to is (10,0,20) and the velocity below becomes
        // (1,0,2).
        Vector3 to = GameObject.Find("finish").transform.position;
        body.velocity = to * 0.1f;
        // Stands in for physics. Frame i puts the car at velocity × i × 0.5, so it moves (0.5,0,1)
        // per half-second frame. At i = 19 it sits on (9.5,0,19), just short of the finish, after
        // 9.5 s of game time.
        for (int i = 1; i < 20; i++)
        {
            car.transform.position = body.velocity * (i * 0.5f);
            Host.Frame(0.5f);
        }
        Say("Driving: timer bar " + park.time.fillAmount.ToString("0.00"));
        // Set exactly on the finish and at rest, as physics would leave a parked car.
        car.transform.position = to;
        body.velocity = Vector3.zero;
        // At most 60 default frames, one second of game time at timeScale 1. The loop stops as
        // soon as the panel is active, and can end with it still hidden.
        for (int i = 0; i < 60 && !park.Levelfinish.activeSelf; i++)
            Host.Frame();
        Say("Parked: level finished panel " + (park.Levelfinish.activeSelf ? "shown" : "hidden"));
        Say("Stars stored for level 1 (p_0): " + PlayerPrefs.GetInt("p_0"));
        Say("Reward (MoneyPark): " + game.MoneyPark.text);

        // The next frame remakes scene 0, so showroom is then a new controller reading the same
        // shared values.
        park.Menu();
        Host.Frame();
        Say("Main menu again: money " + showroom.MoneyText.text + " (" + money + " + " + game.MoneyPark.text + ")");
    }

    /// <summary>Scene 0: the main menu and the car showroom.</summary>
    static void MainMenu()
    {
        // The whole menu UI hangs under this root, so the load wakes it as one tree.
        var ui = Go("Canvas");
        menu = On<Menu>("Menu", ui);
        menu.ana_menu = Go("ana_menu", ui);
        menu.modes = Go("modes", ui);
        menu.garage = Go("garage", ui);
        menu.settings = Go("settings", ui);
        // Stays inactive until a script shows it.
        menu.loading = Hidden("loading", ui);
        menu.kutu_ = Go("kutu_", menu.settings);
        // Four RectTransforms, kutu0 to kutu3, under settings.
        menu.kutu = Rects("kutu", menu.settings);
        menu.j_0 = Gos("j_0");
        menu.j_1 = Gos("j_1");
        menu.j_2 = Gos("j_2");
        menu.j_3 = Gos("j_3");
        // The five j_ sets each hold four loose objects, running from j_00–j_03 to j_40–j_43.
        menu.j_4 = Gos("j_4");
        menu.spoyler = Gos("spoyler");
        menu.mat = new Material();
        menu.mat2 = new Material();
        menu.mat3 = new Material();
        menu.slid_left = On<Slider>("slid_left", menu.settings);
        menu.slid_right = On<Slider>("slid_right", menu.settings);
        menu.sound = On<Slider>("sound", menu.settings);
        menu.plakaText = On<TextMesh>("plaka");
        // Four wheel colliders, each on its own object and not under any car.
        menu.wheelCol = new[] { On<WheelCollider>("FL"), On<WheelCollider>("FR"), On<WheelCollider>("RL"), On<WheelCollider>("RR") };

        // The showroom's car list has a single object, Car_0, carrying a CarPartManager with its
        // own body material.
        var cars = On<MainMenuController>("Showroom");
        cars._GameValues = values;
        cars.Cars = new[] { Go("Car_0") };
        On<CarPartManager>(cars.Cars[0]).BodyMaterial = new Material();
        showroom = On<MainMenuUIController>("ShowroomUI", ui);
        // Through this link the UI reaches the controller and, through it, the shared values.
        showroom._MainMenuController = cars;
        showroom.lockCar = Hidden("lockCar", ui);
        showroom.CarPriceText = On<Text>("CarPrice", ui);
        showroom.MoneyText = On<Text>("Money", ui);
        showroom.BuyPanelRoot = Hidden("BuyPanel", ui);
        showroom.NotEnoughMoneyPanel = Hidden("NotEnoughMoney", ui);
        // The four control images sit under settings, beside the three sliders.
        showroom.R_WheelController = On<Image>("R_Wheel", menu.settings);
        showroom.L_WheelController = On<Image>("L_Wheel", menu.settings);
        showroom.ArrowController = On<Image>("Arrows", menu.settings);
        showroom.TiltController = On<Image>("Tilt", menu.settings);
        showroom._ColorPicker = On<uGUIColorPicker.ColorPicker>("ColorPicker", ui);
    }

    /// <summary>Scene 2: the park level buttons with their stars.</summary>
    static void ParkLevels()
    {
        // One inactive loading object shared by every button.
        var loading = Hidden("loading");
        // The same four sprites serve every LevelStar.
        var starTex = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        // With the two times set in Main, i runs 1 to 2, and each button is named by its number.
        for (int i = 1; i <= values.ParkBolumZamanlari.Length; i++)
        {
            var button = On<Level_Park>(i + "");
            button.loading = loading;
            // Main presses this first button.
            if (i == 1)
                levelOne = button;
            // The stars child carries both an Image and a LevelStar on the one object.
            var stars = Go("stars", button.gameObject);
            On<Image>(stars);
            On<LevelStar>(stars).starTex = starTex;
        }
    }

    /// <summary>Scene 4: the game scene, with one park level.</summary>
    static void Game()
    {
        var ui = Go("Canvas");
        var control = Go("Control", ui);
        // button_ic sits on the Control object, which it is also handed as control.
        controls = On<button_ic>(control);
        controls.control = control;
        controls.steer_left = Go("steer_left", control);
        controls.steer_right = Go("steer_right", control);
        controls.tilt = Go("tilt", control);
        controls.ok = Go("ok", control);
        On<ok_kontrol>(controls.ok);
        // D and R differ only in these tags.
        Go("D", control).tag = "vitesd";
        Go("R", control).tag = "vitesr";

        // The one car, tagged Player, with a Rigidbody whose velocity Main sets and the EVP
        // components.
        car = Go("Car_0");
        car.tag = "Player";
        On<CarPartManager>(car).BodyMaterial = new Material();
        On<Rigidbody>(car);
        On<CollisionDetect>(car);
        On<VehicleController>(car);
        On<VehicleDamage>(car);
        Go("DriverFrontPos", car);

        game = On<GameController>("GameController");
        game._GameValues = values;
        // game.Cars holds this same car object.
        game.Cars = new[] { car };
        game.MoneyPark = On<Text>("MoneyPark", ui);
        game._VehicleManager = On<VehicleManager>("VehicleManager");
        game._VehicleCameraController = On<VehicleCameraController>("Camera");
        game._TSTrafficSpawner = On<TSTrafficSpawner>("Spawner");

        // Under this manager the finish and game-over panels and the three stars all start hidden.
        var manager = Go("gameManager_park");
        park = On<GameManager>(manager);
        park.Gameover = Hidden("Gameover", manager);
        park.Levelfinish = Hidden("Levelfinish", manager);
        park.stars = new[] { Hidden("Star1", manager), Hidden("Star2", manager), Hidden("Star3", manager) };
        // The same Control object as controls, shared with the manager.
        park.Control = control;
        // The Time image sits on a TimeBar under the canvas. Main reads its fillAmount while
        // driving.
        park.time = On<Image>("Time", Go("TimeBar", ui));
        // Whenever park invokes LevelFinishListeners, game.Event_LevelFinished runs.
        park.LevelFinishListeners.AddListener(game.Event_LevelFinished);

        // Only gameManager_park carries a GameManager. The other three are bare objects.
        var levels = On<level_secimi>("level_secimi");
        levels.gameManager_park = manager;
        levels.gameManager_career = Go("gameManager_career");
        levels.gameManager_cp = Go("gameManager_cp");
        levels.gameManager_free = Go("gameManager_free");
        levels.spawner = game._TSTrafficSpawner.gameObject;
        // Taken out of the scene, so no Awake, Start or Update runs on it or its children.
        levels.map_park = Host.Prefab(Go("map_park"));
        var level = Go("Park_1");
        // The position Main drives the car to.
        Go("finish", level).transform.position = new Vector3(10, 0, 20);
        On<DestroyPin>("Pin", level).timer = 45;
        // Prefab is called after the finish and pin are added, so they leave the scene with
        // Park_1. An object parented later would stay in the scene.
        levels.lvl_park = new[] { Host.Prefab(level) };
    }
}
