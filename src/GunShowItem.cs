/*
 * Displays a single gun entry: its name, image, category icon, region text, discount tag, and
 * owned, equipped or locked markers. Awake subscribes the entry to two static HomeUIController
 * events, and OnDestroy removes them, so every live entry hears each raised gun type. Awake also
 * wires a touch click that ignores drags. SelectGun acts only when the raised type equals this
 * entry's gun. It then records the selection in WeaponUIControl, refreshes gun info, scrolls the
 * owning list, and runs the delegateClick handler the list assigned. Init must run to set the
 * entry's gun type before its state means anything.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms.Impl;

public class GunShowItem : MonoBehaviour
{
    /// <summary>
    /// Indexed by category minus one, so a category of 1 uses element 0.
    /// </summary>
    public List<TextureRegion> category;
    /// <summary>
    /// Sprite that shows the region picked from category in Init.
    /// </summary>
    public Sprite categoty;
    public GameObject equipedTag;
    public GameObject ownedTag;
    /// <summary>
    /// Hidden in Awake. Init shows it only once the unlocked region has reached the gun's discount
    /// region.
    /// </summary>
    public GameObject discountTag;
    public GameObject lockIcon;
    
    private NativeTextSprite _gunNameText;

    private NativeTextSprite gunNameText
    {
        get
        {
            if (_gunNameText == null)
            {
                _gunNameText = transform.Find("GunName").GetComponent<NativeTextSprite>();
            }
            return _gunNameText;
        }
    }

    public NativeTextSprite locationText;
    private Sprite _image;

    private Sprite image
    {
        get
        {
            if (_image == null)
            {
                _image = transform.Find("GunImage").GetComponent<Sprite>();
            }
            return _image;
        }
    }
  

    private TouchableObject _touchObj;

    private TouchableObject touchObj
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
    /// Holds the enum's default value until Init assigns it.
    /// </summary>
    private GunType _gunType;

    private GameObject _categoryObject;

    private GameObject categoryObject
    {
        get
        {
            if (_categoryObject == null)
            {
                
                _categoryObject = transform.Find("Category").gameObject;
            }
            return _categoryObject;
        }
    }

    private GameObject _location;

    private GameObject location
    {
        get
        {
            if (_location == null)
            {

                _location = transform.Find("Location").gameObject;
            }
            return _location;
        }
    }
  

    public Action delegateClick;
    void Awake()
    {
        HomeUIController.delegateOnRefreshGunInfo += SetGunState;
        HomeUIController.delegateSelectGun += SelectGun;
        discountTag.SetActive(false);
       
        touchObj.SetClickEvent((TouchWrapper obj) =>
        {
            // A touch that moved more than 20 units vertically between press and release counts as
            // a list drag, not a tap.
            if (Mathf.Abs(obj.downPosition.y - obj.position.y) > 20)
            {
                return;
            }
            SoundManager.GetInstance().Play("button", 1f);
            SelectGun(_gunType);
        });
    }
    void SelectGun(GunType type)
    {
        if (type == _gunType)
        {
            // Uses the same thousands-digit rule as the list builder to decide between main and
            // sub gun.
            var isMainGun = (int)_gunType%10000/1000 == 1;
            if (isMainGun)
            {
                WeaponUIControl.selectedMainGun = _gunType;
            }
            else
            {
                WeaponUIControl.selectedSubGun = _gunType;
            }
            HomeUIController.RefreshGunInfo(_gunType);
            // Passes the thousands digit as the list selector, with dy = -50 - world y. For
            // example, an entry at y = 120 gives dy = -170.
            WeaponUIControl.AutoMoveGunList((int)_gunType % 10000 / 1000, -50-transform.position.y);
            // Entries without an assigned handler still record the selection and refresh.
            if (delegateClick != null)
            {
                delegateClick();
            }
        }
    }

    private NativeTextSprite _discountText;
    private NativeTextSprite discountText
    {
        get
        {
            if (_discountText == null)
            {
                _discountText = discountTag.transform.FindChild("Text").GetComponent<NativeTextSprite>();
            }
            return _discountText;
        }
    }


    /// <summary>
    /// Unsubscribing here keeps the static events from calling into destroyed entries.
    /// </summary>
    void OnDestroy()
    {
        HomeUIController.delegateSelectGun -= SelectGun;
        HomeUIController.delegateOnRefreshGunInfo -= SetGunState;
    }

    public void Init(GunType type,int i)
    {
        // Each underscore in the enum name is shown as a space.
        gunNameText.text = type.ToString().Replace("_", " ");
        image.SetImageRegion(GunDataSettings.GetGunBigImageByID((int)type));
        _gunType = type;
        SetGunState(_gunType);
        GunBaseData data =GunDataSettings.GetGunData((int)type);
        locationText.text = "" + data.regionText;

        // A category value of 0 or below, or one larger than the list, would fall outside
        // category.
        categoty.SetImageRegion(category[(int)data.category-1]);
        if (MissionData.unlockRegion >=data.startDiscountRegion)
        {
            discountTag.SetActive(true);
            // A discount of 20 is shown as "20%".
            discountText.text = data.discount + "%";
        }
        else
        {
            discountTag.SetActive(false);
        }
    }

    private void AutoMoveWhenSelected(float dy)
    {
       iTween.MoveBy(gameObject, iTween.Hash("speed", 500,"amount", (new Vector3(0, dy, 0)), "easetype", iTween.EaseType.easeOutCubic));

    }

    /// <summary>
    /// Reads _gunType rather than its argument, so each entry refreshes its own state whatever type
    /// is raised. Owned guns use the normal shader and unowned ones grey scale. An equipped gun
    /// shows the equipped tag in place of the owned tag.
    /// </summary>
    public void SetGunState(GunType type)
    {

        if (UserInformation.gunList.ContainsKey((int)_gunType))
        {
            ownedTag.SetActive(true);
            lockIcon.SetActive(false);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.UnlitTransparentVertexColor);
        }
        else
        {
            ownedTag.SetActive(false);
            lockIcon.SetActive(true);
            ShaderAssetManager.ChangeSpriteShader(image, ShaderName.GreyScale);
        }
        if ((int)_gunType == UserInformation.mainGunId || (int)_gunType == UserInformation.secondaryGunId)
        {
            equipedTag.SetActive(true);
            ownedTag.SetActive(false);
        }
        else
        {
            equipedTag.SetActive(false);
        }
        
    }
    /// <summary>
    /// Tints the location background, location text, category icon and gun name with the same
    /// colour.
    /// </summary>
    public void SetColor(Color color)
    {
        location.GetComponent<RectMesh>().Color=color;
        locationText.GetComponent<TextMeshWrapper>().Color =color;
        categoryObject.GetComponent<RectMesh>().Color = color;
        gunNameText.GetComponent<TextMeshWrapper>().Color =color;
    }

}
