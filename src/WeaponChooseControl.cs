/*
 * Pairs a main and a sub WeaponChooseButton so that one shows as selected and the other doesn't,
 * and reports the choice through delegateWeaponChoose. Awake starts with main selected, and both
 * buttons' clicks route into SetShowState.
 */
using UnityEngine;
using System;

public class WeaponChooseControl : MonoBehaviour
{


    private WeaponChooseButton _mainWeaponButton;
    private WeaponChooseButton _subWeaponButton;
    public System.Action<bool> delegateWeaponChoose;

    private WeaponChooseButton mainWeaponButton
    {
        get
        {
            if (_mainWeaponButton == null)
            {
                _mainWeaponButton = transform.Find("MainWeaponButton")
                    .GetComponent<WeaponChooseButton>();
            }
            return _mainWeaponButton;
        }
    }

    public WeaponChooseButton subWeaponButton
    {
        get
        {
            if (_subWeaponButton == null)
            {
                _subWeaponButton = transform.Find("SubWeaponButton")
                    .GetComponent<WeaponChooseButton>();
            }
            return _subWeaponButton;
        }
    }



    /// <summary>
    /// 初始化主武器和副武器的选择icon
    /// </summary>
    private void Awake()
    {
        mainWeaponButton.Init(true, true);
        subWeaponButton.Init(false, false);
        // Clicking a button re-applies the state even when it is already selected, so the listener
        // is notified again.
        mainWeaponButton.delegateClick = () =>
         {
             SetShowState(true);
         };
        subWeaponButton.delegateClick = () =>
         {
             SetShowState(false);
         };

    }

    /// <summary>
    /// 设置为主武器还是副武器的状态改变
    /// </summary>
    /// <param name="isMain"></param>
    public void SetShowState(bool isMain) //点击左侧的两个按钮，整个面板发生变化
    {
        // The two buttons are always set opposite to each other.
        mainWeaponButton.SetSelect(isMain);
        subWeaponButton.SetSelect(!isMain);
        // Until a listener is assigned, for example by WeaponUIControl.Init, only the button looks
        // change.
        if (delegateWeaponChoose != null)
        {
            delegateWeaponChoose(isMain);
        }
    }
}
