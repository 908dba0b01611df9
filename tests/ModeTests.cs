/*
 * Plays each game mode on the scene GameScene builds: career start, finish and failure reasons,
 * the checkpoint timer, time pickups and markers, free mode's timed end, pausing through the
 * in-game back button, and reset and repair of the selected car. Play sets the static level
 * choices and Menu.free before Load, so the freshly built scene starts in the chosen mode; -1
 * marks a mode as not chosen. Send, Frames and Host.Frame move time on so frame-driven scripts
 * react before the asserts.
 */
using EVP;
using UnityEngine;
using Xunit;

public class ModeTests : World
{
    /// <summary>
    /// Replaced by each Play call, so a test that plays again works on fresh objects.
    /// </summary>
    GameScene s;

    void Play(int cp = -1, int career = -1, bool free = false)
    {
        Level_Park.selectedLeveL_park = -1;
        Level_Cp.selectedLeveL_cp = cp;
        Level_Career.selectedLeveL_career = career;
        Menu.free = free;
        Load(() => s = new GameScene().Make());
    }

    /// <summary>
    /// The object's name and tag are both the given tag, and its Collider is what gets passed to
    /// trigger handlers.
    /// </summary>
    static Collider Col(string tag) { return Go(tag, null, tag).AddComponent<Collider>(); }

    /// <summary>
    /// Runs one frame after the message so effects applied in Update are visible.
    /// </summary>
    static void Send(GameObject go, string message, object arg) { go.SendMessage(message, arg); Host.Frame(); }

    static void At(GameObject go, float x, float z, float rot)
    {
        Assert.Equal(new Vector3(x, 0, z), go.transform.position);
        Assert.Equal(rot, go.transform.eulerAngles.y);
    }

    [Fact]
    public void Career_StartsAtCarPositionFinishesAndFails()
    {
        Play(career: 0);
        At(s.Cars[0], 5, 5, 90);
        // Career level 0 clones map_1 and not map_0.
        Assert.True(GameObject.Find("map_1(Clone)") && !GameObject.Find("map_0(Clone)"));
        s.Cars[0].transform.position = new Vector3(50.5f, 0, 59.5f);
        Host.Frame();
        Assert.True(s.Career.Levelfinish.activeSelf);
        // Finishing stores 1 under career_0, the career_ key family that Locks checks in
        // LevelSelectTests.
        Assert.Equal(1, PlayerPrefs.GetInt("career_0"));

        // Three fail paths, each on a fresh load: a Player collider at the red light, a
        // fail-tagged trigger at WrongWay, and car 0 hitting an engel-tagged object.
        foreach (var (obj, tag, reason) in new[] { ("RedLight", "Player", "Red Light"), ("WrongWay", "fail", "Wrong Way"), ("Car_0", "engel", "Crashed") })
        {
            Play(career: 0);
            var go = GameObject.Find(obj);
            if (obj == "RedLight")
                Send(go, "OnTriggerEnter", Col("fail"));
            Assert.False(s.Career.Gameover.activeSelf);
            Send(go, obj == "Car_0" ? "OnCollisionEnter" : "OnTriggerEnter", obj == "Car_0" ? (object)new Collision(Go("wall", null, tag)) : Col(tag));
            Assert.True(s.Career.Gameover.activeSelf && !s.Control.activeSelf);
            Assert.Equal(reason, s.Career.reason.text);
        }
    }

    [Fact]
    public void Checkpoint_PassesMovesMarkerFinishesAndTimesOut()
    {
        Play(cp: 0);
        At(s.Cars[0], -5, 7, 0);
        var icon = GameObject.FindGameObjectWithTag("cp");
        var car = s.Cars[0].AddComponent<Collider>();
        Assert.Equal(new Vector3(0, 0, 30), icon.transform.position);
        // 15 seconds of the 30-second limit leave the bar half full.
        Frames(150, 0.1f);
        Assert.Equal(0.5f, s.Cp.time.fillAmount, 2);

        // The bar is named timeBar before AddTime starts; the fill checks below show AddTime
        // refilling this Image.
        s.Cp.time.name = "timeBar";
        // Seeded so AddTime's choice among its four positions repeats between runs.
        Random.InitState(1);
        var add = Add<AddTime>("AddTime");
        add.pos = new[] { Go("a").transform, Go("b").transform, Go("c").transform, Go("d").transform };
        for (int i = 0; i < 4; i++)
            add.pos[i].position = new Vector3(i, 0, 0);
        Host.Frame();
        var where = add.transform.position;
        Send(add.gameObject, "OnTriggerEnter", car);
        Assert.Equal(1f, s.Cp.time.fillAmount, 2);
        Assert.NotEqual(where, add.transform.position);
        // Three seconds after a refill the bar is at 0.9; entering again with no exit in between
        // leaves it there, so no second refill.
        Frames(10, 0.3f);
        Send(add.gameObject, "OnTriggerEnter", car);
        Assert.Equal(0.9f, s.Cp.time.fillAmount, 2);
        // Each exit followed by an enter counts as a fresh pickup: full bar and a new position,
        // eight times in a row.
        for (int i = 0; i < 8; i++)
        {
            where = add.transform.position;
            Send(add.gameObject, "OnTriggerExit", car);
            Send(add.gameObject, "OnTriggerEnter", car);
            Assert.Equal(1f, s.Cp.time.fillAmount, 2);
            Assert.NotEqual(where, add.transform.position);
        }

        for (int i = 1; i <= 3; i++)
        {
            Assert.False(s.Cp.finished.activeSelf);
            // Two enters before one exit count as a single pass, so three passes give "Collected
            // 3".
            Send(icon, "OnTriggerEnter", car);
            Send(icon, "OnTriggerEnter", car);
            Send(icon, "OnTriggerExit", car);
            // i % 3 * 10 gives 10, 20 then 0: the icon moves to pt1, pt2 and back to pt0.
            Assert.Equal(new Vector3(i % 3 * 10, 0, 30), icon.transform.position);
        }
        Assert.True(s.Cp.finished.activeSelf && !s.Control.activeSelf);
        Assert.Equal("Collected 3", s.Cp.collected.text);
        Assert.Equal(1, PlayerPrefs.GetInt("cp_0"));

        Play(cp: 0);
        // 31 one-second frames exceed the 30-second limit.
        Frames(31, 1);
        Assert.True(s.Cp.timeUp.activeSelf && !s.Cp.finished.activeSelf);
    }

    [Fact]
    public void Free_RandomSpawnNinetySecondsCrashesIgnored()
    {
        Random.InitState(3);
        Play(free: true);
        // Seed 3 makes the random free-mode spawn land at (-105, 0, 215) facing 180.
        At(s.Cars[0], -105, 215, 180);
        Assert.True(GameObject.Find("map_0(Clone)") && !s.Park.gameObject.activeSelf && !s.Career.gameObject.activeSelf && !s.Cp.gameObject.activeSelf);
        // An engel crash must not end free mode, unlike career.
        Send(s.Cars[0], "OnCollisionEnter", new Collision(Go("wall", null, "engel")));
        // Nothing ends by 88 seconds but the game is over by 91, so the free limit lies between.
        Frames(88, 1);
        Assert.False(CollisionDetect.gameOver || s.Free.Gameover.activeSelf);
        Frames(3, 1);
        Assert.True(s.Free.Gameover.activeSelf && !s.Control.activeSelf);
    }

    /// <summary>
    /// Wires the back button to every mode's panels, all pause fields sharing the one pauseObje,
    /// then presses it once.
    /// </summary>
    InGameBackButtonController Back()
    {
        var b = Add<InGameBackButtonController>();
        b.gameManagerPark = s.Park.gameObject;
        b.gameManagerCp = s.Cp.gameObject;
        b.gameManagerCareer = s.Career.gameObject;
        b.gameManagerFree = s.Free.gameObject;
        b.pausePark = b.pauseCp = b.pauseCareer = b.pauseFree = s.Buttons.pauseObje;
        b.completePark = s.Park.Levelfinish;
        b.completeCp = s.Cp.finished;
        b.completeCareer = s.Career.Levelfinish;
        b.gameOverPark = s.Park.Gameover;
        b.gameOverCp = s.Cp.timeUp;
        b.gameOverCareer = s.Career.Gameover;
        b.gameOverFree = s.Free.Gameover;
        b.btn_ic = s.Buttons;
        b.Event_BackButton();
        return b;
    }

    /// <summary>
    /// Paused means timeScale 0 with AudioListener paused; running means 1 and unpaused.
    /// </summary>
    static void Running(bool yes)
    {
        Assert.Equal(yes ? 1 : 0, Time.timeScale);
        Assert.Equal(yes, !AudioListener.pause);
    }

    [Fact]
    public void PauseStopsTimeSoundAndBarBackButtonContinuesOrLeaves()
    {
        Play(cp: 0);
        var b = Back();
        Running(false);
        Assert.True(s.Buttons.pauseObje.activeSelf && !s.Control.activeSelf);
        float fill = s.Cp.time.fillAmount;
        // 60 frames while paused leave the bar unchanged.
        Frames(60);
        Assert.Equal(fill, s.Cp.time.fillAmount);
        b.Event_BackButton();
        Running(true);
        Assert.True(!s.Buttons.pauseObje.activeSelf && s.Control.activeSelf);
        Frames(60);
        Assert.True(s.Cp.time.fillAmount < fill);

        // After Restart_Pause the scene index is 9 and time runs again.
        s.Buttons.Pause();
        s.Buttons.Restart_Pause();
        Running(true);
        Assert.Equal(9, Scene());
        // Once the checkpoint time has run out, or the career level is finished below, the back
        // button goes to scene 0 instead of pausing.
        Frames(31, 1);
        Back();
        Assert.Equal(0, Scene());

        Play(career: 0);
        s.Cars[0].transform.position = new Vector3(50, 0, 60);
        Host.Frame();
        Back();
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void ResetAndRepairReachTheActiveCar()
    {
        // Selected car 1 means reset and repair must act on Cars[1] and leave Cars[0]'s damage at
        // 5.
        PlayerPrefs.SetInt(GameStorage.KEY_SELECTED_CAR, 1);
        Play(cp: 0);
        var car = s.Cars[1];
        car.transform.rotation = Quaternion.Euler(30, 45, 10);
        car.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
        s.Cars[0].GetComponent<VehicleDamage>().damage = car.GetComponent<VehicleDamage>().damage = 5;
        s.Game.Event_Click_Reset();
        s.Game.Event_Click_Repair();
        // Reset puts the car at the checkpoint start (-5, 0, 7), keeps only its yaw of 45 and
        // zeroes its velocity.
        At(car, -5, 7, 45);
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, car.GetComponent<VehicleDamage>().damage);
        Assert.Equal(5, s.Cars[0].GetComponent<VehicleDamage>().damage);
    }
}
