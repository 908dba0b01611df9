/*
 * Tests the driving scene started in park mode. It checks how the car, wheels, colour, map, level,
 * camera and vehicle list are set up from saved choices, then how the park timer, finish check,
 * stars, crashes and end buttons behave. Park builds a fresh scene for level 0 with the other
 * modes switched off, and At places the first car near the finish at a given speed for one frame.
 * Time moves in half-second frames, so the timer values below follow from frame counts.
 */
using System;
using EVP;
using UnityEngine;
using Xunit;
using static EVP.VehicleStandardInput;

public class StartTests : World
{
    static GameScene Park(Action<GameScene> edit = null)
    {
        // Park level 0 is chosen, and the career and cp selections are set to -1.
        Level_Park.selectedLeveL_park = 0;
        Level_Cp.selectedLeveL_cp = Level_Career.selectedLeveL_career = -1;
        Menu.free = false;
        GameScene s = null;
        // edit runs inside the load, so its changes reach the components before they wake.
        Load(() => { s = new GameScene().Make(); edit?.Invoke(s); });
        return s;
    }

    static void At(GameScene s, float off, float speed = 0)
    {
        s.Cars[0].GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
        // The car is offset from the finish by off along x and by -off along z, so an off of 0
        // puts it exactly on the finish.
        s.Cars[0].transform.position = GameObject.Find("finish").transform.position + new Vector3(off, 0, -off);
        Host.Frame();
    }

    [Fact]
    public void Start_CarLevelCameraVehiclesTraffic()
    {
        PlayerPrefs.SetInt(GameStorage.KEY_SELECTED_CAR, 1);
        PlayerPrefs.SetInt(string.Format(GameStorage.KEY_WHEEL_SELECTED, 1), 1);
        new GameStorage().SetCarColor(1, Color.green);
        var s = Park();
        GameObject[] c = s.Cars;
        var p = c[1].GetComponent<CarPartManager>();
        Assert.True(c[1].activeSelf && !c[0].activeSelf && p.Wheel_FL.Parts[1].activeSelf && !p.Wheel_FL.Parts[0].activeSelf);
        Assert.Equal(Color.green, p.BodyMaterial.GetColor("_DiffuseColor"));
        Assert.True(GameObject.Find("map_park(Clone)") && GameObject.Find("ParkLevel(Clone)") && s.Park.gameObject.activeSelf);
        Assert.False(s.Spawner.gameObject.activeSelf || s.Career.gameObject.activeSelf || s.Cp.gameObject.activeSelf || s.Free.gameObject.activeSelf);
        Assert.True(s.Camera.target == c[1].transform && s.Camera.attachTo.attachTarget == c[1].transform.Find("DriverFrontPos"));
        Assert.Equal(new[] { c[0].GetComponent<VehicleController>(), c[1].GetComponent<VehicleController>() }, s.Vehicles.vehicles);
        Assert.Equal(1, s.Vehicles.defaultVehicle);

        TSMainManager traffic = null;
        // With a traffic manager present, the spawner is enabled, initialised and linked to it;
        // without one it stays off.
        s = Park(_ => traffic = Add<TSMainManager>());
        Assert.True(s.Spawner.gameObject.activeSelf && s.Spawner.initialized && s.Spawner.manager == traffic);
    }

    [Fact]
    public void Park_StoppedAtFinishStoresStarsAndPays()
    {
        var s = Park();
        s.Buttons.Gaz();
        // These static input fields are set here so the test can check that finishing clears them
        // back to 0.
        fren = elFreni = steer.wheelAngle = 1;
        // 20 frames of 0.5 s make 10 s, so against a 60 s limit the bar reads 50/60.
        Frames(20, 0.5f);
        Assert.Equal(50f / 60, s.Park.time.fillAmount, 2);
        // Nothing happens at a 0.9 offset, and nothing happens at 0.7 while the car still moves at
        // 1; only a stop at 0.7 finishes the level.
        At(s, 0.9f);
        At(s, 0.7f, 1);
        Assert.False(s.Park.Levelfinish.activeSelf);
        At(s, 0.7f);
        Assert.True(s.Park.Levelfinish.activeSelf && s.Park.stars[2].activeSelf && !s.Control.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("p_0"));
        Assert.Equal(0, gaz + fren + elFreni + steer.wheelAngle);
        Assert.Equal("100", s.Game.MoneyPark.text);
    }

    [Fact]
    public void Park_TimerElsePinElse90()
    {
        foreach (float t in new[] { 45f, 90 })
        {
            var s = Park(x =>
            {
                // With no time table, the limit comes from the level: 45 s when the Pin child is
                // active, 90 s otherwise. 18 frames make 9 s, so the bar reads 0.8 or 0.9.
                x.Game._GameValues.ParkBolumZamanlari = new float[0];
                x.ParkLevel.transform.Find("Pin").gameObject.SetActive(t < 90);
            });
            Frames(18, 0.5f);
            Assert.Equal(1 - 9 / t, s.Park.time.fillAmount, 2);
        }
    }

    [Fact]
    public void Park_StarsByTimeLeftKeepTheBest()
    {
        // Time left out of 60 s sets the stars: 5 s gives 1 star, 7 s and 19 s give 2, and 21 s
        // gives 3. The last run earns 1 star, but the stored 3 is kept because PlayerPrefs carry
        // over between runs.
        foreach (var (seconds, stars, kept) in new[] { (55, 1, 1), (53, 2, 2), (41, 2, 2), (39, 3, 3), (55, 1, 3) })
        {
            var s = Park();
            Frames(seconds * 2, 0.5f);
            At(s, 0);
            Assert.True(PlayerPrefs.GetInt("p_0") == kept && s.Park.stars[stars - 1].activeSelf);
        }
    }

    [Fact]
    public void Park_CrashOrEmptyBarIsGameOver()
    {
        foreach (string tag in new[] { "Untagged", "engel", "TrafficCar", "" })
        {
            var s = Park();
            int over = 0;
            s.Park.LevelGameOverEventListeners.AddListener(_ => over++);
            // 122 frames make 61 s, past the 60 s limit, so the bar empties before the collision;
            // one game-over event is counted, with the reason Time Is Up.
            if (tag == "")
                Frames(122, 0.5f);
            // An untagged object does not end the level, while the engel and TrafficCar tags end
            // it with the reason Crashed.
            s.Cars[0].SendMessage("OnCollisionEnter", new Collision(Go("hit", null, tag)));
            Frames(2);
            Assert.Equal(tag == "Untagged" ? 0 : 1, over);
            Assert.Equal(over > 0, s.Park.Gameover.activeSelf);
            Assert.Equal(over == 0 ? null : tag == "" ? "Time Is Up" : "Crashed", s.Park.reason.text);
        }
    }

    [Fact]
    public void Park_EndButtonsLoadScenes()
    {
        var m = Park().Park;
        void Loads(int scene, Action press) { press(); Assert.Equal(scene, Scene()); }
        // Restart reloads scene 9, the scene that Load registered for the test.
        Loads(9, m.Restart);
        Loads(0, m.Menu);
        Loads(2, m.LevelSelect);
        Level_Park.selectedLeveL_park = 5;
        Loads(2, m.NextLevel);
        Assert.Equal(6, Level_Park.selectedLeveL_park);
        // From level 39, NextLevel loads the menu scene 0 instead of level select.
        Level_Park.selectedLeveL_park = 39;
        Loads(0, m.NextLevel);
    }
}
