/*
 * The weapon upgrade screen. It finds its child controllers by name, keeps the selected main and
 * sub guns in static fields, and works with HomeUIController events. Init loads the selections
 * from UserInformation, builds the gun list, and connects the main/sub chooser to show the
 * matching list and refresh that gun. It then refreshes every GunType. Show opens the screen for
 * main or sub, Hide closes it and resets needChangeValue, and Start queues the tutorial steps.
 */
using UnityEngine;
using System.Collections;   //提升武器选择的界面   

public class WeaponUIControl : MonoBehaviour
{
    private GunListControl _gunListControl;
    private WeaponChooseControl _weaponChooseControl;
    private UpdateItemsControl _updateItemsControl;
    private CurrentSelectGunInfo _currentSelectGunInfo;

    private GunListControl gunListControl
    {
        get
        {
            if (_gunListControl == null)
            {
                _gunListControl = transform.Find("GunlistBottom")
                    .GetComponent<GunListControl>();
            }
            return _gunListControl;
        }
    }

    private WeaponChooseControl weaponChooseControl
    {
        get
        {
            if (_weaponChooseControl == null)
            {
                _weaponChooseControl = transform.Find("WeaponChoose")
                    .GetComponent<WeaponChooseControl>();
            }
            return _weaponChooseControl;
        }
    }

    private UpdateItemsControl updateItemsControl
    {
        get
        {
            if (_updateItemsControl == null)
            {
                _updateItemsControl = transform.Find("UpdateItemList")
                    .GetComponent<UpdateItemsControl>();
            }
            return _updateItemsControl;
        }
    }

    private CurrentSelectGunInfo currentSelectGunInfo
    {
        get
        {
            if (_currentSelectGunInfo == null)
            {
                _currentSelectGunInfo = transform.Find("CurrentSelectGun")
                    .GetComponent<CurrentSelectGunInfo>();
            }
            return _currentSelectGunInfo;
        }
    }

    public static GunType selectedMainGun;      //当前选中的主武器类型
    /// <summary>
    /// Keeps Vulcan unless Init finds a nonzero secondary gun id.
    /// </summary>
    public static GunType selectedSubGun = GunType.Vulcan;   //副武器，默认是是突击的类型武器

    /// <summary>
    /// Written by Show to record which side the screen opened on.
    /// </summary>
    public static bool isMainShow = true;

    public static bool needChangeValue = false;      //是否需要改变增加的属性的值


    private void Awake()
    {
        HomeUIController.delegateHideWeapon += Hide;   //隐藏整个界面的东西——主武器还是副武器的界面
        // Links the static move event to this screen's gun list; AutoMoveGunList raises it.
        delegateOnMoveGunList += gunListControl.AutoMoveWhenSelected;  //放大icon
    }


    public static event System.Action<int, float> delegateOnMoveGunList;
    /// <summary>
    /// With no subscriber, the call does nothing.
    /// </summary>
    public static void AutoMoveGunList(int pos, float offset)  //点击icon的时候自动移动
    {
        if (delegateOnMoveGunList != null)
        {
            delegateOnMoveGunList(pos, offset);
        }
    }

    /// <summary>
    /// 显示当前提升武器的界面，点击三角形提升按钮后，界面被呼出，隐藏主页面
    /// </summary>
    /// <param name="isMain">显示主武器或副武器的UI</param>
    public void Show(bool isMain)
    {
        SoundManager.GetInstance().Play("list_in", 1.0f);
        isMainShow = isMain;
        gameObject.SetActive(true);   //提升的武器的界面全部显示
        gunListControl.ShowGunList(isMain);  //展示主武器或副武器(武器商店左侧列表) 
        if (isMain)  
        {
            HomeUIController.RefreshGunInfo(selectedMainGun);  //刷新枪支的提升信息
        }
        else
        {
            HomeUIController.RefreshGunInfo(selectedSubGun);
        }
        // Uses the cached field directly; Init fills it through the weaponChooseControl property,
        // so Init must run before Show.
        _weaponChooseControl.SetShowState(isMain);  //两个之间的选择
    }

    /// <summary>
    /// 隐藏整个提升的界面
    /// </summary>
    public void Hide()
    {

        gameObject.SetActive(false);
        // Leaving the screen resets the pending value-change flag.
        needChangeValue = false;
        currentSelectGunInfo.HideGreyImage();   
    }


    /// <summary>
    /// 初始化所有的按钮信息
    /// </summary>
    public void Init()
    {
        selectedMainGun = (GunType)UserInformation.mainGunId;
        // An id of 0 means no saved secondary gun, so the default stays.
        if (UserInformation.secondaryGunId != 0)
        {
            selectedSubGun = (GunType)UserInformation.secondaryGunId;     
        }
        gunListControl.InitGunList();
        weaponChooseControl.delegateWeaponChoose = (bool chooseMain) =>  //选择武器之后的一些信息
        {
            gunListControl.ShowGunList(chooseMain);  //左侧整个列表的显示
            gunListControl.ShowWeaponAnimation(chooseMain);   //特效
            if (chooseMain)
            {
                HomeUIController.RefreshGunInfo(selectedMainGun);  //主武器信息
            }
            else
            {
                HomeUIController.RefreshGunInfo(selectedSubGun);   //副武器信息
            }
        };
        var gunTypes = System.Enum.GetValues(typeof(GunType));
        // Walks every value defined in GunType and refreshes each one.
        for (int i = 0; i < gunTypes.Length; i++)
        {
            HomeUIController.RefreshGunInfo((GunType)gunTypes.GetValue(i));   //刷新单个枪的升级信息
        }

    }

    private void Start()
    {
        ShowTutorial();
    }

    private void ShowTutorial()
    {
        // Adds tutorial steps aimed at the coins buy button and then at the first upgrade row;
        // finishing the second step starts ShowUpgradeTuto.
        TutorialsControler.ShowSmallTutorial(2, 3, PersonType.COMMANDER,
                currentSelectGunInfo.coinsBuy.GetComponent<Rectangle>(), () =>
                {
                    TutorialsControler.NextStep();
                }, false);
        TutorialsControler.ShowSmallTutorial(4, 3, PersonType.COMMANDER,
              updateItemsControl.items[0].touchObj.rectangle, () =>
              {
                  StartCoroutine(ShowUpgradeTuto());
              }, false);
    }

    private IEnumerator ShowUpgradeTuto()
    {
        // Blocks all touches during the 0.6 s wait, then points the next step at row 0's coin
        // upgrade button.
        TouchManager.SetAllTouchAble(false);
        yield return new WaitForSeconds(0.6f);
        TouchManager.SetAllTouchAble(true);
        TutorialsControler.ShowSmallTutorial(4, 4, PersonType.COMMANDER,
              updateItemsControl.items[0].upgradeCoinsBt.rectangle, () =>
              {
                  TutorialsControler.NextStep();
              }, false);
    }

    private void OnDestroy()
    {
        // Unsubscribes both static handlers so they stop calling this destroyed screen.
        delegateOnMoveGunList -= gunListControl.AutoMoveWhenSelected;
        HomeUIController.delegateHideWeapon -= Hide;
    }
}
