/*
 * Drives the weapon screen through touches. Each test boots the BootStrap scene, loads Home and
 * opens the weapon UI, then reads back the gun lists, the selected guns, the upgrade items and the
 * saved coins, gems and gun levels. Guns are selected by item taps, by swipes on the upgrade area
 * or by direct HomeUIController calls. The assertions pin the order of the lists, one-step swipes
 * that stop at the chain ends, buying before equipping, and the upgrade costs, the level cap and
 * the lack-of-coins window.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    private const string Ui = "Menu(Clone)/WeaponUI/";

    /// <summary>
    /// Each stage runs engine time so the next finds its objects: one second after BootStrap, 0.2 s
    /// after the Home load before the WeaponButton is tapped, and one second for the weapon UI to
    /// open.
    /// </summary>
    private static void OpenWeapons()
    {
        TestHost.Reset();
        UserInformation.hasGetBonus = true;
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        LoadingView.LoadLevelAsync(SceneType.Home);
        EngineHost.Run(0.2f);
        TestHost.Tap("Menu(Clone)/HomePage/WeaponButton");
        EngineHost.Run(1f);
    }

    /// <summary>
    /// Down, one move of dy, and an up at the moved point, so all the distance lies in the Moved
    /// step. The 0.3 s run then lets the screen react before the caller asserts.
    /// </summary>
    private static void Drag(Component c, float dy)
    {
        Vector3 p = c.transform.position;
        TestHost.Touch(p, TouchPhase.Began);
        TestHost.Touch(p + new Vector3(0, dy, 0), TouchPhase.Moved);
        TestHost.Touch(p + new Vector3(0, dy, 0), TouchPhase.Ended);
        EngineHost.Run(0.3f);
    }

    /// <summary>
    /// The list's items in container order, copied into an array.
    /// </summary>
    private static GameObject[] Guns(string list)
    {
        UIContainer c = TestHost.Find(Ui + "GunlistBottom/" + list).GetComponent<UIContainer>();
        return Enumerable.Range(0, c.Count).Select(i => c[i]).ToArray();
    }

    private static string Text(GameObject o, string path)
    {
        return o.transform.Find(path).GetComponent<NativeTextSprite>().text;
    }

    /// <summary>
    /// A snapshot of the upgrade items; the array holds references, so later reads see each item's
    /// current state after further touches.
    /// </summary>
    private static UpdateItem[] Items()
    {
        return TestHost.Find(Ui + "UpdateItemList").GetComponent<UpdateItemsControl>().items.ToArray();
    }

    [Fact]
    public void ListsSplitByPositionAndATapSelectsAGun()
    {
        OpenWeapons();
        GameObject[] main = Guns("MainGunList");
        // Expected names: every GunType, in enum order, whose data has position 1 for the main
        // list or 2 for the sub list, with underscores shown as spaces, so Desert_Hawk reads
        // "Desert Hawk".
        string[] names(int position) => ((GunType[])Enum.GetValues(typeof(GunType)))
            .Where(t => GunDataSettings.GetGunData((int)t).position == position).Select(t => t.ToString().Replace("_", " ")).ToArray();
        Assert.Equal(names(1), main.Select(g => Text(g, "GunName")));
        Assert.Equal(names(2), Guns("SubGunList").Select(g => Text(g, "GunName")));
        // The equipped first gun shows its EquipedTag, not its OwnedTag, and carries the selection
        // marker as a child.
        Assert.True(main[0].transform.Find("EquipedTag").gameObject.activeSelf);
        Assert.False(main[0].transform.Find("OwnedTag").gameObject.activeSelf);
        Assert.Equal(main[0].transform, TestHost.Find(Ui + "GunlistBottom").GetComponent<GunListControl>().mainGunSelect.transform.parent);

        // A vertical drag on an item scrolls the items, not the list, and selects nothing.
        Drag(main[1].transform.Find("TouchObj"), 40);
        Assert.Equal(GunType.Assault_Rifle, WeaponUIControl.selectedMainGun);
        Assert.Equal((-10f, 50f), (TestHost.Find(Ui + "GunlistBottom/MainGunList").transform.position.y, main[1].transform.position.y));

        // A still tap on the third item selects Desert_Hawk. A second later the marker sits under
        // that item, which is scrolled to y -50 (checked to one decimal place); the name panel
        // shows the gun, its Light is off and no upgrade item takes touches.
        Vector3 p = main[2].transform.Find("TouchObj").position;
        TestHost.Touch(p, TouchPhase.Began);
        TestHost.Touch(p, TouchPhase.Ended);
        EngineHost.Run(1f);
        Assert.Equal(GunType.Desert_Hawk, WeaponUIControl.selectedMainGun);
        Assert.Equal(main[2].transform, TestHost.Find(Ui + "GunlistBottom").GetComponent<GunListControl>().mainGunSelect.transform.parent);
        Assert.Equal(-50f, main[2].transform.position.y, 1);
        Assert.Equal("Desert Hawk", TestHost.Find(Ui + "CurrentSelectGun/GunName").GetComponent<NativeTextSprite>().text);
        Assert.False(TestHost.Find(Ui + "CurrentSelectGun").transform.Find("Light").gameObject.activeSelf);
        Assert.All(Items(), i => Assert.False(i.touchObj.isTouchAble));

        // Switching to sub weapons deactivates the main list itself and makes the sub list active
        // in the hierarchy.
        TestHost.Tap(Ui + "WeaponChoose/SubWeaponButton/TouchObj");
        Assert.False(TestHost.Find(Ui + "GunlistBottom").transform.Find("MainGunList").gameObject.activeSelf);
        Assert.True(TestHost.Find(Ui + "GunlistBottom/SubGunList").activeInHierarchy);
    }

    [Fact]
    public void SwipesStepAlongTheGunChainsAndStopAtTheEnds()
    {
        OpenWeapons();
        // Swipes start on the upgrade area's touch object; one drag moves at most one gun along
        // the chain.
        Component area = TestHost.Find(Ui + "UpdateItemList/TouchObj").transform;
        // Assault_Rifle starts the main chain, so a downward swipe keeps it. An upward swipe steps
        // to Storm_Rifle, and from Eagle_Eye, the last gun, it stays put.
        Drag(area, -100);
        Assert.Equal(GunType.Assault_Rifle, WeaponUIControl.selectedMainGun);
        // A drag that starts on a card swipes too.
        Drag(Items()[1].touchObj, 100);
        Assert.Equal(GunType.Storm_Rifle, WeaponUIControl.selectedMainGun);
        HomeUIController.SelectGun(GunType.Eagle_Eye);
        Drag(area, 100);
        Assert.Equal(GunType.Eagle_Eye, WeaponUIControl.selectedMainGun);

        HomeUIController.SelectGun(GunType.Ray_Gun);
        // Even a 200 drag moves only one step, from Ray_Gun to Frost_Beam.
        Drag(area, 200);
        Assert.Equal(GunType.Frost_Beam, WeaponUIControl.selectedSubGun);
        Drag(area, -100);
        Drag(area, -100);
        Assert.Equal(GunType.Sun_Torch, WeaponUIControl.selectedSubGun);
        // Sub guns show Range in the fourth item, main guns ClipSize; ShowWeaponUpgradeItem folds 4 into it.
        Assert.Equal(GunProperty.Range, Items()[3].index);
        HomeUIController.SelectGun(GunType.Assault_Rifle);
        Assert.Equal(GunProperty.ClipSize, Items()[3].index);
        HomeUIController.ShowWeaponUpgradeItem((int)GunProperty.Range);
        Assert.True(Items()[3].isSelected);
        // A drag of only 10 is enough to fold the opened item again.
        Drag(area, 10);
        Assert.False(Items()[3].isSelected);
    }

    [Fact]
    public void TheButtonBuysThenEquipsTheSelectedGun()
    {
        OpenWeapons();
        // The same button buys and then equips. On the first sub gun, the first tap takes the
        // price, leaving 1800 coins, and changes the label to Equip without equipping. The second
        // tap equips Vulcan and hides the button.
        string button = Ui + "CurrentSelectGun/CoinsBuy";
        TestHost.Tap(Ui + "WeaponChoose/SubWeaponButton/TouchObj");
        TestHost.Tap(button);
        Assert.Equal(1800, UserInformation.coins);
        Assert.Equal("Equip", TestHost.Find(button + "/Price").GetComponent<NativeTextSprite>().text);
        Assert.Equal(0, UserInformation.secondaryGunId);
        TestHost.Tap(button);
        Assert.Equal((int)GunType.Vulcan, UserInformation.secondaryGunId);
        Assert.False(TestHost.Find(button).activeSelf);
        Assert.True(Guns("SubGunList")[0].transform.Find("EquipedTag").gameObject.activeSelf);

        // An owned gun skips the purchase: one tap equips Storm_Rifle as the main gun, leaves the
        // sub gun as it was, and moves the main list's tags from the first item to the second.
        UserInformation.AddGun((int)GunType.Storm_Rifle);
        TestHost.Tap(Ui + "WeaponChoose/MainWeaponButton/TouchObj");
        HomeUIController.SelectGun(GunType.Storm_Rifle);
        TestHost.Tap(button);
        Assert.Equal((int)GunType.Storm_Rifle, UserInformation.mainGunId);
        Assert.Equal((int)GunType.Vulcan, UserInformation.secondaryGunId);
        GameObject[] main = Guns("MainGunList");
        Assert.True(main[0].transform.Find("OwnedTag").gameObject.activeSelf);
        Assert.True(main[1].transform.Find("EquipedTag").gameObject.activeSelf);
    }

    [Fact]
    public void UpgradeTakesTheCostStopsAtTheCapAndAsksForCoinsWhenShort()
    {
        OpenWeapons();
        // The items stay the same objects across taps, and each tap runs half a second after its
        // touches so the screen can react.
        UpdateItem[] items = Items();
        Action<Component> tap = c =>
        {
            TestHost.Touch(c.transform.position, TouchPhase.Began);
            TestHost.Touch(c.transform.position, TouchPhase.Ended);
            EngineHost.Run(0.5f);
        };
        int coins = UserInformation.coins;
        int gems = UserInformation.diamond;
        // Folded away, the upgrade button takes no touch: the item behind it opens.
        tap(items[0].upgradeCoinsBt);
        Assert.Equal(coins, UserInformation.coins);
        Assert.True(items[0].isSelected);
        // Opening another item folds the one that is open, and tapping the open item folds it.
        tap(items[1].touchObj);
        Assert.False(items[0].isSelected);
        Assert.True(items[1].isSelected);
        tap(items[1].touchObj);
        Assert.False(items[1].isSelected);

        // With the first item open at level 0, a coin upgrade takes 100 and folds the item. A gem
        // upgrade then takes 4, giving level 2 and a shown value of 12.
        tap(items[0].touchObj);
        tap(items[0].upgradeCoinsBt);
        Assert.Equal(coins - 100, UserInformation.coins);
        Assert.False(items[0].isSelected);
        tap(items[0].touchObj);
        tap(items[0].upgradeDiamondsBt);
        Assert.Equal(gems - 4, UserInformation.diamond);
        int[] levels = UserInformation.GetGunLevel((int)GunType.Assault_Rifle);
        Assert.Equal(2, levels[0]);
        Assert.Equal("12", Text(items[0].gameObject, "Info/Value"));

        // GetGunLevel returns the stored array itself, so writing 4 into it sets the level.
        // RefreshGunInfo redraws the items before the next upgrade.
        levels[0] = 4;
        HomeUIController.RefreshGunInfo(GunType.Assault_Rifle);
        coins = UserInformation.coins;
        tap(items[0].touchObj);
        tap(items[0].upgradeCoinsBt);
        // From level 4 the coin step costs 500 and reaches 5, the cap. The item then takes no
        // touches, and a direct UpgradeGun call changes neither coins nor level.
        Assert.Equal(coins - 500, UserInformation.coins);
        Assert.Equal(5, levels[0]);
        Assert.False(items[0].touchObj.isTouchAble);
        HomeUIController.UpgradeGun(GunType.Assault_Rifle, GunProperty.Damage, GunCostType.Coins);
        Assert.Equal(coins - 500, UserInformation.coins);
        Assert.Equal(5, levels[0]);

        // With 50 coins, below the price, the second item's upgrade charges nothing, keeps level
        // 0, leaves the item open and shows the COINS_LACK text in a confirm window.
        UserInformation.coins = 50;
        tap(items[1].touchObj);
        tap(items[1].upgradeCoinsBt);
        Assert.Equal(50, UserInformation.coins);
        Assert.Equal(0, levels[1]);
        Assert.True(items[1].isSelected);
        Assert.Equal(StaticData.textSettings.COINS_LACK, TestHost.Find("ConfirmWindow(Clone)/Text").GetComponent<NativeTextSprite>().text);
    }
}
