/*
 * Builds a login-choice panel. Awake sets and animates the title, finds four buttons by child
 * name, and wires each one to play the button sound and then invoke its matching public delegate
 * if the owner has set it. After wiring, the Amazon button is deactivated and the Google Plus
 * button activated, so the panel starts with three buttons shown.
 */
using System;
using UnityEngine;

public class ChooseLogon : MonoBehaviour
{
    /// <summary>
    /// Owner-supplied callbacks, each null until assigned. A press on a button whose delegate is
    /// null only plays the sound.
    /// </summary>
    public System.Action delegateFBLogon = null;
    public System.Action delegateGuest = null;
    public System.Action delegateGooglePlus = null;
    public System.Action delegateAmazon = null;

    private NativeTextSprite _titleText;
    private BaseButton _facebook;
    private BaseButton _guest;
    private BaseButton _googlePlus;
    private BaseButton _amazon;

    private void Awake()
    {
        _titleText = transform.Find("Text").GetComponent<NativeTextSprite>();
        _titleText.text = StaticData.textSettings.LOGIN_BIND_TEXT;

        // Animates the title with a total of 600. This runs only after the text has been set,
        // because the helper works on the text already in the field.
        AnimationForCoroutine.GetPlusStringByTotal(_titleText,600);

        _facebook = transform.Find("Facebook").GetComponent<BaseButton>();
        _facebook.delegateUpEvent = () =>
            {
                SoundManager.GetInstance().Play("button");
                if (delegateFBLogon != null)
                {
                    delegateFBLogon();
                }
            };

        _guest = transform.Find("Guest").GetComponent<BaseButton>();
        _guest.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.GUEST_BUTTON;
        _guest.delegateUpEvent = () =>
        {
            SoundManager.GetInstance().Play("button");
            if (delegateGuest != null)
            {
                delegateGuest();
            }
        };

        _googlePlus = transform.Find("GooglePlus").GetComponent<BaseButton>();
        _googlePlus.delegateUpEvent = () =>
        {
            SoundManager.GetInstance().Play("button");
            if (delegateGooglePlus != null)
            {
                delegateGooglePlus();
            }
        };

        _amazon = transform.Find("Amazon").GetComponent<BaseButton>();
        _amazon.delegateUpEvent = () =>
        {
            SoundManager.GetInstance().Play("button");
            if (delegateAmazon != null)
            {
                delegateAmazon();
            }
        };

        // Visibility is set after every handler is wired, so the hidden Amazon button keeps its
        // handler if something activates it later.
        _amazon.gameObject.SetActive(false);
        _googlePlus.gameObject.SetActive(true);
    }
}
