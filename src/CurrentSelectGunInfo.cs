/*
 * Keeps the weapon screen's selected-gun panel in step with HomeUIController's refresh event,
 * subscribing in Awake and unsubscribing in OnDestroy. Refresh records the gun and redraws its
 * name, image, grey cover and button. The button equips an owned gun or buys an unowned one with
 * coins, and both paths raise the refresh event again so every listener redraws.
 */
using UnityEngine;

/// <summary>
/// The selected gun on the weapon screen: name, big image (greyed while not owned) and the
/// button that buys it, or equips it when owned but not equipped.
/// </summary>
public class CurrentSelectGunInfo : MonoBehaviour
{
    public Sprite image;
    public GameObject greyImage;
    public NativeTextSprite gunName;
    public TouchableObject coinsBuy;
    public NativeTextSprite price;
    private GunType _type;

    private void Awake()
    {
        HomeUIController.delegateOnRefreshGunInfo += Refresh;
        coinsBuy.SetClickEvent((obj) =>
        {
            SoundManager.GetInstance().Play("button", 1f);
            if (UserInformation.gunList.ContainsKey((int)_type))
            {
                // The thousands digit picks the list, as GunShowItem does: 1 main, else sub.
                if ((int)_type % 10000 / 1000 == 1)
                {
                    // Example: 11005 % 10000 is 1005, and 1005 / 1000 is 1, so it becomes the main
                    // gun.
                    UserInformation.mainGunId = (int)_type;
                }
                else
                {
                    UserInformation.secondaryGunId = (int)_type;
                }
                HomeUIController.RefreshGunInfo(_type);
                return;
            }
            int cost = GunDataSettings.GetGunData((int)_type).GetPrice();
            // With too few coins, choosing yes in the optional window opens the coin shop.
            // Choosing no does nothing, and nothing is bought.
            if (UserInformation.coins < cost)
            {
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.COINS_LACK, delegate
                {
                    ShopWindowView.GetInstance().Show(GoodsType.Coins);
                }, null);
                return;
            }
            // Coins are deducted and the gun is added before the refresh, so the redraw shows it
            // as owned.
            UserInformation.coins -= cost;
            UserInformation.AddGun((int)_type);
            HomeUIController.RefreshGunInfo(_type);
        });
    }

    private void Refresh(GunType type)
    {
        _type = type;
        bool owned = UserInformation.gunList.ContainsKey((int)type);
        gunName.text = type.ToString().Replace("_", " ");
        image.SetImageRegion(GunDataSettings.GetGunBigImageByID((int)type));
        greyImage.SetActive(!owned);
        // A CurrentSelectGun is required on the same object; without one, the next line throws.
        CurrentSelectGun light = GetComponent<CurrentSelectGun>();
        light.type = type;
        light.SetVisible(owned);
        // The button is hidden for a gun already equipped in either slot.
        coinsBuy.gameObject.SetActive((int)type != UserInformation.mainGunId && (int)type != UserInformation.secondaryGunId);
        // Owned guns show the equip label; other guns show their price.
        price.text = owned ? StaticData.textSettings.EQUIP_BUTTON : "" + GunDataSettings.GetGunData((int)type).GetPrice();
    }

    public void HideGreyImage()
    {
        greyImage.SetActive(false);
    }

    private void OnDestroy()
    {
        HomeUIController.delegateOnRefreshGunInfo -= Refresh;
    }
}
