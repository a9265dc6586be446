using UnityEngine;

/// <summary>
/// The selected gun on the weapon screen: name, big image (greyed while not owned) and the
/// coins button that buys it.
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
            int cost = GunDataSettings.GetGunData((int)_type).GetPrice();
            if (UserInformation.coins < cost)
            {
                ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.COINS_LACK, delegate
                {
                    ShopWindowView.GetInstance().Show(GoodsType.Coins);
                }, null);
                return;
            }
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
        CurrentSelectGun light = GetComponent<CurrentSelectGun>();
        light.type = type;
        light.SetVisible(owned);
        coinsBuy.gameObject.SetActive(!owned);
        price.text = "" + GunDataSettings.GetGunData((int)type).GetPrice();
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
