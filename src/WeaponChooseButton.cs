/*
 * A MAIN or SUB tab that switches between its "Select" and "UnSelect" children and tints its
 * label. Init sets the label and the starting look, and attaches the click handler. A click plays
 * a sound and calls delegateClick but doesn't change the tab's own look; the owner does that
 * through SetSelect.
 */
using UnityEngine;
using System;

/// <summary>
/// 武器选择的图标
/// </summary>
public class WeaponChooseButton : MonoBehaviour {

    public Action delegateClick;
    /// <summary>
    /// These defaults hold only until Init sets both flags.
    /// </summary>
    private bool _isMainWeapon = true;
    private bool _isSelect = true;
    private GameObject _selectObj;
    private GameObject _unSelectObj;
    private TouchableObject _touchObj;
    private NativeTextSprite _text;

    private GameObject selectObj
    {
        get
        {
            if (_selectObj == null)
            {
                _selectObj = transform.Find("Select").gameObject;
            }
            return _selectObj;
        }
    }

    private GameObject unSelectObj
    {
        get
        {
            if (_unSelectObj == null)
            {
                _unSelectObj = transform.Find("UnSelect").gameObject;
            }
            return _unSelectObj;
        }
    }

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

    private NativeTextSprite text
    {
        get
        {
            if (_text == null)
            {
                _text = transform.Find("Text").GetComponent<NativeTextSprite>();
            }
            return _text;
        }
    }

    /// <summary>
    /// 进来的话，主武器和副武器切换按钮
    /// </summary>
    /// <param name="isMainWeapon">是否为主武器</param>
    /// <param name="isSelect">是否选中</param>
    public void Init(bool isMainWeapon, bool isSelect)
    {
        _isMainWeapon = isMainWeapon;
        _isSelect = isSelect;
        SetSelect(_isSelect);
        selectObj.gameObject.SetActive(_isSelect);
        unSelectObj.gameObject.SetActive(!_isSelect);
        if (_isMainWeapon)
        {
            // Which label is used depends only on isMainWeapon.
            text.text = "MAIN";
           
        }
        else
        {
            text.text = "SUB";
        }
        touchObj.SetClickEvent((obj) =>
        {
            SoundManager.GetInstance().Play("button", 1.0f);
            // Clicks do nothing beyond the sound until the owner assigns delegateClick.
            if (delegateClick != null)
            {
                delegateClick();
            }
        });
    }

    /// <summary>
    /// 设置选择外观状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void SetSelect(bool isSelect)
    {
        if (isSelect)
        {
            selectObj.gameObject.SetActive(true);
            unSelectObj.gameObject.SetActive(false);
           
            // A selected label is white at 0.8 alpha; an unselected one is grey at 117/255, about
            // 0.46, with the same alpha.
            text.textMesh.Color = new Color(1f, 1f, 1f, 0.8f);
        }
        else
        {
            selectObj.gameObject.SetActive(false);
            unSelectObj.gameObject.SetActive(true);
            
            text.textMesh.Color = new Color(117f/255.0f, 117f / 255.0f, 117f / 255.0f, 0.8f);
        }
    }
}
