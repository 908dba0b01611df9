/*
 * Drives a game scene through its on-screen controls. Game resets the static level selection, free
 * mode and wheel angle, stores a control scheme under "control" and loads a fresh GameScene. Step
 * then advances the host clock and checks steer.wheelAngle to three decimals. The tests check
 * which buttons each scheme shows, how tilt, wheel drags and the left and right buttons move the
 * angle, how pedal and gear buttons set the input values, and how the brake lamps and turn signals
 * behave.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using In = EVP.VehicleStandardInput;

public class ControlTests : World
{
    GameScene s;

    void Game(int control = 0)
    {
        // These are static fields, so they keep their values across scene loads and tests and must
        // be reset before each Load.
        Level_Park.selectedLeveL_park = 0;
        Level_Cp.selectedLeveL_cp = Level_Career.selectedLeveL_career = -1;
        Menu.free = false;
        steer.wheelAngle = 0;
        PlayerPrefs.SetInt("control", control);
        Load(() => s = new GameScene().Make());
    }

    static void Step(float seconds, float angle)
    {
        Host.Frame(seconds);
        Assert.Equal(angle, steer.wheelAngle, 3);
    }

    [Fact]
    public void Driving_ControlsSteerAndPedalsSetTheInputs()
    {
        foreach (int c in new[] { 1, 3, 0, 2 })
        {
            Game(c);
            var b = s.Buttons;
            // Scheme c leaves only the c-th of steer_left, steer_right, ok and tilt active; scheme
            // 3, for example, shows only tilt.
            Assert.Equal(new[] { 0, 1, 2, 3 }.Select(i => i == c), new[] { b.steer_left, b.steer_right, b.ok, b.tilt }.Select(g => g.activeSelf));
            if (c == 3)
            {
                Input.acceleration = new Vector3(0.3f, 0, 0);
                Step(0.1f, -150);
            }
            if (c == 0)
            {
                var w = b.steer_left.GetComponent<steer>();
                w.transform.position = new Vector3(100, 100, 0);
                PointerEventData P(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
                w.OnPointerDown(P(200, 100));
                w.OnBeginDrag(P(200, 100));
                // The wheel is centred at (100, 100) and the drag starts due east at (200, 100).
                // Each quarter turn anticlockwise adds 90 and turning back subtracts it, so the
                // angle accumulates past 360. The last step would reach 540 but stops at 500.
                foreach (var (x, y, a) in new[] { (100, 200, 90), (0, 100, 180), (100, 0, 270), (0, 100, 180), (100, 0, 270), (200, 100, 360), (100, 200, 450), (0, 100, 500) })
                {
                    w.OnDrag(P(x, y));
                    Assert.Equal(a, steer.wheelAngle, 3);
                }
                Step(0.1f, 500);
                // The transform's z angle is the wheel angle wrapped into 0..360: 500 % 360 = 140.
                Assert.Equal(140, w.transform.eulerAngles.z, 3);
                w.OnPointerUp(P(0, 100));
                // Released, the wheel returns at 900 degrees a second: 500 - 450 = 50 after half a
                // second, and it stops at 0 rather than overshooting.
                Step(0.5f, 50);
                Step(0.5f, 0);
                Assert.Equal(0, w.transform.eulerAngles.z);
                // Dragging from east to south is a clockwise quarter turn, -90. After release,
                // 0.05 s at 900 per second brings it back to -45.
                w.OnBeginDrag(P(200, 100));
                w.OnDrag(P(100, 0));
                w.OnPointerUp(P(100, 0));
                Step(0.05f, -45);
                // Pressing the wheel again holds it, so the angle stays at -45 through the next
                // frame.
                w.OnPointerDown(P(100, 0));
                Step(0.05f, -45);
            }
        }

        var u = s.Buttons;
        // Holding the left button turns at 900 per second, reaching 450 after 0.5 s and capping at
        // 500. Releasing it returns the angle the same way: 500 - 225 = 275 after 0.25 s.
        u.Sol();
        Step(0.5f, 450);
        Step(0.5f, 500);
        u.Sol_Cek();
        Step(0.25f, 275);
        Step(0.5f, 0);
        u.Sag();
        Step(1, -500);
        u.Sag_Cek();
        Step(1, 0);

        u.Gaz();
        Assert.Equal((1, 0), (In.gaz, In.fren));
        u.Gaz_Cek();
        // After Vites_D, vites_d is hidden and vites_r shown, and the Gaz button now sets fren
        // instead of gaz until Vites_R is chosen.
        u.Vites_D();
        Assert.False(u.vites_d.activeSelf || !u.vites_r.activeSelf);
        u.Gaz();
        Assert.Equal((0, 1), (In.gaz, In.fren));
        u.Gaz_Cek();
        Assert.Equal((0, 0), (In.gaz, In.fren));
        u.Vites_R();
        u.Gaz();
        Assert.Equal((1, 0), (In.gaz, In.fren));
        u.Fren();
        u.El_Fren();
        // The brake and hand-brake values and the stop indicator are checked only after a frame
        // has run.
        Host.Frame();
        Assert.Equal((1f, 1f, true), (In.brake, In.elFreni, u.stop.activeSelf));
        u.Fren_Cek();
        u.El_Fren_Cek();
        Host.Frame();
        Assert.Equal((0f, 0f, false), (In.brake, In.elFreni, u.stop.activeSelf));
    }

    [Fact]
    public void Lights_BrakeLampsAndBlinkingSignals()
    {
        Game();
        var g = s.Game;
        var car = s.Cars[0].GetComponent<CarPartManager>();
        GameObject brake = car.FrenLambalari[0], left = car.SolSinyalLambalari[0], right = car.SagSinyalLambalari[0];
        g.Event_FreneBasildi();
        Assert.True(brake.activeSelf);
        g.Event_FrendenCekildi();
        Assert.False(brake.activeSelf);

        g.Event_SinyalSolToggle();
        // The left lamp is on at 0 and 0.5 s, off at 1 and 1.5 s, and on again at 2 s, which fits
        // one second on and one second off.
        foreach (bool on in new[] { true, true, false, false, true })
        {
            Assert.Equal(on, left.activeSelf);
            Host.Frame(0.5f);
        }
        Assert.Equal(g.SinyalButonActiveColor, g.SolSinyalResimleri[0].color);
        // Turning on the right signal while the left one blinks switches the left lamp off and
        // swaps the button colours.
        g.Event_SinyalSagToggle();
        Assert.Equal((false, true), (left.activeSelf, right.activeSelf));
        Assert.Equal((g.SinyalButonDefaultColor, g.SinyalButonActiveColor), (g.SolSinyalResimleri[0].color, g.SagSinyalResimleri[0].color));
        // A second right toggle turns that signal off, and it stays dark with the default colour
        // over the next 1.5 seconds.
        g.Event_SinyalSagToggle();
        Frames(3, 0.5f);
        Assert.Equal((false, false, g.SinyalButonDefaultColor), (left.activeSelf, right.activeSelf, g.SagSinyalResimleri[0].color));
    }
}
