/*
 * Shows one shop tile and starts its purchase. Initial has to be called before the tile is used.
 * It stores the goods type and index, fills the image, title, price and amount from ConstantData
 * and the text settings, picks the discount badge, and installs the click handler. Coin, gem and
 * package tiles call BuyByMoney, which maps type and index onto one flat IAPHelper product table.
 * Entrance tiles instead open the shop on the GoodsType whose value equals their index.
 */
using com.lantevan.shop;
using UnityEngine;

public class GoodsItem : BaseMonoBehaviour
{
    public Sprite image;
    public Sprite icon;
    public GameObject grayBg;
    /// <summary>
    /// Package images are indexed by package index, and Initial reads entries 0..3. Entrance tile 0
    /// reuses entry 0.
    /// </summary>
    public TextureRegion[] packageImages = new TextureRegion[4];
    public TextureRegion[] iconTextures;
    /// <summary>
    /// Badge backgrounds: entry 0 marks the best-value coin or gem tile, entry 2 the most popular
    /// one, and entry 1 a featured package.
    /// </summary>
    public TextureRegion[] tagTextures;
    public NativeTextSprite title;
    public NativeTextSprite priceText;
    public TouchableObject button;
    public NativeTextSprite number;
    public GameObject packageUI;
    public Sprite discountTag;
    public NativeTextSprite discountValue;
    public NativeTextSprite discountDes;

    private int _index;
    private GoodsType _goodsType;
    /// <summary>
    /// Dollar price read from ConstantData. Entrance tiles replace the price text with the buy
    /// label.
    /// </summary>
    private float _price;
    /// <summary>
    /// Only coin and gem tiles set this amount; package tiles hide the number field.
    /// </summary>
    private int _amount;
    private CostType _costType;

    private void Awake()
    {
        packageUI.SetActive(false);
    }

    /// <summary>
    /// Products are offset by type: gems start at 0, coins at 6 and packages at 13. For example,
    /// coin tile 2 buys product 8 and package 1 buys product 14. SetGemsID receives the same offset
    /// index just before the purchase starts, while ClickPay gets the raw index.
    /// </summary>
    private void BuyByMoney()
    {
        DataAnalysis.ClickPay(_index);

        if (_goodsType == GoodsType.Coins)
        {
            IAPHelper.SetGemsID(_index + 6);
            IAPHelper.LaunchPurchase(IAPHelper.iapEvent[_index + 6]);
        }
        else if (_goodsType == GoodsType.Diamonds)
        {
            IAPHelper.SetGemsID(_index);
            IAPHelper.LaunchPurchase(IAPHelper.iapEvent[_index]);
        }
        else
        {
            IAPHelper.SetGemsID(_index + 13);
            IAPHelper.LaunchPurchase(IAPHelper.iapEvent[_index + 13]);
        }
    }

    private void SetDiscountState()
    {
        // Resets first, because RefreshPackage re-runs Initial on an existing tile, and an old
        // badge or line would otherwise stay.
        discountTag.gameObject.SetActive(false);
        discountDes.text = string.Empty;

        if (_goodsType == GoodsType.Coins || _goodsType == GoodsType.Diamonds)
        {
            // Coin and gem tiles share badges by index: 5 is best value, 2 is most popular, 3 and
            // 4 get only a bonus line, and 0 and 1 get nothing.
            if (_index == 5)
            {
                discountDes.text = "GET 60% MORE FREE";
                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[0]);
                discountValue.text = "BEST VALUE!";
            }
            else if (_index == 2)
            {
                discountDes.text = "GET 20% MORE FREE";
                discountTag.sprite.SetImageRegion(tagTextures[2]);
                discountTag.gameObject.SetActive(true);
                discountValue.text = "MOST POPULAR!";
            }
            else if (_index == 0 || _index == 1)
            {
                discountDes.text = string.Empty;
            }
            else if (_index == 3)
            {
                discountDes.text = "GET 25% MORE FREE";
            }
            else if (_index == 4)
            {
                discountDes.text = "GET 33% MORE FREE";
            }
        }
        else if (_goodsType == GoodsType.Package)
        {
            // The current starter pack is featured. When StarterPack reports -1, package 3 is
            // featured instead.
            if (_index == StarterPack.GetCurrentPackageIndex())
            {
                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[1]);
                discountValue.text = "FEATURED!";
            }
            else if (StarterPack.GetCurrentPackageIndex() == -1 && _index == 3)
            {
                discountTag.gameObject.SetActive(true);
                discountTag.sprite.SetImageRegion(tagTextures[1]);
                discountValue.text = "FEATURED!";
            }
        }
    }

    public int GetIndex()
    {
        return _index;
    }

    /// <summary>
    /// For Coins, Diamonds and Package, index selects the row in that type's table. For Entrance it
    /// selects the tile (0 packages, 1 coins, 2 gems). The same value later picks the purchase
    /// product or the shop page.
    /// </summary>
    public void Initial(GoodsType type, int index, CostType costType = CostType.Money, float discount = 1)
    {
        _goodsType = type;
        _index = index;

        if (type == GoodsType.Coins)
        {
            image.SetImageRegion(CommonTextureManager.GetGoodsImage(CommodityType.Coin, _index));

            icon.gameObject.SetActive(true);

            icon.SetImageRegion(iconTextures[0]);
            _amount = (int) ConstantData.coinsData[_index, 0];

            title.text = StaticData.textSettings.COINS_ITEM_NAMES[index];
            _price = ConstantData.coinsData[_index, 1];
        }
        else if (type == GoodsType.Diamonds)
        {
            image.SetImageRegion(CommonTextureManager.GetGoodsImage(CommodityType.Diamond, _index));

            icon.gameObject.SetActive(true);

            icon.SetImageRegion(iconTextures[1]);
            _amount = (int) ConstantData.gemsData[_index, 0];

            title.text = StaticData.textSettings.GEMS_ITEM_NAMES[index];
            _price = ConstantData.gemsData[_index, 1];
        }
        else if (type == GoodsType.Package)
        {
            image.SetImageRegion(packageImages[_index]);
            _price = ConstantData.packagePriceData[_index];

            title.text = StaticData.textSettings.Package_ITEM_NAMES[_index];
        }

        // Runs only after _goodsType and _index are stored, because the badge choice reads both.
        SetDiscountState();

        if (type != GoodsType.Entrance)
        {
            grayBg.SetActive(false);
            // Formats with two decimals, so a price of 4.99 shows as "$ 4.99".
            priceText.text = "$ " + _price.ToString("0.00");
            number.text = _amount.ToString();
        }
        else
        {
            grayBg.SetActive(true);
        }

        switch (type)
        {
            case GoodsType.Coins:
                icon.gameObject.SetActive(true);
                number.gameObject.SetActive(true);
                button.SetClickEvent(() =>
                    {
                        SoundManager.GetInstance().Play("button");
                        BuyByMoney();
                    });

                break;

            case GoodsType.Diamonds:
                icon.gameObject.SetActive(true);
                number.gameObject.SetActive(true);
                button.SetClickEvent(() =>
                    {
                        SoundManager.GetInstance().Play("button");
                        BuyByMoney();
                    });

                break;

            case GoodsType.Package:
                icon.gameObject.SetActive(false);
                number.gameObject.SetActive(false);
                button.SetClickEvent(() =>
                    {
                        SoundManager.GetInstance().Play("button");
                        BuyByMoney();
                    });

                break;

            case GoodsType.Entrance:
                icon.gameObject.SetActive(false);
                number.gameObject.SetActive(false);
                priceText.text = StaticData.textSettings.BUY_BUTTON;

                // The title and image chosen here need to agree with the page the click opens,
                // which is the GoodsType cast from this same index.
                if (_index == 2)
                {
                    title.text = "More Gems";
                    image.SetImageRegion(CommonTextureManager.GetDiamondImage(4));
                }
                else if (_index == 1)
                {
                    title.text = "More Coins";
                    image.SetImageRegion(CommonTextureManager.GetCoinImage(5));
                }
                else
                {
                    title.text = "Packages";
                    image.SetImageRegion(packageImages[0]);
                }

                button.SetClickEvent(() =>
                    {
                        SoundManager.GetInstance().Play("button");
                        ShopWindowView.GetInstance().Show((GoodsType) _index);
                    });
                break;
        }
    }
}
