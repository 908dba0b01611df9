/*
 * Builds, in code, the objects a gameplay scene needs: a canvas with control buttons, a
 * GameController holding two player cars, one manager object each for the park, career, checkpoint
 * and free modes, and a level_secimi wired to all of them plus one level prefab per mode. Make has
 * to run while a scene is loading, as the tests do by passing it to Load. It returns the same
 * instance so callers can reach every handle through its public fields. The park, career and
 * checkpoint managers each register GameController.Event_LevelFinished, so finishing a level in
 * those modes reaches the controller.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene 4's objects, made in code as the scene holds them: one level of each mode, level 0.</summary>
public class GameScene
{
    public GameController Game;
    public level_secimi Levels;
    /// <summary>
    /// Two slots, both filled by Make; the same array is handed to GameController.Cars, and
    /// ModeTests reaches Cars[1] after storing 1 under GameStorage.KEY_SELECTED_CAR.
    /// </summary>
    public GameObject[] Cars = new GameObject[2];
    public GameManager Park;
    public Career_menu Career;
    public checkpoint_menu Cp;
    public Free_menu Free;
    public button_ic Buttons;
    public GameObject Control;
    public TSTrafficSpawner Spawner;
    public VehicleManager Vehicles;
    public VehicleCameraController Camera;
    /// <summary>
    /// The source objects behind the per-mode level prefabs and the checkpoint icon prefab, kept so
    /// tests can inspect or find them.
    /// </summary>
    public GameObject ParkLevel, CareerLevel, CpLevel, CpIcon;

    /// <summary>
    /// Adds a component and returns it, so the wiring below can be written inline.
    /// </summary>
    static T On<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
    /// <summary>
    /// Delegates to World.Go; the tag matters where code looks objects up by it, such as Player for
    /// the cars and cp for the checkpoint icon.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, string tag = "Untagged") { return World.Go(name, parent, tag); }
    /// <summary>
    /// Creates the object already inactive, the starting state for panels like Gameover and
    /// Levelfinish that the mode scripts switch on later.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent) { var go = Go(name, parent); go.SetActive(false); return go; }
    /// <summary>
    /// Nests the Image one level down, e.g. "ParkTime" under "ParkTimeHolder" under the parent, and
    /// returns the inner Image.
    /// </summary>
    static Image Bar(string name, GameObject parent) { return On<Image>(Go(name, Go(name + "Holder", parent))); }

    /// <summary>
    /// One entry per per-level array, matching the single level 0 each mode gets; the 30-second
    /// checkpoint time is why ModeTests sees the bar half full after 15 seconds and time up after
    /// 31.
    /// </summary>
    static GameValues Values()
    {
        var v = ScriptableObject.CreateInstance<GameValues>();
        v.DefaultMoney = 1000;
        v.CarsDefaultColors = new[] { Color.white, new Color(1, 0, 0) };
        // The chained assignment points all three reward fields at the same one-element array.
        v.ParkOdulPara = v.CareerOdulPara = v.CheckpointOdulPara = new[] { new OdulParaMiktar { Max = 100, Min = 10 } };
        v.ParkBolumZamanlari = new[] { 60f };
        v.CheckPointBolumZamanlari = new[] { 30f };
        return v;
    }

    /// <summary>Makes the objects; call it while a scene is made.</summary>
    public GameScene Make()
    {
        // Control is the object the mode scripts switch off on game over or finish, as ModeTests
        // checks after every ending.
        var ui = Go("Canvas");
        Control = Go("Control", ui);
        Buttons = On<button_ic>(Control);
        Buttons.control = Control;
        Buttons.pauseObje = Hidden("Pause", ui);
        Buttons.stop = Hidden("Stop", Control);
        Buttons.steer_left = Go("steer_left", Control);
        On<steer>(Buttons.steer_left);
        Buttons.steer_right = Go("steer_right", Control);
        On<steer>(Buttons.steer_right);
        Buttons.ok = Go("ok", Control);
        On<ok_kontrol>(Buttons.ok);
        Buttons.tilt = Go("tilt", Control);
        On<tilt>(Buttons.tilt);
        // No field holds these two; they are set apart only by their names and the vitesd and
        // vitesr tags.
        Go("D", Control, "vitesd");
        Go("R", Control, "vitesr");

        Game = On<GameController>(Go("GameController"));
        Game._GameValues = Values();
        Game.MoneyPark = On<Text>(Go("MoneyPark", ui));
        Game.MoneyCareer = On<Text>(Go("MoneyCareer", ui));
        Game.MoneyCheckpoint = On<Text>(Go("MoneyCheckpoint", ui));
        Game.SolSinyalResimleri = new[] { On<Image>(Go("SolButton", ui)) };
        Game.SagSinyalResimleri = new[] { On<Image>(Go("SagButton", ui)) };
        // Each car gets the same component set and the Player tag, which the trigger scripts
        // compare against in ModeTests.
        for (int i = 0; i < 2; i++)
        {
            var car = Cars[i] = Go("Car_" + i, null, "Player");
            On<Rigidbody>(car);
            On<CollisionDetect>(car);
            On<VehicleController>(car);
            On<VehicleDamage>(car);
            Go("DriverFrontPos", car);
            var parts = On<CarPartManager>(car);
            // A fresh Material on each loop pass, so the two cars do not share one instance.
            parts.BodyMaterial = new Material();
            parts.FrenLambalari = new[] { Hidden("Fren", car) };
            parts.SolSinyalLambalari = new[] { Hidden("Sol", car) };
            parts.SagSinyalLambalari = new[] { Hidden("Sag", car) };
            parts.Wheel_FL = On<PartActivater>(Go("Wheel_FL", car));
            parts.Wheel_FL.Parts = new[] { Go("Rim0", car), Go("Rim1", car) };
        }
        Game.Cars = Cars;
        // Each assignment sets both the controller's field and this class's handle to the same
        // component.
        Game._VehicleManager = Vehicles = On<VehicleManager>(Go("VehicleManager"));
        Game._VehicleCameraController = Camera = On<VehicleCameraController>(Go("Camera"));
        Game._TSTrafficSpawner = Spawner = On<TSTrafficSpawner>(Go("Spawner"));

        var park = Go("gameManager_park");
        Park = On<GameManager>(park);
        Park.Gameover = Hidden("Gameover", park);
        Park.Levelfinish = Hidden("Levelfinish", park);
        Park.stars = new[] { Hidden("Star1", park), Hidden("Star2", park), Hidden("Star3", park) };
        Park.Control = Control;
        Park.time = Bar("ParkTime", park);
        Park.reason = On<Text>(Go("Reason", park));
        // Free_menu below gets no such listener, so only park, career and checkpoint finishes
        // reach GameController.
        Park.LevelFinishListeners.AddListener(Game.Event_LevelFinished);

        var career = Go("gameManager_career");
        Career = On<Career_menu>(career);
        Career.Gameover = Hidden("Gameover", career);
        Career.Levelfinish = Hidden("Levelfinish", career);
        Career.Control = Control;
        Career.reason = On<Text>(Go("Reason", career));
        // Career gets a plain timeObject instead of a Bar image, unlike park, checkpoint and free.
        Career.timeObject = Go("CareerTime", career);
        Career.LevelFinishListeners.AddListener(Game.Event_LevelFinished);

        var cp = Go("gameManager_cp");
        Cp = On<checkpoint_menu>(cp);
        Cp.timeUp = Hidden("TimeUp", cp);
        Cp.finished = Hidden("Finished", cp);
        Cp.time = Bar("CpTime", cp);
        Cp.collected = On<Text>(Go("Collected", cp));
        Cp.LevelFinishListeners.AddListener(Game.Event_LevelFinished);

        var free = Go("gameManager_free");
        Free = On<Free_menu>(free);
        Free.Gameover = Hidden("Gameover", free);
        Free.Control = Control;
        Free.time = Bar("FreeTime", free);

        // ModeTests shows that after loading only the chosen mode's manager stays active, and that
        // career clones map_1 while free clones map_0.
        Levels = On<level_secimi>(Go("level_secimi"));
        Levels.gameManager_park = park;
        Levels.gameManager_career = career;
        Levels.gameManager_cp = cp;
        Levels.gameManager_free = free;
        Levels.spawner = Spawner.gameObject;
        // Host.Prefab turns a scene object into a prefab; ModeTests later finds the copies by
        // names such as map_1(Clone).
        Levels.map_0 = Host.Prefab(Go("map_0"));
        Levels.map_1 = Host.Prefab(Go("map_1"));
        Levels.map_park = Host.Prefab(Go("map_park"));

        ParkLevel = Go("ParkLevel");
        Go("finish", ParkLevel).transform.position = new Vector3(10, 0, 20);
        On<DestroyPin>(Go("Pin", ParkLevel)).timer = 45;
        Levels.lvl_park = new[] { Host.Prefab(ParkLevel) };

        CareerLevel = Go("CareerLevel");
        // ModeTests moves car 0 to (50.5, 0, 59.5) and to (50, 0, 60), and both count as reaching
        // this finish.
        Go("finish", CareerLevel).transform.position = new Vector3(50, 0, 60);
        var start = On<CarPosition>(Go("Start", CareerLevel));
        // ModeTests expects car 0 at (5, 0, 5) with a yaw of 90 right after loading career level
        // 0.
        start.carPos = new Vector3(5, 0, 5);
        start.rot = 90;
        On<t_light_red>(Go("RedLight", CareerLevel));
        On<mission_failed>(Go("WrongWay", CareerLevel));
        Levels.lvl_career = new[] { Host.Prefab(CareerLevel) };

        CpLevel = Go("CpLevel");
        // The Checkpoint component sits on the level root itself; CarPos at (-5, 0, 7) is where
        // the checkpoint car starts.
        var points = On<Checkpoint>(CpLevel);
        points.carPos = Go("CarPos", CpLevel);
        points.carPos.transform.position = new Vector3(-5, 0, 7);
        points.pt = new[] { Go("pt0", CpLevel), Go("pt1", CpLevel), Go("pt2", CpLevel) };
        // Points at x = 0, 10 and 20 along z = 30; ModeTests sees the icon start at pt0 and return
        // to (0, 0, 30) after all three passes.
        for (int i = 0; i < 3; i++)
            points.pt[i].transform.position = new Vector3(i * 10, 0, 30);
        Levels.lvl_checkpoint = new[] { Host.Prefab(CpLevel) };
        // The cp tag is how ModeTests finds the spawned icon with FindGameObjectWithTag.
        CpIcon = Go("cp_icon", null, "cp");
        On<point>(CpIcon);
        Levels.cp_icon = Host.Prefab(CpIcon);
        return this;
    }
}
