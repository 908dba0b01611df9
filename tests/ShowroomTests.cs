/*
 * Tests the main-menu showroom by building a menu controller and its UI controller in one scene
 * load, with four cars, three wheel options per car and fixed prices. Each test then calls the
 * UI's event methods as buttons would, and checks which objects are active, the texts, and the
 * saved PlayerPrefs values. Saved values are seeded before Make, so the menu shows them from its
 * first frame. The helpers read results back: which objects are on, the body colour, the money and
 * the saved wheel choice. The last test adds an ad manager in the same load and checks reward
 * payment and full-page ads.
 */
using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using uGUIColorPicker;
using Xunit;

public class ShowroomTests : World
{
    MainMenuController c;
    MainMenuUIController ui;
    static readonly Color red = new Color(1, 0, 0);

    /// <summary>
    /// more runs last inside the same load, so any components it adds wake together with the menu.
    /// </summary>
    void Make(Action more = null)
    {
        Load(() =>
        {
            c = Add<MainMenuController>();
            var v = c._GameValues = ScriptableObject.CreateInstance<GameValues>();
            v.DefaultMoney = 1000;
            // Cars 0 and 1 cost nothing; buying car 2 from the default 1000 leaves 1000 - 800 =
            // 200, and car 3 shows its price 5000 while locked.
            v.CarPrices = new[] { 0, 0, 800, 5000 };
            // Wheel 0 is free, so only locks 1 and 2 start shown; buying wheel 1 leaves 1000 - 300
            // = 700.
            v.WheelPrices = new[] { 0, 300, 5000 };
            // A colour costs 200, so buying one from 1000 leaves 800.
            v.ChangeCarColorPrice = 200;
            v.CarsDefaultColors = new[] { Color.white, Color.white, Color.green, Color.green };
            c.Cars = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                var p = Add<CarPartManager>("Car_" + i);
                p.BodyMaterial = new Material();
                p.Wheel_FL = Add<PartActivater>("FL", p.gameObject);
                p.Wheel_FL.Parts = Three();
                c.Cars[i] = p.gameObject;
            }
            c.WheelLocks = Three();
            c.WheelPriceTexts = Three();
            ui = Add<MainMenuUIController>();
            ui._MainMenuController = c;
            ui.lockCar = Go("lock");
            ui.CarPriceText = Add<Text>();
            ui.MoneyText = Add<Text>();
            ui.BuyPanelRoot = Go("buy");
            ui.NotEnoughMoneyPanel = Go("poor");
            ui.R_WheelController = Add<Image>();
            ui.L_WheelController = Add<Image>();
            ui.ArrowController = Add<Image>();
            ui.TiltController = Add<Image>();
            ui._ColorPicker = Add<ColorPicker>();
            more?.Invoke();
        });
    }

    static GameObject[] Three() { return new[] { Go("a"), Go("b"), Go("c") }; }
    CarPartManager Car(int i) { return c.Cars[i].GetComponent<CarPartManager>(); }
    Color Body(int i) { return Car(i).BodyMaterial.GetColor("_DiffuseColor"); }
    /// <summary>
    /// The -1 default tells a missing money key apart from a stored zero.
    /// </summary>
    int Money { get { return PlayerPrefs.GetInt(GameStorage.KEY_MONEY, -1); } }
    static bool[] On(GameObject[] g) { return Array.ConvertAll(g, x => x.activeSelf); }
    /// <summary>
    /// Reads a car's saved wheel, 0 when nothing is saved, so a wheel that was only previewed reads
    /// 0.
    /// </summary>
    static int Wheel(int car) { return PlayerPrefs.GetInt("gd_car_" + car + "_wheel_selected"); }

    [Fact]
    public void BrowseWrapsShowsSavedLookAndLocksUnsoldCars()
    {
        // Seeded before Make, so car 1 shows wheel 2 and a red body when the browse reaches it.
        PlayerPrefs.SetInt("gd_car_1_wheel_selected", 2);
        new GameStorage().SetCarColor(1, red);
        Make();
        // Going back from car 0 wraps to the last car, 3, which is unsold: the lock and its price
        // show, while the saved selection stays at 0.
        ui.Event_SelectPreviousCar();
        Assert.Equal(new[] { false, false, false, true }, On(c.Cars));
        Assert.Equal((true, "5000", 0), (ui.lockCar.activeSelf, ui.CarPriceText.text, PlayerPrefs.GetInt(GameStorage.KEY_SELECTED_CAR, -1)));
        // Two steps forward go from 3 to 0 to 1; car 1 is free, so it is shown and also saved as
        // the selection.
        ui.Event_SelectNextCar();
        ui.Event_SelectNextCar();
        Assert.Equal(new[] { false, true, false, false }, On(c.Cars));
        Assert.Equal(new[] { false, false, true }, On(Car(1).Wheel_FL.Parts));
        Assert.Equal((red, false, 1), (Body(1), ui.lockCar.activeSelf, PlayerPrefs.GetInt(GameStorage.KEY_SELECTED_CAR)));
    }

    [Fact]
    public void BuyCarTakesThePriceAndUnlocksIt()
    {
        PlayerPrefs.SetInt(GameStorage.KEY_SELECTED_CAR, 2);
        Make();
        // Car 2 was seeded as selected and costs 800, so a buy request opens the buy panel with
        // the lock still on.
        ui.Event_RequestBuyCar();
        Assert.Equal((true, true), (ui.lockCar.activeSelf, ui.BuyPanelRoot.activeSelf));
        ui.Event_Buy();
        Assert.Equal((200, "200", 1, 2), (Money, ui.MoneyText.text, PlayerPrefs.GetInt("gd_car_sold_2"), PlayerPrefs.GetInt(GameStorage.KEY_SELECTED_CAR)));
        Assert.Equal((false, false, false), (ui.lockCar.activeSelf, ui.BuyPanelRoot.activeSelf, ui.NotEnoughMoneyPanel.activeSelf));
    }

    [Fact]
    public void WheelsShowBuyAndSave()
    {
        Make();
        Assert.Equal(new[] { false, true, true }, On(c.WheelLocks));
        // Picking an unbought wheel previews it on the car and opens the buy panel, but the saved
        // choice stays 0 until payment.
        ui.Event_SelectWheel(1);
        Assert.Equal(new[] { false, true, false }, On(Car(0).Wheel_FL.Parts));
        Assert.Equal((true, 0), (ui.BuyPanelRoot.activeSelf, Wheel(0)));
        ui.Event_Buy();
        Assert.Equal((700, 1, 1, false), (Money, PlayerPrefs.GetInt("gd_car_0_wheel_sold_1"), Wheel(0), ui.BuyPanelRoot.activeSelf));
        // The price text is hidden for the free wheel 0 and for the now-owned wheel 1.
        Assert.Equal(new[] { false, false, true }, On(c.WheelPriceTexts));
        ui.Event_SelectWheel(0);
        Assert.Equal(0, Wheel(0));
        // An owned wheel is saved at once, with no buy panel.
        ui.Event_SelectWheel(1);
        Assert.Equal((1, false), (Wheel(0), ui.BuyPanelRoot.activeSelf));
    }

    [Fact]
    public void ColourPreviewsBuysAndRefreshes()
    {
        Make();
        // A colour change only previews on the body and is saved only when bought.
        ui.Event_ColorChanged(red);
        Assert.Equal(red, Body(0));
        ui.Event_RequestBuyColor();
        Assert.True(ui.BuyPanelRoot.activeSelf);
        ui.Event_Buy();
        Assert.Equal((800, red, false), (Money, c.GetCarColor(0), ui.BuyPanelRoot.activeSelf));
        // Requesting the colour already owned opens no buy panel.
        ui.Event_RequestBuyColor();
        Assert.False(ui.BuyPanelRoot.activeSelf);
        // The refresh calls drop the white preview and put the saved red back on both the body and
        // the picker.
        ui.Event_ColorChanged(Color.white);
        ui.Event_RefreshCar();
        ui.Event_RefreshColor();
        Assert.Equal((red, red), (Body(0), ui._ColorPicker.CurrentColor));
    }

    [Fact]
    public void TooLittleMoneyShowsNotEnoughAndChangesNothing()
    {
        // 100 is below every price used here (800, 300 and 200), so each Event_Buy must show the
        // panel and leave storage unchanged.
        PlayerPrefs.SetInt(GameStorage.KEY_MONEY, 100);
        PlayerPrefs.SetInt(GameStorage.KEY_SELECTED_CAR, 2);
        Make();
        ui.Event_RequestBuyCar();
        ui.Event_Buy();
        Assert.True(ui.NotEnoughMoneyPanel.activeSelf);
        ui.Event_SelectWheel(1);
        ui.Event_Buy();
        Assert.True(ui.NotEnoughMoneyPanel.activeSelf);
        ui.Event_ColorChanged(red);
        ui.Event_RequestBuyColor();
        ui.Event_Buy();
        Assert.Equal((true, true, 100, 0, 0, 0), (ui.NotEnoughMoneyPanel.activeSelf, ui.lockCar.activeSelf, Money, PlayerPrefs.GetInt("gd_car_sold_2"), PlayerPrefs.GetInt("gd_car_2_wheel_sold_1"), Wheel(2)));
        Assert.False(PlayerPrefs.HasKey("gd_car_2_color"));
    }

    [Fact]
    public void SavedControlIsHighlighted()
    {
        Make();
        var images = new[] { ui.L_WheelController, ui.R_WheelController, ui.ArrowController, ui.TiltController };
        for (int k = 0; k < 4; k++)
        {
            // Saved control values 0 to 3 map in order to the left wheel, right wheel, arrow and
            // tilt images, and only the matching image gets the active colour.
            PlayerPrefs.SetInt("control", k);
            ui.Event_RefreshControllerColor();
            for (int j = 0; j < 4; j++)
                Assert.Equal(j == k ? ui.ActiveControllerColor : ui.DeactiveControllerColor, images[j].color);
        }
    }

    [Fact]
    public void RewardVideoPaysAndFullPageAdShowsOrIsRequested()
    {
        RewardBasedVideoAd.Instance.Show();
        // The interstitial lives in a static field that outlives one test, so it is cleared to
        // start with no loaded full-page ad.
        typeof(AdMobManager).GetField("interstitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // With NoFill set, ad requests find no ad, so the reward video reports not ready and no
        // full-page ad loads.
        AdRequest.NoFill = true;
        AdMobManager ads = null;
        int ready = 0, notReady = 0;
        try
        {
            void Ads()
            {
                ads = Add<AdMobManager>();
                ads._AdmobSettings = ScriptableObject.CreateInstance<AdmobSettings>();
                // The watched-video event pays through the menu controller, and Money goes from
                // 1000 to 1500 by the third round.
                ads.RewardVideoWatchedSuccessfully.AddListener(c.Event_RewardVideo);
                ads.RewardVideoReadyEventListeners.AddListener(() => ready++);
                ads.RewardVideoNotReadyEventListeners.AddListener(() => notReady++);
            }
            Make(Ads);
            ads.ShowRewardVideo();
            ads.ShowFullPageAd();
            Assert.Equal((0, 1), (ready, notReady));
            // Once ads fill, the first full-page call only loads an ad and logs its load message;
            // the next call shows it.
            AdRequest.NoFill = false;
            ads.ShowRewardVideo();
            ads.ShowFullPageAd();
            Assert.Equal((1, 1, 1000, true, false), (ready, notReady, Money, Logs.Contains("FullPageAd yüklendi"), Logs.Contains("FullPageAd gösterildi")));
            ads.ShowRewardVideo();
            ads.ShowFullPageAd();
            Assert.Equal((2, 2, 1500, true), (ready, notReady, Money, Logs.Contains("FullPageAd gösterildi")));
            AdRequest.NoFill = true;
            // An ad loaded before fill was turned off is still shown here, so the shown-message
            // count reaches 2.
            ads.ShowFullPageAd();
            Assert.Equal(2, Logs.Count(l => l == "FullPageAd gösterildi"));

            // A new scene's manager whose first request finds no ad still requests again.
            Make(Ads);
            AdRequest.NoFill = false;
            // This call loads an ad and the next shows it, which brings the count to 3.
            ads.ShowFullPageAd();
            ads.ShowFullPageAd();
            Assert.Equal(3, Logs.Count(l => l == "FullPageAd gösterildi"));
        }
        finally
        {
            // NoFill is static, so it is reset even when an assert fails, and later tests still
            // get ads.
            AdRequest.NoFill = false;
        }
    }
}
