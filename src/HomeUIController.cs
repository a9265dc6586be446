/*
 * Switches the Home scene between the home, mission and weapon pages and passes weapon-screen
 * actions on through static events. Awake stores the instance that the page methods use, wires the
 * buttons and subscribes the mission view to mission selection. Start reopens the mission page
 * when homeState says Mission; otherwise it shows home and, if needed, the logon reward. homeState
 * is static, so it survives scene loads. UpgradeGun checks the level cap and the player's money,
 * charges the chosen currency, raises the level and saves it, then fires the upgrade and refresh
 * events.
 */
using System;
using UnityEngine;

/// <summary>
/// Root of the Home scene's UI: home page, mission page and weapon page, and the static events
/// that tie the weapon screens together.
/// </summary>
public class HomeUIController : MonoBehaviour
{
    /// <summary>
    /// The gun tables give values for levels 0..5 and costs for levels 0..4, so a property at this
    /// level has no further cost entry.
    /// </summary>
    public const int MaxGunLevel = 5;

    /// <summary>
    /// Static, so it keeps its value when the Home scene reloads; Start reads it to decide which
    /// page to open.
    /// </summary>
    public static UIViewState homeState = UIViewState.Home;

    public static event Action<GunType> delegateOnRefreshGunInfo;
    public static event Action<GunType> delegateSelectGun;
    public static event Action<GunProperty> delegateUpgradeGun;
    public static event Action<int> delegateShowUpgradeItem;
    public static event Action delegateHideWeapon;

    public GameObject homePage;
    public TouchableObject missionButton;
    public TouchableObject weaponButton;
    public TouchableObject shopButton;
    public MissionUIView missionUI;
    public WeaponUIControl weaponUI;

    /// <summary>
    /// Set in Awake. The page methods dereference it, so calling them before a controller has woken
    /// throws NullReferenceException.
    /// </summary>
    private static HomeUIController _instance;

    void Awake()
    {
        _instance = this;
        // This subscription is paired with the unsubscribe in OnDestroy. Without that, the static
        // event would go on calling the view after the scene unloads.
        MissionUIControler.delegateOnMissionSelected += missionUI.SelectMission;
        missionButton.SetClickEvent(() => { ShowMissionUI(); });
        weaponButton.SetClickEvent(() => { ShowWeaponUI(true); });
        shopButton.SetClickEvent(() =>
        {
            ShopWindowView.GetInstance().Show();
            SetBackVisiable(true);
        });
        weaponUI.Init();
    }

    void Start()
    {
        if (homeState == UIViewState.Mission)
        {
            ShowMissionUI();
            return;
        }
        ShowHome();
        if (!UserInformation.hasGetBonus)
        {
            // The reward view gets a callback that sets homeState to Home, and the back button is
            // pointed at hiding that view.
            LogonRewardView.GetInstance().Show(() => { homeState = UIViewState.Home; });
            BackController.SetBackEvent(LogonRewardView.GetInstance().Hide);
        }
    }

    void OnDestroy()
    {
        MissionUIControler.delegateOnMissionSelected -= missionUI.SelectMission;
    }

    public static void ShowHome()
    {
        homeState = UIViewState.Home;
        _instance.missionUI.Hide();
        // The event is null when nothing has subscribed, so it is checked before it is invoked.
        if (delegateHideWeapon != null)
        {
            delegateHideWeapon();
        }
        _instance.homePage.SetActive(true);
        SetBackVisiable(false);
    }

    public static void ShowMissionUI()
    {
        homeState = UIViewState.Mission;
        _instance.homePage.SetActive(false);
        _instance.missionUI.Show();
        SetBackVisiable(true);
    }

    public static void HideMissionUI()
    {
        _instance.missionUI.Hide();
    }

    public static void ShowWeaponUI(bool isMain)
    {
        _instance.homePage.SetActive(false);
        _instance.missionUI.Hide();
        _instance.weaponUI.Show(isMain);
        SetBackVisiable(true);
    }

    /// <summary>
    /// Back button: outside the Home scene it loads the home page, inside it closes the shop and returns to it.
    /// </summary>
    public static void Back()
    {
        // Outside the Home scene, homeState is reset first so the reloaded scene's Start shows the
        // home page, not the mission page.
        if (LoadingView.currentScene != SceneType.Home)
        {
            homeState = UIViewState.Home;
            LoadingView.LoadLevelAsync(SceneType.Home);
        }
        else
        {
            if (ShopWindowView.isActive)
            {
                ShopWindowView.GetInstance().Hide();
            }
            ShowHome();
        }
    }

    public static void SetBackVisiable(bool visible)
    {
        TopBarView.instance.settingController.backButton.gameObject.SetActive(visible);
    }

    public static void SelectGun(GunType type)
    {
        if (delegateSelectGun != null)
        {
            delegateSelectGun(type);
        }
    }

    public static void RefreshGunInfo(GunType type)
    {
        if (delegateOnRefreshGunInfo != null)
        {
            delegateOnRefreshGunInfo(type);
        }
    }

    /// <summary>
    /// Opens the upgrade buttons of a property; -1 means none. Range shares the fourth item with
    /// ClipSize.
    /// </summary>
    public static void ShowWeaponUpgradeItem(int pro)
    {
        if (pro >= 0)
        {
            if (delegateShowUpgradeItem != null)
            {
                // Range (4) is clamped to item 3, so it shares that item with ClipSize; Damage (0)
                // maps to item 0. A negative value does nothing.
                delegateShowUpgradeItem(Math.Min(pro, 3));
            }
        }
    }

    /// <summary>
    /// Pays the next level of an owned gun's property; without enough money the shop is offered.
    /// </summary>
    public static void UpgradeGun(GunType type, GunProperty pro, GunCostType costType)
    {
        // levels is the array stored in gunList under the gun id, so the assignment below changes
        // the stored levels, which SaveGuns then writes.
        int[] levels = UserInformation.gunList[(int)type];
        int level = levels[(int)pro];
        // This cap check must come before the cost lookup, because the cost arrays only cover
        // levels 0..4.
        if (level >= MaxGunLevel)
        {
            return;
        }
        GunBaseData data = GunDataSettings.GetGunData((int)type);
        if (costType == GunCostType.Coins)
        {
            // The cost is the entry for the current level; going from level 2 to 3 charges
            // upgradeCoinsCost[pro][2].
            int cost = data.upgradeCoinsCost[pro][level];
            if (UserInformation.coins < cost)
            {
                // Nothing is charged here. The optional window offers the shop's coin tab instead.
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.COINS_LACK, () => { ShopWindowView.GetInstance().Show(GoodsType.Coins); });
                return;
            }
            UserInformation.coins -= cost;
        }
        else
        {
            int cost = data.upgradeGemsCost[pro][level];
            if (UserInformation.diamond < cost)
            {
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.GEMS_LACK, () => { ShopWindowView.GetInstance().Show(GoodsType.Diamonds); });
                return;
            }
            UserInformation.diamond -= cost;
        }
        // The level rises only after payment succeeds. Then it is saved, the achievement is
        // counted and listeners are refreshed.
        levels[(int)pro] = level + 1;
        UserInformation.SaveGuns();
        UserInformation.AddAchievement(AchievementType.UpgradeWeapon, 1);
        if (delegateUpgradeGun != null)
        {
            delegateUpgradeGun(pro);
        }
        RefreshGunInfo(type);
    }
}
