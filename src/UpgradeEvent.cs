/*
 * Drives the garage upgrade panel for the car chosen in CarSelection. Each category button
 * refreshes AllUpgrades, rereads the static selection index and stores a type index (0
 * acceleration, 1 handling, 2 nitro, 3 top speed), which SetLevelText turns into level and price
 * labels. OnPriceClicked runs the cash check, requests the purchase, then refreshes the labels and
 * the matching slider. OnPaintClcked swaps this panel for the paint UI.
 */
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeEvent : MonoBehaviour
{
    public CarSelection carSelectionScript;

    public Profile profile;

    [Header("Text and UI Elements")]
    public Text cashRequired;

    public Text upgradeLevel;

    public string maxLevelText;

    public Slider[] carSliders;

    public Button[] upgradeButtons;

    public GameObject buyCashDialog;

    public GameObject paintUI;
    public GameObject cashRequiredButton;
    public GameObject footer;
    public GarageButtonScript garageButton;

    [HideInInspector]
    public int carIndex;

    /// <summary>
    /// Upgrade category shared by the price button and the label code; it holds 0 to 3 as set by
    /// the four click handlers and is also the index into carSliders.
    /// </summary>
    private int _upgradeTypeSelected;

    public AllUpgrades allUpgrades;

    private void Start()
    {
        // Requires a scene object named GameManager that carries a Profile; if Find returns null,
        // the GetComponent call throws.
        profile = GameObject.Find("GameManager").GetComponent<Profile>();
        carIndex = CarSelection.selectionIndex;
        _upgradeTypeSelected = 0;
        SetLevelText(_upgradeTypeSelected);
    }

    private void Update()
    {
    }

    public void OnAccUpgradeClicked()
    {
        allUpgrades.UpdateData();
        carIndex = CarSelection.selectionIndex;

        _upgradeTypeSelected = 0;
        SetLevelText(_upgradeTypeSelected);
    }

    public void OnhandlingUpgradeClicked()
    {
        allUpgrades.UpdateData();
        carIndex = CarSelection.selectionIndex;

        _upgradeTypeSelected = 1;
        SetLevelText(_upgradeTypeSelected);
    }

    public void OnNitroUpgradeClicked()
    {
        allUpgrades.UpdateData();
        carIndex = CarSelection.selectionIndex;

        _upgradeTypeSelected = 2;
        SetLevelText(_upgradeTypeSelected);
    }

    public void OnTopSpeedUpgradeClicked()
    {
        allUpgrades.UpdateData();
        carIndex = CarSelection.selectionIndex;

        _upgradeTypeSelected = 3;
        SetLevelText(_upgradeTypeSelected);
    }

    public void OnPriceClicked()
    {
        allUpgrades.UpdateData();
        carIndex = CarSelection.selectionIndex;

        // The cash check runs before the purchase request, so a short balance opens the in-app
        // store; the purchase call and the refreshes below still run in the same click.
        OpenBuyCashDialog(AllUpgrades.CashRequired(carIndex, _upgradeTypeSelected), profile.cash);
        AllUpgrades.PurchaseUpgrade(carIndex, _upgradeTypeSelected);
        SetLevelText(_upgradeTypeSelected);

        // The slider at the same index as the selected type shows the car's current stat, so
        // carSliders must hold at least four entries in acceleration, handling, nitro, top speed
        // order.
        if (_upgradeTypeSelected == 0)
        {
            carSliders[_upgradeTypeSelected].value = AllUpgrades.currentAcceleration[carIndex];
        }
        else if (_upgradeTypeSelected == 1)
        {
            carSliders[_upgradeTypeSelected].value = AllUpgrades.currenthandling[carIndex];
        }
        else if (_upgradeTypeSelected == 2)
        {
            carSliders[_upgradeTypeSelected].value = AllUpgrades.currentNitro[carIndex];
        }
        else if (_upgradeTypeSelected == 3)
        {
            carSliders[_upgradeTypeSelected].value = AllUpgrades.currenttopSpeed[carIndex];
        }
    }

    /// <summary>
    /// Leaves only the button at buttonNumber disabled, marking it as the selected one; any other
    /// index, including one out of range, makes every button interactable.
    /// </summary>
    public void DisableInteraction(int buttonNumber)
    {
        for (int i = 0; i < upgradeButtons.Length; i++)
        {
            if (i == buttonNumber)
            {
                upgradeButtons[i].interactable = false;
            }
            else
            {
                upgradeButtons[i].interactable = true;
            }
        }
    }

    /// <summary>
    /// Refreshes the data first, then for the given type shows the next level to buy with its
    /// price, or the last level with maxLevelText once the cap is reached. Example: 2 bought with
    /// totalUpgradeLevels 5 gives "Lvl 3" and the price, while 5 bought gives "Lvl 5" and
    /// maxLevelText. Indexes outside 0 to 3 change nothing.
    /// </summary>
    public void SetLevelText(int index)
    {
        allUpgrades.UpdateData();
        switch (index)
        {
            case 0:
                if (AllUpgrades.accelerationUpgradesPurchased[carIndex] < AllUpgrades.totalUpgradeLevels)
                {
                    upgradeLevel.text = "Lvl " + (AllUpgrades.accelerationUpgradesPurchased[carIndex] + 1);
                    cashRequired.text = AllUpgrades.CashRequired(carIndex, index).ToString();
                }
                else
                {
                    upgradeLevel.text = "Lvl " + AllUpgrades.accelerationUpgradesPurchased[carIndex];
                    cashRequired.text = maxLevelText;
                }
                break;

            case 1:
                if (AllUpgrades.handlingUpgradesPurchased[carIndex] < AllUpgrades.totalUpgradeLevels)
                {
                    upgradeLevel.text = "Lvl " + (AllUpgrades.handlingUpgradesPurchased[carIndex] + 1);
                    cashRequired.text = AllUpgrades.CashRequired(carIndex, index).ToString();
                }
                else
                {
                    upgradeLevel.text = "Lvl " + AllUpgrades.handlingUpgradesPurchased[carIndex];
                    cashRequired.text = maxLevelText;
                }
                break;

            case 2:
                {
                    if (AllUpgrades.nitroUpgradesPurchased[carIndex] < AllUpgrades.totalUpgradeLevels)
                    {
                        upgradeLevel.text = "Lvl " + (AllUpgrades.nitroUpgradesPurchased[carIndex] + 1);
                        cashRequired.text = AllUpgrades.CashRequired(carIndex, _upgradeTypeSelected).ToString();
                    }
                    else
                    {
                        upgradeLevel.text = "Lvl " + AllUpgrades.nitroUpgradesPurchased[carIndex];
                        cashRequired.text = maxLevelText;
                    }
                }
                break;

            case 3:
                if (AllUpgrades.topSpeedUpgradesPurchased[carIndex] < AllUpgrades.totalUpgradeLevels)
                {
                    upgradeLevel.text = "Lvl " + (AllUpgrades.topSpeedUpgradesPurchased[carIndex] + 1);
                    cashRequired.text = AllUpgrades.CashRequired(carIndex, index).ToString();
                }
                else
                {
                    upgradeLevel.text = "Lvl " + AllUpgrades.topSpeedUpgradesPurchased[carIndex];
                    cashRequired.text = maxLevelText;
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only a strictly larger price opens the in-app store; equal cash does nothing here.
    /// </summary>
    public void OpenBuyCashDialog(long cashRequired, long userCash)
    {
        if (cashRequired > userCash)
        {
            garageButton.inAppButtonClick();
        }
    }

    /// <summary>
    /// Hides this panel, the price button and the footer and freezes the orbit camera while
    /// painting; nothing here turns them back on.
    /// </summary>
    public void OnPaintClcked()
    {
        this.gameObject.SetActive(false);
        cashRequiredButton.SetActive(false);
        CameraRotationAroundCar.pauseCameraMovement = true;
        paintUI.SetActive(true);
        footer.SetActive(false);
    }
}
