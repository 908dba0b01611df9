/*
 * Tests small scene scripts one at a time: route arrows shown through OkManager's triggers, the
 * saved car look applied by Modifiye, the pedestrian animator and anti-roll bar, and
 * single-purpose helpers for colour, placement, pins, spinning, scene opening, the back key and
 * ads. Each test adds components to fresh objects, drives them with SendMessage and Host frames,
 * and checks active states, transforms, materials or the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : World
{
    /// <summary>
    /// Builds n objects named g, all inactive unless on is true.
    /// </summary>
    static GameObject[] Gos(int n, bool on = false)
    {
        return Enumerable.Range(0, n).Select(i => { var g = Go("g"); g.SetActive(on); return g; }).ToArray();
    }

    [Fact]
    public void RouteArrows_ShowWhilePlayerInsideThenTriggerGoes()
    {
        var m = Add<OkManager>();
        var arrows = new[] { m.sol = Go("sol"), m.sag = Go("sag"), m.ileri = Go("ileri"), m.yon_sign = Go("sign") };
        // Trigger i pairs with arrow i: sol, sag, ileri, then the sign.
        var triggers = new[] { Add<yon_sol>().gameObject, Add<yon_sag>().gameObject, Add<yon_ileri>().gameObject, Add<yon_sign>().gameObject };
        Collider car = Go("car", null, "Player").AddComponent<Collider>(), other = Add<Collider>();
        Host.Frame();
        for (int i = 0; i < 4; i++)
        {
            // A collider without the Player tag shows nothing.
            triggers[i].SendMessage("OnTriggerEnter", other);
            Host.Frame();
            Assert.False(arrows[i].activeSelf);
            triggers[i].SendMessage("OnTriggerEnter", car);
            // Another collider leaving while the car is inside must not hide the arrow.
            triggers[i].SendMessage("OnTriggerExit", other);
            Host.Frame();
            Assert.True(triggers[i] && arrows.Count(a => a.activeSelf) == 1 && arrows[i].activeSelf);
            triggers[i].SendMessage("OnTriggerExit", car);
            Host.Frame();
            // When the car leaves, the arrow hides and the trigger object is destroyed.
            Assert.True(!arrows[i].activeSelf && !triggers[i]);
        }
    }

    [Fact]
    public void SavedLook_PlateSuspensionSpoilerRimsColours()
    {
        PlayerPrefs.SetFloat("sus_on", 0.2f);
        PlayerPrefs.SetFloat("sus_arka", 0.1f);
        foreach (var (k, v) in new[] { ("spoyler", 1), ("jant", 2), ("renk", 2), ("renkCam", 2) })
            PlayerPrefs.SetInt(k, v);
        // The stored look: spoyler 1, jant 2, renk 2 and renkCam 2, with suspension 0.2 front and
        // 0.1 rear.
        var m = Add<Modifiye>();
        m.plaka = Add<TextMesh>();
        m.wc = Enumerable.Range(0, 4).Select(i => Add<WheelCollider>()).ToArray();
        m.spoyler = Gos(3);
        m.mat = new Material();
        m.mat2 = new Material();
        m.mat3 = new Material();
        // j_2 starts inactive and the other sets active, so the assert shows Modifiye turns on
        // only the jant 2 set and turns the rest off.
        var rims = new[] { m.j_0 = Gos(4, true), m.j_1 = Gos(4, true), m.j_2 = Gos(4), m.j_3 = Gos(4, true), m.j_4 = Gos(4, true) };
        Host.Frame();

        Assert.Equal("DEMO 34", m.plaka.text);
        Assert.Equal(new[] { 0.2f, 0.2f, 0.1f, 0.1f }, m.wc.Select(w => w.suspensionDistance));
        Assert.Equal(new[] { false, true, false }, m.spoyler.Select(g => g.activeSelf));
        Assert.Equal(new[] { 0, 0, 4, 0, 0 }, rims.Select(r => r.Count(g => g.activeSelf)));
        Assert.Equal((new Color(1, 0, 0), new Color(1, 0, 0)), (m.mat.GetColor("_DiffuseColor"), m.mat2.GetColor("_DiffuseColor")));
        Assert.Equal(new Color32(0, 0, 0, 150), (Color32)m.mat3.color);
    }

    [Fact]
    public void PedestrianFollowsTheAIAndAntiRollBarPushesWheels()
    {
        var p = Add<PedestrianController>();
        var body = p.gameObject.AddComponent<Rigidbody>();
        var anim = p.gameObject.AddComponent<Animator>();
        var ai = p.gameObject.AddComponent<TSTrafficAI>();
        var bar = Add<TSAntiRollBar>();
        bar.wheel1 = Add<TSSimpleCar_Wheel>();
        bar.wheel2 = Add<TSSimpleCar_Wheel>();
        bar.wheel1.compression = 0.3f;
        bar.wheel2.compression = 0.1f;
        Host.Frame();
        // A compression difference of 0.2 gives +1200 on the more compressed wheel and -1200 on
        // the other, a factor of 6000.
        Assert.Equal(1200, bar.wheel1.AntiRollBarForce, 2);
        Assert.Equal(-1200, bar.wheel2.AntiRollBarForce, 2);

        ai.OnUpdateAI(0.5f, 0.3f, 0.8f, false);
        Host.Frame();
        Assert.Equal(0.5f, anim.GetFloat("Speed"), 4);
        Assert.Equal(22.5f, anim.GetFloat("Direction"), 4);
        Assert.Equal(RigidbodyConstraints.FreezeRotation, body.constraints);
        // A negative first argument gives Speed 0, and the body's rotation stays frozen.
        ai.OnUpdateAI(-1, 1, 0.2f, false);
        Host.Frame();
        Assert.Equal((0f, -45f), (anim.GetFloat("Speed"), anim.GetFloat("Direction")));
    }

    [Fact]
    public void SmallScripts_ColourPlacePinSpinAndOpenScene()
    {
        var r = Add<Renderer>();
        r.materials = new[] { new Material() };
        var paint = r.gameObject.AddComponent<CarColor>();
        paint.carColor = new Color(1, 0, 0);
        // CarPosition moves this Player-tagged Car_0, not its own object, as the assert on car
        // shows.
        var car = Go("Car_0", null, "Player");
        var at = Add<CarPosition>();
        at.carPos = new Vector3(5, 0, 7);
        at.rot = 90;
        var pin = Add<DestroyPin>().gameObject;
        var spin = Add<Rotate>();
        spin.alt = Go("alt", spin.gameObject);
        Host.Frame(0.25f);
        Assert.Equal(paint.carColor, r.materials[0].color);
        // The new colour shows up over later frames, so CarColor keeps applying it after the first
        // frame.
        paint.carColor = new Color(0, 0, 1);
        Frames(4, 0.25f);
        Assert.Equal(paint.carColor, r.materials[0].color);
        Assert.Equal((5f, 7f, 90f), (car.transform.position.x, car.transform.position.z, car.transform.eulerAngles.y));
        // After 1.25 seconds in all, the spin reads 45 degrees of yaw.
        Assert.Equal(45, spin.transform.eulerAngles.y, 3);
        Assert.Equal(-0.6, spin.alt.transform.localPosition.y, 3);

        // A collider from an object without the Player tag leaves the pin; the car's collider
        // destroys it.
        pin.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.True(pin);
        pin.SendMessage("OnTriggerEnter", car.AddComponent<Collider>());
        Assert.False(pin);

        // openScene is given a scene name, and scene index 3 is loaded.
        Add<OpenLevel>().openScene("scene3");
        Assert.Equal(3, Scene());
    }

    [Fact]
    public void SmallScripts_BackKeyAndAds()
    {
        var back = Add<BackButtonControl>();
        back.operation = BackButtonControl.BackButtonOperation.CALL_LISTENERS;
        var panel = Go("panel");
        // With CALL_LISTENERS the back key runs this listener, which toggles the panel.
        back.BackButtonListeners.AddListener(() => back.ToggleActiveState(panel));
        Add<StartAppBackPlugin>();
        Add<Reklam_Yukle>();
        Host.Frame();
        // The two ad scripts log these StartApp calls during their first frame.
        Assert.Equal(new[] { "StartApp loadAd", "StartApp init", "StartApp loadAd" }, Logs);
        // Each press toggles the panel and neither quits; releasing the key afterwards does quit
        // and leaves the panel active.
        foreach (bool shown in new[] { false, true })
        {
            Host.Press(KeyCode.Escape);
            Host.Frame();
            Assert.Equal((shown, false), (panel.activeSelf, Host.Quitted));
        }
        Host.Release(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.Quitted && panel.activeSelf);
        Host.Quitted = false;
        // In QUIT mode a press quits without touching the panel.
        back.operation = BackButtonControl.BackButtonOperation.QUIT;
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.Quitted && panel.activeSelf);
    }
}
