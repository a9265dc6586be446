/*
 * Drives a settings panel that GetInstance creates once and leaves inactive. Awake finds each
 * child control by path, sets its localized text, and binds click handlers plus press and release
 * handlers that dim an icon or label and restore it. Two drag switches, one for sound and one for
 * notifications, move a knob between two x stops and fade their on and off labels by the knob's
 * position. Show marks a window open and, once the slide-in ends, routes the back key to Hide.
 * Hide clears that route, and EndOfHide clears the open flag and deactivates the panel.
 */
using UnityEngine;
using ENUMS;
using Utility;
using LitJson;

public class SettingWindow : MonoBehaviour {
    private TouchableObject _notificationSwitch;
    private TouchableObject _soundSwitch;

    private TouchableObject _likeButton;

    private TouchableObject _cancel;
    private TouchableObject _exit;

    private BaseButton _close;
    private BaseButton _radio;
    private BaseButton _help;
    private BaseButton _fb;
    private BaseButton _like;
    private BaseButton _email;
    private BaseButton _rate;
    private BaseButton _sound;
    private BaseButton _gift;

    private Mask _mask;
    private static SettingWindow _instance;

    /// <summary>
    /// Instantiating runs Awake and wires every control. The instance is then deactivated until
    /// Show is called.
    /// </summary>
    public static SettingWindow GetInstance() {
        if (_instance == null) {
            _instance = ((GameObject)(Instantiate(PrefabAssetManager.Load("Local/CommonUI/SettingWindow", typeof(GameObject))))).GetComponent<SettingWindow>();
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    /// <summary>
    /// Show places the panel at y = -_offsetY + 20 = 520 before sliding it to 0.
    /// </summary>
    private float _offsetY = -500;

    // Use this for initialization
    void Awake() {
        // Each Init finds its child with transform.Find by a fixed name. A renamed child makes
        // Find return null, and the chained GetComponent then throws.
        InitExit();
        InitRadio();
        InitHelp();
        InitLike();
        InitRate();
        InitEmailButton();
        InitSound();
        InitNotification();
        InitCancel();
        _mask = transform.Find("Mask").GetComponent<Mask>();
        // Tapping the dimming mask behind the panel closes it the same way as Cancel.
        _mask.touchableObject.SetClickEvent(delegate() {
            Hide();
        });
    }

    /// <summary>
    /// Subscribes four handlers to static delegates. OnDestroy removes the same four so the static
    /// events stop calling into a destroyed panel.
    /// </summary>
    private void SetUserinfoListener() {
        UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
        UserInfoListeners.delegateGooglePlusLogon += GoogleLogon;
        UserInfoListeners.delegateGooglePlusLogout += GoogleLogout;
    }

    void OnDestroy() {
        UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
        UserInfoListeners.delegateGooglePlusLogon -= GoogleLogon;
        UserInfoListeners.delegateGooglePlusLogout -= GoogleLogout;
    }


    /// <summary>
    /// When user info changes and the Google login flag is 0, the plugin session is logged out.
    /// </summary>
    private void HadBindFacebook() {
        if (NetWorkData.facebookLogin == 1) {
        }

        if (NetWorkData.googleLogin == 0) {
            PlusPlugin.Logout();
        }
    }

    private void LogoutFacebook() {
        NetWorkData.facebookLogin = 0;
    }

    /// <summary>
    /// When the Facebook login flag is 0, the Facebook session is logged out.
    /// </summary>
    private void LogonGooglePlus() {
        if (NetWorkData.googleLogin == 1) {
        }

        if (NetWorkData.facebookLogin == 0) {
            FacebookManager.instance.FBLogout();
        }
    }

    private void LogoutGooglePlus() {
        NetWorkData.googleLogin = 0;
    }

    private void InitCancel() {
        _cancel = transform.Find("Cancle").GetComponent<TouchableObject>();
        _cancel.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
        _cancel.SetClickEvent(delegate(TouchWrapper obj) {
            Hide();
        });
    }

    private void GoogleLogon() {
        NetWorkData.googleLogin = 1;
    }

    private void GoogleLogout() {
        NetWorkData.googleLogin = 0;
    }

    private void AmazonLogon() {
        NetWorkData.amazonLogin = 1;
    }

    private void AmazonLogout() {
        Log.Normal("amazon logout");
        NetWorkData.amazonLogin = 0;
    }

    /// <summary>
    /// The label colour is read once here. The press handler rebuilds it with alpha 0.6 and the
    /// release handler with alpha 1, keeping the original RGB.
    /// </summary>
    private void InitLike() {
        _like = transform.Find("Like").GetComponent<BaseButton>();
        _like.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.LIKE_BUTTON;

        Color color = _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color;
        _like.touchableObject.SetClickEvent(delegate() {
            SoundManager.GetInstance().Play("button", 1);
            Application.OpenURL("https://www.facebook.com/ExampleGamePage");
        });
        _like.delegateUpEvent = delegate {
            _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color = new Color(color.r, color.g, color.b, 1);
            Debug.LogError("color up:   " + color);
        };
        _like.delegateDownEvent = delegate {
            _like.transform.Find("Text").GetComponent<TextMeshWrapper>().Color = new Color(color.r, color.g, color.b, 0.6f);
            Debug.LogError("color down:   " + color);
        };
    }

    /// <summary>
    /// Clicking hands off to StaticData.SendEmail. Press and release dim the icon to alpha 0.6 and
    /// restore it to 1.
    /// </summary>
    private void InitEmailButton() {
        _email = transform.Find("Email").GetComponent<BaseButton>();
        _email.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TITLE_EMAIL;

        _email.touchableObject.SetClickEvent(delegate() {
            StaticData.SendEmail();
        });

        Color color = _email.transform.Find("Icon").GetComponent<RectMesh>().Color;
        _email.delegateDownEvent = delegate {
            _email.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
        _email.delegateUpEvent = delegate {
            _email.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 1);
        };
    }

    private void InitGiftButton() {
        _gift = transform.Find("Gift").GetComponent<BaseButton>();

        _gift.touchableObject.SetClickEvent(delegate() {
            StaticData.SendEmail();
        });

        Color color = _email.transform.Find("Icon").GetComponent<RectMesh>().Color;
        // Press and release dim the gift icon to alpha 0.6 and restore it to 1.
        _gift.delegateDownEvent = delegate {
            _gift.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
        _gift.delegateUpEvent = delegate {
            _gift.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 1);
        };

        _gift.touchableObject.SetClickEvent(delegate() {
            return;
        });
    }

    private void InitRate() {
        _rate = transform.Find("Rate").GetComponent<BaseButton>();
        _rate.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.RATE_BUTTON;

        // After opening the store page, the rated flag is set to 1 and player prefs are saved at
        // once so the choice persists.
        _rate.touchableObject.SetClickEvent(delegate() {
            SoundManager.GetInstance().Play("button", 1);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.lantevan.zet");
            PlayerPrefControler.haveRated = 1;
            PlayerPrefControler.SavePrefs();
        });

        Color color = _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color;
        _rate.delegateUpEvent = delegate {
            _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color = new Color(color.r, color.g, color.b, 1);
        };
        _rate.delegateDownEvent = delegate {
            _rate.transform.Find("Text").GetComponent<TextMeshWrapper>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
    }

    private void InitRadio() {
        _radio = transform.Find("Radio").GetComponent<BaseButton>();
        // Opens the notice page in the shared NoticesWindow web view.
        _radio.touchableObject.SetClickEvent(delegate() {
            NoticesWindow.GetInstance().ShowWebView(URLType.NoticeUrl);
        });
        Color color = _radio.transform.Find("Icon").GetComponent<RectMesh>().Color;
        _radio.delegateDownEvent = delegate {
            _radio.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
        _radio.delegateUpEvent = delegate {
            _radio.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 1);
        };
    }

    /// <summary>
    /// Plays the click sound and quits the application.
    /// </summary>
    private void InitExit() {
        _exit = transform.Find("ExitButton").GetComponent<TouchableObject>();
        _exit.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.EXIT;
        _exit.SetClickEvent(delegate() {
            SoundManager.GetInstance().Play("button", 1);
            Application.Quit();
        });
    }

    private void InitHelp() {
        _help = transform.Find("Help").GetComponent<BaseButton>();
        // Opens the help page in the shared NoticesWindow web view.
        _help.touchableObject.SetClickEvent(delegate() {
            NoticesWindow.GetInstance().ShowWebView(URLType.HelpUrl);
        });

        Color color = _help.transform.Find("Icon").GetComponent<RectMesh>().Color;
        _help.delegateDownEvent = delegate {
            _help.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 0.6f);
        };
        _help.delegateUpEvent = delegate {
            _help.transform.Find("Icon").GetComponent<RectMesh>().Color = new Color(color.r, color.g, color.b, 1);
        };
    }

    /// <summary>
    /// The sound knob has two stops in local x: 43 when muted and 98 when audible, 55 units apart.
    /// </summary>
    private void InitSound() {
        NativeTextSprite onText = transform.Find("Sound/Bottom/On").GetComponent<NativeTextSprite>();
        NativeTextSprite offText = transform.Find("Sound/Bottom/Off").GetComponent<NativeTextSprite>();
        transform.Find("Sound/Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.MUSIC;
        _soundSwitch = transform.Find("Sound/Button").GetComponent<TouchableObject>();
        TouchableObject soundTouch = transform.Find("Sound/Touch").GetComponent<TouchableObject>();

        // The knob starts at the stop that matches the current mute flag.
        if (SoundManager.closeSound) {
            _soundSwitch.transform.localPosition = new Vector3(43, -5.6f, -5);
        }
        else {
            _soundSwitch.transform.localPosition = new Vector3(98, -5.6f, -5);
        }

        _soundSwitch.SetDownEvent(delegate (TouchWrapper obj) {
            return true;
        });
        _soundSwitch.SetMoveEvent(delegate (TouchWrapper obj) {
            // Dragging moves the knob horizontally by the touch delta only, and y is left
            // unchanged.
            _soundSwitch.Position += new Vector2(obj.deltaPosition.x, 0);

            // Each label's alpha is its cubed distance fraction. At x 98 "off" is 0 and "on" is 1.
            // At the midpoint, 70.5, both are 0.5³ = 0.125.
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));

            // Clamping happens after the fade, so the knob is held within 43..98.
            if (_soundSwitch.transform.localPosition.x > 98) {
                _soundSwitch.Position = new Vector2(98, -5.6f);
            }
            else if (_soundSwitch.transform.localPosition.x < 43) {
                _soundSwitch.Position = new Vector2(43, -5.6f);
            }
        });
        // Where the knob is released does not decide the outcome. SetSoundState flips the mute
        // flag and snaps the knob to a stop, so the labels that follow are fully 0 or 1.
        _soundSwitch.SetUpEvent(delegate (TouchWrapper obj) {
            SetSoundState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));
        });

        // Tapping the track toggles the same way as dragging the knob.
        soundTouch.SetClickEvent(delegate (TouchWrapper obj) {
            SetSoundState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((98 - _soundSwitch.transform.localPosition.x) / 55, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_soundSwitch.transform.localPosition.x - 43) / 55, 3));
        });
    }

    /// <summary>
    /// Reads the current mute flag and then inverts it. The knob moves to the stop for the new
    /// state before SoundManager.SetMute applies it.
    /// </summary>
    private void SetSoundState() {
        if (SoundManager.closeSound) {
            _soundSwitch.transform.localPosition = new Vector3(98, -5.6f, -5);
            SoundManager.SetMute(false);
        }
        else {
            _soundSwitch.transform.localPosition = new Vector3(43, -5.6f, -5);
            SoundManager.SetMute(true);
        }
    }

    /// <summary>
    /// The notification knob stops at x 114 for off and 170 for on, 56 units apart.
    /// </summary>
    private void InitNotification() {
        NativeTextSprite onText = transform.Find("Notification/Bottom/On").GetComponent<NativeTextSprite>();
        NativeTextSprite offText = transform.Find("Notification/Bottom/Off").GetComponent<NativeTextSprite>();

        _notificationSwitch = transform.Find("Notification/Button").GetComponent<TouchableObject>();
        TouchableObject notificationTouch = transform.Find("Notification/Touch").GetComponent<TouchableObject>();

        transform.Find("Notification/Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NOTIFICATION_BUTTON;

        if (UserInformation.receiveNotification) {
            _notificationSwitch.transform.localPosition = new Vector3(170, 10, -5);
        }
        else {
            _notificationSwitch.transform.localPosition = new Vector3(114, 10, -5);
        }

        _notificationSwitch.SetDownEvent(delegate (TouchWrapper obj) {
            return true;
        });
        // This switch clamps before fading, so the label alphas stay within 0..1 during a drag.
        _notificationSwitch.SetMoveEvent(delegate (TouchWrapper obj) {
            _notificationSwitch.Position += new Vector2(obj.deltaPosition.x, 0);
            if (_notificationSwitch.transform.localPosition.x > 170) {
                _notificationSwitch.Position = new Vector2(170, 10);
            }
            else if (_notificationSwitch.transform.localPosition.x < 114) {
                _notificationSwitch.Position = new Vector2(114, 10);
            }

            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) / 56, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));
        });

        // As with sound, releasing always toggles the preference and snaps to a stop.
        _notificationSwitch.SetUpEvent(delegate (TouchWrapper obj) {
            SetNotificationState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) / 56, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));
        });

        notificationTouch.SetClickEvent(delegate (TouchWrapper obj) {
            SetNotificationState();
            offText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((170 - _notificationSwitch.transform.localPosition.x) / 56, 3));
            onText.textMesh.Color = new Color(0, 0, 0, Mathf.Pow((_notificationSwitch.transform.localPosition.x - 114) / 56, 3));
        });
    }

    private void SetNotificationState() {
        // The stored preference is flipped first, and the knob position then follows the new
        // value.
        UserInformation.receiveNotification = !UserInformation.receiveNotification;
        if (UserInformation.receiveNotification) {
            _notificationSwitch.transform.localPosition = new Vector3(170, 10, -5);
        }
        else {
            _notificationSwitch.transform.localPosition = new Vector3(114, 10, -5);
        }
    }

    public void Show() {
        BackController.hasWindowOpen = true;

        // The slider ad is hidden only when the ad controller exists.
        if (AdControl.instance != null) {
            AdControl.instance.HideSliderAd();
        }

        SoundManager.GetInstance().Play("button", 1);
        gameObject.SetActive(true);
        // This guards the case where the mask lookup has not been assigned yet.
        if (_mask == null) {
            _mask = transform.Find("Mask").GetComponent<Mask>();
        }
        _mask.gameObject.SetActive(true);
        _mask.FadeInAnimation(0.5f, 0, 0.7f);
        transform.position = new Vector3(0, -_offsetY + 20, -400);
        // iTween calls EndOfShow by name on this GameObject when the tween finishes. The back key
        // is bound to Hide only then, so it cannot fire mid-slide.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0, "easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
    }

    private void EndOfShow() {
        BackController.SetBackEvent(Hide);
    }

    /// <summary>
    /// The mask disappears at once while the panel slides out to y 500. EndOfHide runs when that
    /// tween completes.
    /// </summary>
    public void Hide() {
        SoundManager.GetInstance().Play("back", 1);
        // A hidden window no longer answers the back key; EndOfShow binds it again.
        BackController.SetBackEvent(null);
        _mask.ResetAlpha(0);
        _mask.gameObject.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("y", 500, "easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
    }

    /// <summary>
    /// The panel is reported as closed only after its slide-out ends.
    /// </summary>
    private void EndOfHide() {
        BackController.hasWindowOpen = false;
        gameObject.SetActive(false);
    }
}
