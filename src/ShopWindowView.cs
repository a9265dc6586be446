/*
 * Runs the shop as one persistent window with four horizontal lists: a front page of offers and
 * entrance tiles, plus full coin, gem and package lists. GetInstance instantiates the prefab and
 * fills every list once through Initial. Awake keeps the window across scene loads and subscribes
 * RefreshPackage to CommonUIControler.eventOnRefreshPackage. Show switches to a single list and
 * slides its tiles in, while Hide fires the stored callback. PlayerPrefControler.buyPackage and
 * buyResourcePackage decide which tiles are built and which are removed later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopWindowView : MonoBehaviour
{
    public NativeTextSprite title;

    public GameObject goodsItemPrefab;
    public GameObject offwall;

    /// <summary>
    /// Page last shown. Show compares against it to ignore a request for the page that is already
    /// open.
    /// </summary>
    private GoodsType _showType = GoodsType.Entrance;

    private List<GoodsItem> gemsItems;
    /// <summary>
    /// Front-page tiles in creation order. RefreshPackage reaches the first one by index.
    /// </summary>
    private List<GoodsItem> _items = new List<GoodsItem>();

    public UILandscapeList buyList;
    public UILandscapeList gemsList;
    public UILandscapeList coinsList;
    public UILandscapeList packageList;

    /// <summary>
    /// Set to true by Show and to false by Hide. It is static, so it can be read without an
    /// instance.
    /// </summary>
    public static bool isActive = false;

    private static ShopWindowView _instance = null;

    private System.Action _eventOnHide;

    private void Awake()
    {
        title.text = StaticData.textSettings.SHOP;

        gameObject.transform.position = new Vector3(0, 0, -250);
        _instance = this;

        // The window outlives scene loads, which is why OnDestroy unsubscribes from the static
        // refresh event.
        DontDestroyOnLoad(gameObject);

        CommonUIControler.eventOnRefreshPackage += RefreshPackage;

        // Tiles removed from these two lists are destroyed, not only detached. The coin and gem
        // lists get no such handler.
        buyList.container.delegateOnChildRemoved += RemoveChild;
        packageList.container.delegateOnChildRemoved += RemoveChild;
    }

    private void RemoveChild(GameObject child)
    {
        Destroy(child);
    }

    private void OnEnable()
    {
        // Each time the window is enabled, IAPHelper is asked to consume its cached purchases.
        IAPHelper.ConsumeCachedItems();
    }

    public static ShopWindowView GetInstance()
    {
        if (_instance == null)
        {
            _instance =
                (GameObject.Instantiate(PrefabAssetManager.Load("Local/CommonUI/ShopWindow", typeof (GameObject))) as
                 GameObject).GetComponent<ShopWindowView>();
            _instance.Initial();
        }

        return _instance;
    }

    private void OnDestroy()
    {
         CommonUIControler.eventOnRefreshPackage -= RefreshPackage;

        // Any exception while detaching from the list containers is swallowed, so the rest of
        // destruction continues.
        try
        {
            packageList.container.delegateOnChildRemoved -= RemoveChild;
            buyList.container.delegateOnChildRemoved -= RemoveChild;
        }
        catch (Exception)
        {
        }
    }

    private void Initial()
    {
        InitCoinsItem();
        InitGems();
        InitPackageItem();
        InitBuyItem();
    }

    private void InitBuyItem()
    {
        int itemNums;

        // After three packages and the resource package are bought, the front page drops the
        // package offer and the Packages entrance, leaving 4 tiles instead of 6.
        if (PlayerPrefControler.buyPackage >= 3 && PlayerPrefControler.buyResourcePackage == 1)
        {
            itemNums = 4;
        }
        else
        {
            itemNums = 6;
        }

        for (int i = 0; i < itemNums; i++)
        {
            var item = (GameObject.Instantiate(goodsItemPrefab)).GetComponent<GoodsItem>();
            item.transform.parent = buyList.container.transform;
            // Tiles sit 290 apart starting at x = -450, so the sixth tile lands at 1000.
            item.transform.localPosition = new Vector3(-450 + 290 * i, 45, 0);
            buyList.container.AddItem(item.gameObject);
            _items.Add(item);
        }

        int package = StarterPack.GetCurrentPackageIndex();

        if (PlayerPrefControler.buyPackage >= 3 && PlayerPrefControler.buyResourcePackage == 1)
        {
            _items[0].Initial(GoodsType.Coins, 2);
            _items[1].Initial(GoodsType.Diamonds, 2);
            _items[2].Initial(GoodsType.Entrance, 1);
            _items[3].Initial(GoodsType.Entrance, 2);
        }
        else
        {
            // With no current starter pack, the count of bought packages becomes the package
            // index. For example, three bought packages offer package 3.
            if (package == -1)
            {
                package = PlayerPrefControler.buyPackage;
            }

            _items[0].Initial(GoodsType.Package, package);
            _items[1].Initial(GoodsType.Coins, 2);
            _items[2].Initial(GoodsType.Diamonds, 2);
            _items[3].Initial(GoodsType.Entrance, 0);
            _items[4].Initial(GoodsType.Entrance, 1);
            _items[5].Initial(GoodsType.Entrance, 2);
        }
    }

    private void RefreshPackage(int index)
    {
        // Re-initialises the same front tile, choosing the package the same way InitBuyItem does.
        if (StarterPack.GetCurrentPackageIndex() != -1)
        {
            _items[0].Initial(GoodsType.Package, StarterPack.GetCurrentPackageIndex());
        }
        else
        {
            _items[0].Initial(GoodsType.Package, PlayerPrefControler.buyPackage);
        }

        var list = new List<GameObject>();

        // Index 3 is the resource package. Only that tile is removed from the package list; the
        // entrance is still trimmed below.
        if (index == 3)
        {
            for (int i = 0; i < packageList.container.Count; i++)
            {
                if (packageList.container[i].GetComponent<GoodsItem>().GetIndex() == index)
                {
                    packageList.container.RemoveItem(packageList.container[i]);
                    break;
                }
            }
        }

        // For any other index, every package tile up to the bought one is collected first and
        // removed afterwards, so the container is not changed while it is walked. For example,
        // buying package 1 removes tiles 0 and 1.
        for (int i = 0; index != 3 && i < packageList.container.Count; i++)
        {
            if (packageList.container[i].GetComponent<GoodsItem>().GetIndex() <= index)
            {
                list.Add(packageList.container[i]);
            }
        }

        try
        {
            foreach (var item in list)
            {
                packageList.container.RemoveItem(item);
            }

            // This is the same condition that gives InitBuyItem its 4-tile layout.
            if (PlayerPrefControler.buyPackage >= 3 && PlayerPrefControler.buyResourcePackage == 1)
            {
                // After the first removal the list shifts, so [2] refers to what was the fourth
                // tile (Packages).
                buyList.container.RemoveItem(buyList.container[0]);
                buyList.container.RemoveItem(buyList.container[2]);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            return;
        }
    }

    private void InitCoinsItem()
    {
        for (int i = 0; i < 6; i++)
        {
            var item = (GameObject.Instantiate(goodsItemPrefab)).GetComponent<GoodsItem>();
            item.transform.parent = coinsList.container.transform;
            item.transform.localPosition = new Vector3(-450 + 290*i, 45, 0);
            coinsList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Coins, i);
        }
    }

    private void InitPackageItem()
    {
        // Only packages not yet bought are created. buyPackage counts the bought packages, and
        // the first one left takes the first slot, as after a purchase removes the bought ones.
        for (int i = PlayerPrefControler.buyPackage; i < 3; i++)
        {
            var item = (GameObject.Instantiate(goodsItemPrefab)).GetComponent<GoodsItem>();
            item.transform.parent = packageList.container.transform;
            // Positions count from the first unbought package. With one bought, package 1 sits at
            // -450 and package 2 at -160.
            item.transform.localPosition = new Vector3(-450 + 290 * (i - PlayerPrefControler.buyPackage), 45, 0);
            packageList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Package, i);
        }

        // While unbought, the resource package (index 3) is appended in the next free slot, which
        // is computed from the current tile count.
        if (PlayerPrefControler.buyResourcePackage == 0)
        {
            var item = (GameObject.Instantiate(goodsItemPrefab)).GetComponent<GoodsItem>();
            item.transform.parent = packageList.container.transform;
            item.transform.localPosition = new Vector3(-450 + 290 * packageList.container.Count, 45, 0);
            packageList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Package, 3);
        }
    }

    private void InitGems()
    {
        for (int i = 0; i < 6; i++)
        {
            var item = (GameObject.Instantiate(goodsItemPrefab)).GetComponent<GoodsItem>();
            item.transform.parent = gemsList.container.transform;
            // Gem tiles sit at y 35, ten units lower than the tiles in the other lists.
            item.transform.localPosition = new Vector3(-450 + 290*i, 35, 0);
            gemsList.container.AddItem(item.gameObject);
            item.Initial(GoodsType.Diamonds, i);
        }
    }

    public void Show(GoodsType type = GoodsType.Entrance, System.Action eventOnHide = null)
    {
        // A request for the page already open is ignored. A different page switches in place.
        if (HomeUIController.homeState == UIViewState.Shop || HomeUIController.homeState == UIViewState.ShopSecond)
        {
            if (type == _showType)
            {
                return;
            }
        }

        // Outside the Home scene, this call only starts loading Home and returns without opening
        // the shop.
        if (LoadingView.currentScene != SceneType.Home)
        {
            LoadingView.LoadLevelAsync(SceneType.Home, null);
            return;
        }

        // Entrance is the top-level Shop state and plays the shop sound. Other pages count as
        // ShopSecond.
        if (type == GoodsType.Entrance)
        {
            SoundManager.GetInstance().Play("shop");
            HomeUIController.homeState = UIViewState.Shop;
        }
        else
        {
            HomeUIController.homeState = UIViewState.ShopSecond;
        }

        gameObject.SetActive(true);
        _showType = type;
        isActive = true;

        _eventOnHide = eventOnHide;

        // All four lists are hidden first. Then only the list for type is shown, and its tiles
        // slide in from 1280 units to the right over half a second.
        buyList.gameObject.SetActive(false);
        coinsList.gameObject.SetActive(false);
        packageList.gameObject.SetActive(false);
        gemsList.gameObject.SetActive(false);

        if (type == GoodsType.Entrance)
        {
            buyList.gameObject.SetActive(true);

            for (int i = 0; i < buyList.container.Count; i++)
            {
                iTween.MoveFrom(buyList.container[i], transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
        else if (type == GoodsType.Coins)
        {
            coinsList.gameObject.SetActive(true);
            for (int i = 0; i < coinsList.container.Count; i++)
            {
                iTween.MoveFrom(coinsList.container[i], transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
        else if (type == GoodsType.Diamonds)
        {
            gemsList.gameObject.SetActive(true);
            for (int i = 0; i < gemsList.container.Count; i++)
            {
                iTween.MoveFrom(gemsList.container[i], transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
        else if (type == GoodsType.Package)
        {
            packageList.gameObject.SetActive(true);
            for (int i = 0; i < packageList.container.Count; i++)
            {
                iTween.MoveFrom(packageList.container[i], transform.position + new Vector3(1280, 0, 0), 0.5f);
            }
        }
    }

    public void Hide()
    {
        isActive = false;
        gameObject.SetActive(false);

        // Cleared before the call, so a callback that reopens the shop keeps its new callback.
        System.Action eventOnHide = _eventOnHide;
        _eventOnHide = null;
        if(eventOnHide != null)
        {
            eventOnHide();
        }
    }
}
