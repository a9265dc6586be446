/*
 * One upgrade row for a single gun property. It finds its child objects by name on first use,
 * shows the property's current value and the next level's gain, and chooses which price panel to
 * show: coins, diamonds or both. RefreshInfo loads everything for a gun id from that gun's data
 * and the player's level for this property. The four upgrade buttons pass the current gun id,
 * property and currency to HomeUIController.UpgradeGun. A click on the row itself only reports its
 * property index through delegateClick, and the owner decides the selection.
 */
using UnityEngine;
using System;
using System.Collections;
using Utility;

/// <summary>
/// 单个item修改项，里面包含了点击后当前属性值，按钮升级消耗
/// </summary>
public class UpdateItem : MonoBehaviour
{

    /// <summary>
    /// The property this row stands for, also exposed as index; RefreshInfo may swap it between
    /// ClipSize and Range to suit the gun.
    /// </summary>
    private GunProperty _pro;
    private GameObject _selected;
    private GameObject _updateButtonWrapper;
    private TouchableObject _touchObj;
    private UpdateItemInfo _info;
    private NativeTextSprite _updateCost;//升级消耗
    #region 界面分离的代码
    /// <summary>
    /// Set by the owning list and called with the row's property as an int.
    /// </summary>
    public Action<int> delegateClick;
    private bool _isSelect;
    #endregion


    private GameObject selected
    {
        get
        {
            if (_selected == null)
            {
                _selected = transform.Find("Selected").gameObject;
            }
            return _selected;
        }
    }

    public bool isSelected
    {
        get
        {
            return _isSelect;
        }
    }
    public TextureRegion[] textures;

    private GameObject updateButtonWrapper
    {
        get
        {
            if (_updateButtonWrapper == null)
            {
                _updateButtonWrapper = transform.Find("UpdateButtonWrapper").gameObject;
            }
            return _updateButtonWrapper;
        }
    }

    private UpdateItemInfo info
    {
        get
        {
            if (_info == null)
            {
                _info = transform.Find("Info").GetComponent<UpdateItemInfo>();
            }
            return _info;
        }
    }

    public TouchableObject touchObj
    {
        get
        {
            if (_touchObj == null)
            {
                _touchObj = transform.Find("TouchObj").GetComponent<TouchableObject>();
            }
            return _touchObj;
        }
    }

    /// <summary>
    /// Unlike Init, the setter changes only _pro and leaves the info label untouched.
    /// </summary>
    public GunProperty index
    {
        get
        {
            return _pro;
        }
        set
        {
            _pro = value;
        }
    }

    /// <summary>
    /// The handlers read _id and _pro when clicked, so they act on whatever the last Init and
    /// RefreshInfo calls stored; before RefreshInfo, _id is still 0.
    /// </summary>
    private void Awake()
    {
        upgradeButtonCoins.SetClickEvent((obj) => //金币购买升级
        {
            HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Coins);
        });
        upgradeButtonDiamonds.SetClickEvent((obj) => //钻石购买升级
        {
            HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Diamonds);
        }); 
        upgradeCoinsBt.SetClickEvent((obj) => //金币购买升级
        {
            HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Coins);
        });
        upgradeDiamondsBt.SetClickEvent((obj) =>  //钻石购买升级
        {
            HomeUIController.UpgradeGun((GunType)_id, _pro, GunCostType.Diamonds);
        });
        touchObj.SetClickEvent((obj) =>  //自身的点击事件
        {
            SoundManager.GetInstance().Play("button", 1.0f);
            // The click sound plays in every case, but the click is forwarded only below the max
            // level and once the owner has assigned delegateClick.
            if (_level < HomeUIController.MaxGunLevel && delegateClick != null)
            {
                delegateClick((int)index);   //点击的时候改变状态
            }
        });
        // Starts deselected: the button wrapper is turned to x 90 and the gain arrow is hidden.
        SetSelect(false);
        // These are static events, so OnDestroy must remove both handlers.
        HomeUIController.delegateUpgradeGun += UpgradeGunAnimation;  //升级的时候执行当前物体的动画
        HomeUIController.delegateOnRefreshGunInfo += OnSelectGun;   //选中一个新武器的时候刷新当前信息
    }

    /// <summary>
    /// 初始化自身的属性,自身对应的那四个属性
    /// </summary>
    /// <param name="pro"></param>
    public void Init(GunProperty pro)
    {
        // Sets the property and its label only; values and prices are filled in later by
        // RefreshInfo.
        _pro = pro;
        info.propertyName = pro;   //对应的属性名
    }

    /// <summary>
    /// 升级之后的动画执行
    /// </summary>
    /// <param name="pro"></param>
    private void UpgradeGunAnimation(GunProperty pro)
    {
        // Every row receives every upgrade event, and only the row for the upgraded property
        // animates.
        if (_pro == pro)
        {
            StartCoroutine(PlayUpgradeAnimation());
        }
    }

    private int _id;
    private int _level;

    public TouchableObject upgradeCoinsBt;
    public TouchableObject upgradeDiamondsBt;
    //金币价格选中-钻石价格
    public NativeTextSprite upgradeCoinsText;
    public NativeTextSprite upgradeDiamondText;

    public Sprite image;
    /// <summary>
    /// 刷新升级界面时对于等级的价格，value，当前级别的属性值等等
    /// </summary>
    public void RefreshInfo(int id)
    {
        GunBaseData gunData = GunDataSettings.GetGunData(id);
        // For a position-2 gun this slot shows Range instead of ClipSize, and for a position-1 gun
        // the reverse; for example, a ClipSize row showing a position-2 gun becomes a Range row.
        if (gunData.position == 2 && _pro == GunProperty.ClipSize)  //切枪的时候，如果本身就是这监视 
        {
            Init(GunProperty.Range);
        }
        else if (gunData.position == 1 && _pro == GunProperty.Range)
        {
            Init(GunProperty.ClipSize);
        }
        int index = (int)_pro;
        _id = id;
        // _level indexes the value and cost tables below, keyed by property.
        _level = UserInformation.GetGunLevel(id)[index];   //当前枪的对应属性的当前级别
        if (UserInformation.gunList.ContainsKey(id))  //解锁了这支枪,这个枪解锁了
        {
            touchObj.isTouchAble = true;
            lockBg.SetActive(false);
        }
        else
        {
            // A locked gun: the row can't be touched, the lock overlay shows with its mask at half
            // alpha, and the row is deselected.
            touchObj.isTouchAble = false;
            lockBg.SetActive(true);
            lockBg.transform.FindChild("Mask").GetComponent<RectMesh>().Color = new Color(1f, 1, 1, 0.5f);
            SetSelect(false);
        }
        float nowValue = gunData.upgradePropertyValue[_pro][_level];  //当前属性值，当前属性的数值
        float addValue;
        // At max level the gain passed to the info view is 0, because addValue equals nowValue,
        // and the price texts are left as they were.
        if (_level >= HomeUIController.MaxGunLevel)  //当前等级是最大等级的时候
        {
            touchObj.isTouchAble = false;
            addValue = nowValue;
            SetSelect(false);
        }
        else
        {
            // The same prices go both to the row's cost panels and to the upgrade button texts.
            upgradeCoinsCost.text = "" + gunData.upgradeCoinsCost[_pro][_level];
            upgradeDiamondsCost.text = "" + gunData.upgradeGemsCost[_pro][_level];
            upgradeCoinsText.text = "" + gunData.upgradeCoinsCost[_pro][_level];
            upgradeDiamondText.text = "" + gunData.upgradeGemsCost[_pro][_level];
            costByCoins.SetActive(false);
            costByDiamonds.SetActive(false);
            costByBoth.SetActive(false);
            // The panel is chosen by the text: a coin cost of "0" shows diamonds only; otherwise a
            // diamond cost of "0" shows coins only; otherwise both. If both prices are 0, the
            // diamonds panel is shown.
            if (upgradeCoinsCost.text == "0") //用钻石购买
            {
                costByDiamonds.SetActive(true);
            }
            else if (upgradeDiamondsCost.text == "0")  //用金币购买的
            {
                costByCoins.SetActive(true);
            }
            else
            {
                costByBoth.SetActive(true); //两者兼而有之的时候
            }
            // The gain shown comes from the next level's value; for example, now 10 and next 12
            // gives a gain of 2.
            addValue = gunData.upgradePropertyValue[_pro][_level + 1];  //属性值
            // The combined price panel moves along x by property: Damage 88, any other property
            // below 3 goes to 44, the rest 0; y stays 42.
            if (_pro == GunProperty.Damage)   //只有当前选择是威力的时候，两个值放在那里上半部
            {
                Utils.SetLocalPosition(costByBoth, new Vector2(88f, 42f));
            }
            else if ((int)_pro < 3)
            {
                Utils.SetLocalPosition(costByBoth, new Vector2(44f, 42f));
            }
            else
            {
                Utils.SetLocalPosition(costByBoth, new Vector2(0f, 42f));
            }
        }
        // StartCoroutine can't run on an inactive object, so a hidden row skips the info update
        // and keeps its old display.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(info.RefreshInfo(nowValue, addValue - nowValue, _level));
        }
        if (_pro == GunProperty.Damage)  //选的是威力的话
        {
            // Only the Damage row swaps in the gun category picture, indexed from 1; category 1
            // uses textures[0].
            image.SetImageRegion(textures[(int)gunData.category - 1]);
        }
    }

    /// <summary>
    /// 选中武器的时候，当前选中的那个武器是不是这个武器，如果不是的话就设置为没有选中
    /// </summary>
    /// <param name="type"></param>
    private void OnSelectGun(GunType type)
    {
        // Choosing any other gun clears this row's selection.
        if ((int)type != _id)
        {
            SetSelect(false);
        }
    }

    /// <summary>
    /// 设置是否是选中状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelect(bool isSelect)
    {
        _isSelect = isSelect;
        // The wrapper turns to x 0 to face out the upgrade buttons when selected (0.2 s, back
        // ease), and turns edge-on at 90 when deselected (0.14 s).
        selected.SetActive(isSelect);
        info.addValue.gameObject.SetActive(isSelect);  //箭头是否显示
        if (isSelect)   //选中的时候显示的是那另一半，没有选中的时候显示的是这边
        {
            iTween.RotateTo(updateButtonWrapper, iTween.Hash("x", 0, "easetype", iTween.EaseType.easeInOutBack, "time", 0.2f));

        }
        else
        {
            iTween.RotateTo(updateButtonWrapper, iTween.Hash("x", 90, "easetype", iTween.EaseType.easeInOutSine, "time", 0.14f));
        }
    }


    public GameObject lockBg;

    public GameObject costByCoins;
    public GameObject costByDiamonds;
    public GameObject costByBoth;
    public TouchableObject upgradeButtonCoins;
    public TouchableObject upgradeButtonDiamonds;
    public NativeTextSprite upgradeCoinsCost;
    public NativeTextSprite upgradeDiamondsCost;

    /// <summary>
    /// Plays the sound, starts the info animation at the current _level, then deselects the row;
    /// nothing runs after the final wait.
    /// </summary>
    private IEnumerator PlayUpgradeAnimation()
    {
        SoundManager.GetInstance().Play("upgrade_button", 1.0f);
        StartCoroutine(info.ShowUpgradeAnimation(_level));
        SetSelect(false);
        yield return new WaitForSeconds(0.6f);
    }

    /// <summary>
    /// 可点击状态
    /// </summary>
    /// <param name="isVisible"></param>
    /// <returns></returns>
    private IEnumerator isVisibleSelect(bool isVisible,float time)
    {
        // After time seconds, shows or hides both upgrade buttons together.
        yield return new WaitForSeconds(time);
        upgradeButtonCoins.gameObject.SetActive(isVisible);
        upgradeButtonDiamonds.gameObject.SetActive(isVisible);
    }



    private void OnDestroy()
    {
        // Unsubscribes so the static events no longer call into a destroyed row.
        HomeUIController.delegateUpgradeGun -= UpgradeGunAnimation;
        HomeUIController.delegateOnRefreshGunInfo -= OnSelectGun;
    }





    
}
