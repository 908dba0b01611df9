/*
 * Tests the level-select screens: the per-mode level buttons with their static selected-level
 * fields, the star images read from stored prefs, and the Locks that gate a button on the previous
 * level's result. Each test builds its objects inside Load and then checks static fields,
 * PlayerPrefs, active states or the scene index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : World
{
    [Theory]
    [InlineData(typeof(Level_Park), "selectedLeveL_park", false)]
    [InlineData(typeof(Level_Cp), "selectedLeveL_cp", true)]
    [InlineData(typeof(Level_Career), "selectedLeveL_career", true)]
    public void PickALevelLoadsTheGameAndEscapeGoesBack(Type t, string selected, bool ads)
    {
        // Reflection reaches each class's own static field, so one theory covers all three modes;
        // it is set to 7 first so the reset on load is visible.
        var f = t.GetField(selected);
        f.SetValue(null, 7);
        Menu.free = true;
        GameObject loading = null;
        dynamic three = null, x = null;
        Load(() =>
        {
            loading = Go("loading");
            loading.SetActive(false);
            // Two buttons of the same type: pressing "x" leaves the field at -1 and only turns
            // loading on, while pressing "3" stores 2 and loads scene 4.
            three = Go("3").AddComponent(t);
            x = Go("x").AddComponent(t);
            three.loading = x.loading = loading;
        });
        // Loading alone resets the field to -1 and clears Menu.free.
        Assert.Equal((-1, false), ((int)f.GetValue(null), Menu.free));
        x.Bas();
        Assert.Equal((-1, true), ((int)f.GetValue(null), loading.activeSelf));
        three.Bas();
        Assert.Equal((2, 4), ((int)f.GetValue(null), Scene()));

        int shown = 0;
        // 100 seeded loads count how often the StartApp ad is logged: between 15 and 35 for cp and
        // career, never for park.
        for (int seed = 0; seed < 100; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Logs.Clear();
            Load(() => Go("3").AddComponent(t));
            shown += Logs.Contains("StartApp showAd") ? 1 : 0;
        }
        Assert.InRange(shown, ads ? 15 : 0, ads ? 35 : 0);
        // Escape on the select screen leads back to scene 0.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void StarsShowTheStoredCount()
    {
        // With p_2 = 2, both LevelStar and LevelStars on the button named "3" show tex[2].
        PlayerPrefs.SetInt("p_2", 2);
        var tex = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        Image a = null, b = null;
        Load(() =>
        {
            var button = Go("3");
            a = Add<Image>("star", button);
            a.gameObject.AddComponent<LevelStar>().starTex = tex;
            var s = Add<LevelStars>("stars", button);
            s.theImage = b = s.gameObject.AddComponent<Image>();
            s.starTex = tex;
        });
        Assert.Equal((tex[2], tex[2]), (a.sprite, b.sprite));
    }

    [Fact]
    public void LockGoesOnceThePreviousLevelIsSolved()
    {
        // Only cp_1 is stored as 1, so the cp Locks object is destroyed (it tests false) and its
        // button becomes interactable, while the career lock stays and keeps its button off.
        PlayerPrefs.SetInt("cp_1", 1);
        var buttons = new Button[2];
        var locks = new Locks[2];
        Load(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                buttons[i] = Add<Button>("3");
                locks[i] = Add<Locks>("lock", buttons[i].gameObject);
                locks[i].str = i == 0 ? "cp_" : "career_";
            }
        });
        Assert.Equal((false, true, true, false), ((bool)locks[0], buttons[0].interactable, (bool)locks[1], buttons[1].interactable));
    }
}
