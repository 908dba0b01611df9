/*
 * Tests the main Menu script: sliding panels, stored settings, the garage look, mode buttons,
 * external links and quitting. Open fills every instance field of Menu by reflection with a new
 * object of the field's type, so no test wires fields by hand. Buttons are then invoked by name
 * through SendMessage or by direct calls, and results are read from transforms, materials and
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    /// <summary>
    /// Arrays get four elements, five for a field named spoyler, each built recursively under the
    /// same name; a RectTransform field gets an object created with that component, a GameObject
    /// field the object itself, and any other type is added as a component.
    /// </summary>
    static object Make(Type t, string n)
    {
        if (t.IsArray)
        {
            var a = Array.CreateInstance(t.GetElementType(), n == "spoyler" ? 5 : 4);
            for (int i = 0; i < a.Length; i++)
                a.SetValue(Make(t.GetElementType(), n), i);
            return a;
        }
        // Material is not a component, so it is created directly.
        if (t == typeof(Material))
            return new Material();
        var g = new GameObject(n, t == typeof(RectTransform) ? new[] { t } : new Type[0]);
        return t == typeof(GameObject) ? g : t == typeof(RectTransform) ? g.transform : (object)g.AddComponent(t);
    }

    static Menu Open()
    {
        Menu m = null;
        Load(() =>
        {
            m = Add<Menu>();
            foreach (var f in typeof(Menu).GetFields())
                if (!f.IsStatic)
                    f.SetValue(m, Make(f.FieldType, f.Name));
            // Switched off up front so ModesShowLoadingAndLoadTheirScene can see a mode button
            // turn it on.
            m.loading.SetActive(false);
            for (int i = 0; i < 4; i++)
                m.kutu[i].localPosition = new Vector3(i * 100, 50, 0);
        });
        return m;
    }

    [Fact]
    public void PanelsSlideInOverOneSecondAndBack()
    {
        var m = Open();
        // An entry of three words names the open message, the panel field and the back prefix of a
        // panel sliding over ana_menu; a single word names a garage sub-panel whose field is
        // word_btn and which slides over garage.
        foreach (var s in "Play modes Modes,Garage garage Garage,Settings settings Settings,Renk,Jant,Spoyler,Cam,Suspansiyon,Plaka".Split(','))
        {
            var w = s.Split(' ');
            bool sub = w.Length == 1;
            GameObject panel = (GameObject)typeof(Menu).GetField(sub ? s + "_btn" : w[1]).GetValue(m), host = sub ? m.garage : m.ana_menu;
            panel.transform.localPosition = new Vector3(1000, 0, 0);
            host.transform.localPosition = Vector3.zero;
            m.gameObject.SendMessage(w[0]);
            // Half a second in, both are mid-slide; after the full second the panel rests at 0 and
            // the host at -1000.
            Host.Frame(0.5f);
            Assert.InRange(panel.transform.localPosition.x, 1, 999);
            Assert.InRange(host.transform.localPosition.x, -999, -1);
            Host.Frame(0.5f);
            Assert.Equal((0f, -1000f), (panel.transform.localPosition.x, host.transform.localPosition.x));
            // The back message is the third word plus _back (e.g. Modes_back) or, for sub-panels,
            // the word itself plus _back (e.g. Renk_back).
            m.gameObject.SendMessage((sub ? s : w[2]) + "_back");
            Host.Frame(1);
            Assert.Equal((1000f, 0f), (panel.transform.localPosition.x, host.transform.localPosition.x));
        }
    }

    [Fact]
    public void SettingsStorePrefsAndStartRestoresThem()
    {
        PlayerPrefs.SetInt("control", 2);
        var m = Open();
        Assert.Equal((0.15f, 0.15f, 0.5f), (m.slid_left.value, m.slid_right.value, m.sound.value));
        Host.Frame(1);
        Assert.Equal(new Vector3(200, 50, 0), m.kutu_.transform.localPosition);
        int c = 0;
        // Each control button stores its index 0 to 3 in the control pref, in this order.
        foreach (var b in new[] { "SteeringLeft", "SteeringRight", "Ok", "Tilt" })
        {
            m.gameObject.SendMessage(b);
            Assert.Equal(c++, PlayerPrefs.GetInt("control"));
        }
        m.sound.value = 0.3f;
        m.Slider_sound();
        m.plakaField.text = "AB 12";
        m.PlakaField();
        Assert.Equal((0.3f, "AB 12", "AB 12"), (PlayerPrefs.GetFloat("sound"), PlayerPrefs.GetString("plaka"), m.plakaText.text));
    }

    static void Only(GameObject[] set, params GameObject[][] others)
    {
        Assert.All(set, g => Assert.True(g.activeSelf));
        Assert.All(others, o => Assert.All(o, g => Assert.False(g.activeSelf)));
    }

    static void Look(Menu m, Color body, Color glass)
    {
        Assert.Equal((body, body, glass), (m.mat.GetColor("_DiffuseColor"), m.mat2.GetColor("_DiffuseColor"), m.mat3.GetColor("_Color")));
    }

    [Fact]
    public void GarageLookIsStoredAndRestored()
    {
        foreach (var (k, v) in new[] { ("renk", 2), ("jant", 3), ("spoyler", 1), ("renkCam", 2) })
            PlayerPrefs.SetInt(k, v);
        var m = Open();
        // renk 2 gives opaque red on both body materials, and renkCam 2 gives black glass at alpha
        // 150 on mat3's _Color.
        Look(m, new Color32(255, 0, 0, 255), new Color32(0, 0, 0, 150));
        Only(m.j_3, m.j_0, m.j_1, m.j_2, m.j_4);
        // spoyler 1 turns on only element 1 of the five spoiler objects.
        Assert.Equal(new[] { false, true, false, false, false }, Array.ConvertAll(m.spoyler, g => g.activeSelf));

        // Each call applies a choice and stores its number, which the last assert reads back from
        // renk, jant, spoyler and renkCam.
        m.R_5();
        m.J_1();
        m.S_4();
        m.Cam_6();
        m.slid_left.value = 0.2f;
        m.Slider_Left();
        m.slid_right.value = 0.1f;
        m.Slider_Right();
        Look(m, new Color32(255, 240, 0, 255), new Color32(0, 160, 140, 100));
        Only(m.j_1, m.j_0, m.j_2, m.j_3, m.j_4);
        Only(new[] { m.spoyler[4] }, m.spoyler[..4]);
        // The left slider sets the first two wheel colliders and the right slider the last two;
        // they are stored as sus_on and sus_arka.
        Assert.Equal(new[] { 0.2f, 0.2f, 0.1f, 0.1f }, Array.ConvertAll(m.wheelCol, w => w.suspensionDistance));
        Assert.Equal((5, 1, 4, 6, 0.2f, 0.1f), (PlayerPrefs.GetInt("renk"), PlayerPrefs.GetInt("jant"), PlayerPrefs.GetInt("spoyler"), PlayerPrefs.GetInt("renkCam"), PlayerPrefs.GetFloat("sus_on"), PlayerPrefs.GetFloat("sus_arka")));
    }

    [Fact]
    public void ModesShowLoadingAndLoadTheirScene()
    {
        // Each mode button pairs with a scene index; only Free sets Menu.free.
        foreach (var (b, scene) in new[] { ("Free", 4), ("Career", 3), ("Parking", 2), ("Checkpoint", 1) })
        {
            Menu.free = false;
            // Set to 5 so the reset to -1 on Open is visible.
            Level_Park.selectedLeveL_park = Level_Cp.selectedLeveL_cp = Level_Career.selectedLeveL_career = 5;
            var m = Open();
            Assert.Equal((-1, -1, -1), (Level_Park.selectedLeveL_park, Level_Cp.selectedLeveL_cp, Level_Career.selectedLeveL_career));
            m.gameObject.SendMessage(b);
            Assert.Equal((true, b == "Free"), (m.loading.activeSelf, Menu.free));
            Assert.Equal(scene, Scene());
        }
    }

    [Fact]
    public void LinksOpenTheirUrlsAndQuitQuits()
    {
        var m = Open();
        m.Facebook();
        m.youtube();
        m.More();
        Assert.False(Host.Quitted);
        m.Quit();
        Assert.True(Host.Quitted);
        // Opened records each URL in call order.
        Assert.Equal(new[] { "https://social.example/studio-page/", "https://video.example/channel/studio-channel", "https://store.example/developer/studio" }, Host.Opened);
    }
}
