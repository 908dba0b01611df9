/*
 * UI layer over MainMenuController for the garage. It shows the selected car's lock and price, the
 * wheel prices and the player's money, highlights the saved control scheme, and runs one buy panel
 * shared by cars, wheels and colors. The select and request events set _RequestableBuyType,
 * together with SelectedWheel or _SelectedColor, and then open the panel. Event_Buy reads that
 * type, checks affordability through MainMenuController and makes the purchase. It then refreshes
 * the car lock, the money and the wheel locks before closing the panel. Ownership, prices and
 * money all stay in MainMenuController; this class only reads them and updates its texts.
 */
using SA.CrossPlatform.InApp;
using UnityEngine;
using UnityEngine.UI;
using uGUIColorPicker;

public class MainMenuUIController : MonoBehaviour
{
    public MainMenuController _MainMenuController;
    public GameObject lockCar;
    public Text CarPriceText;
    public Text[] WheelPriceTexts;
    public Text MoneyText;

    [Header("Buy panel")]
    public GameObject BuyPanelRoot;
    public GameObject NotEnoughMoneyPanel;
    /// <summary>
    /// Remembers what the open buy panel refers to, so that Event_Buy knows which purchase to make.
    /// </summary>
    public RequestableBuyType _RequestableBuyType;
    public int SelectedWheel;
    /// <summary>
    /// Color picked in the picker but not yet bought. Event_ColorChanged sets it, and Event_Buy
    /// charges for it in the COLOR case.
    /// </summary>
    Color _SelectedColor;

    [Header("Controllers")]
    public Color ActiveControllerColor = Color.green;
    public Color DeactiveControllerColor = Color.white;
    public Image R_WheelController;
    public Image L_WheelController;
    public Image ArrowController;
    public Image TiltController;
    public ColorPicker _ColorPicker;

    /// <summary>
    /// Fills every display once from the controller's current state.
    /// </summary>
    void Start()
    {
        RefreshCarLock();
        RefreshWheelPrices();
        RefreshMoneyText();
        _MainMenuController.RefreshWheelLock();

        Event_RefreshControllerColor();
    }

    public void Event_RefreshColor()
    {
        _SelectedColor = _MainMenuController.GetCarColor(_MainMenuController.ActiveCarIndex);
        _ColorPicker.SetColor(_SelectedColor);
    }


    public void Event_RefreshControllerColor()
    {
        // All four images are reset first so that only the saved scheme ends up highlighted.
        R_WheelController.color = DeactiveControllerColor;
        L_WheelController.color = DeactiveControllerColor;
        ArrowController.color = DeactiveControllerColor;
        TiltController.color = DeactiveControllerColor;

        Image image = null;

        // The saved "control" value picks the image: 0 is the left wheel, 1 the right wheel, 2 the
        // arrows and 3 tilt. These match the values Menu writes. When the key is missing, GetInt
        // returns 0, so the left wheel is highlighted.
        switch (PlayerPrefs.GetInt("control", 0))
        {
            case 0:
                image = L_WheelController;
                break;
            case 1:
                image = R_WheelController;
                break;
            case 2:
                image = ArrowController;
                break;
            case 3:
                image = TiltController;
                break;
        }

        image.color = ActiveControllerColor;
    }
    public void Event_SelectNextCar()
    {
        _MainMenuController.SelectNextCar();
        RefreshCarLock();
        _MainMenuController.RefreshWheelLock();
    }
    public void Event_SelectPreviousCar()
    {
        _MainMenuController.SelectPreviousCar();
        RefreshCarLock();
        _MainMenuController.RefreshWheelLock();
    }

    public void RefreshCarLock()
    {
        bool selectedCarIsSold = _MainMenuController.IsCarSold(_MainMenuController.ActiveCarIndex);
        lockCar.SetActive(!selectedCarIsSold);

        // The price text is only rewritten for a locked car; for an owned car the previous text is
        // left as it is.
        if (!selectedCarIsSold)
            CarPriceText.text = _MainMenuController.GetCarPrice(_MainMenuController.ActiveCarIndex) + "";
    }

    public void Event_RefreshCar()
    {
        _MainMenuController.ResetActiveCar();
        RefreshCarLock();
    }

    public void Event_SelectWheel(int index)
    {
        _RequestableBuyType = RequestableBuyType.WHEEL;
        SelectedWheel = index;

        // The wheel is applied once as a preview before ownership is checked. The call with true
        // follows only for an owned wheel; for an unowned one, Event_Buy makes that call after the
        // purchase.
        _MainMenuController.SelectWheel(index);



        if (!_MainMenuController.IsWheelSold(_MainMenuController.ActiveCarIndex, index))
            ShowBuyPanel();
        else
        {
            BuyPanelRoot.SetActive(false);
            _MainMenuController.SelectWheel(index, true);
        }
    }

    public void Event_RequestBuyCar()
    {
        _RequestableBuyType = RequestableBuyType.CAR;
        ShowBuyPanel();
    }

    public void Event_Buy()
    {
        // When the player cannot afford the item, each case opens the not-enough-money panel and
        // returns early. This skips the refreshes and CloseBuyPanel below, so the buy panel stays
        // open under the warning.
        switch (_RequestableBuyType)
        {
            case RequestableBuyType.CAR:
                if (!_MainMenuController.CanBuyCar(_MainMenuController.ActiveCarIndex))
                {
                    ShowNotEnoughMoney();
                    return;
                }
                _MainMenuController.BuyCar(_MainMenuController.ActiveCarIndex);
                break;
            case RequestableBuyType.WHEEL:
                if (!_MainMenuController.CanBuyWheel(_MainMenuController.ActiveCarIndex, SelectedWheel))
                {
                    Debug.Log("Do not have enough money");
                    ShowNotEnoughMoney();
                    return;
                }
                _MainMenuController.BuyWheel(_MainMenuController.ActiveCarIndex, SelectedWheel);
                // The new wheel is applied with true, the same way Event_SelectWheel handles
                // wheels the player already owns.
                _MainMenuController.SelectWheel(SelectedWheel, true);
                break;
            case RequestableBuyType.COLOR:
                if (!_MainMenuController.CanRecolorCar(_MainMenuController.ActiveCarIndex))
                {
                    Debug.Log("Do not have enough money");
                    ShowNotEnoughMoney();
                    return;
                }
                _MainMenuController.BuyCarColor(_MainMenuController.ActiveCarIndex, _SelectedColor);
                break;
            default:
                break;
        }
        

        

        // Money and ownership have changed, so the lock, the balance and the wheel locks are
        // redrawn before the panel closes.
        RefreshCarLock();
        RefreshMoneyText();
        _MainMenuController.RefreshWheelLock();
        CloseBuyPanel();



    }

    public void CloseBuyPanel()
    {
        BuyPanelRoot.SetActive(false);
        NotEnoughMoneyPanel.SetActive(false);
    }

    public void RefreshWheelPrices()
    {
        // One text per wheel index, each priced for the active car. WheelPriceTexts must not be
        // longer than the number of wheels the controller prices.
        for (int i = 0; i < WheelPriceTexts.Length; i++)
        {
            int price = _MainMenuController.GetWheelPrice(_MainMenuController.ActiveCarIndex, i);
            WheelPriceTexts[i].text = price + "";
        }
    }

    public void RefreshMoneyText()
    {
        MoneyText.text = _MainMenuController.GetMoney() + "";
    }

    public void ShowNotEnoughMoney()
    {
        NotEnoughMoneyPanel.SetActive(true);
    }

    public void ShowBuyPanel()
    {
        // Hides any warning left over from an earlier failed purchase before the panel is shown
        // again.
        NotEnoughMoneyPanel.SetActive(false);
        BuyPanelRoot.SetActive(true);
    }






    public void Event_ColorChanged(Color c)
    {
        // Any open buy panel closes first. The picked color is then kept for a later purchase and
        // applied to the active car as a preview.
        CloseBuyPanel();
        _SelectedColor = c;
        _MainMenuController.SetCarColor(_MainMenuController.ActiveCarIndex, c);
    }

    public void Event_RequestBuyColor()
    {
        Color activeColor = _MainMenuController.GetCarColor(_MainMenuController.ActiveCarIndex);
        // No buy panel opens when the chosen color already equals the color GetCarColor reports
        // for the active car.
        if (activeColor == _SelectedColor)
            return;

        _RequestableBuyType = RequestableBuyType.COLOR;
        ShowBuyPanel();
    }
}
