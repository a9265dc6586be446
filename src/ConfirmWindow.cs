/*
 * Shows one shared message window, created from a prefab on first use, kept across scene loads and
 * hidden until a message opens it. Open fills the title, text and buttons and stores the yes and
 * no actions. Each button leads to Close, which hides the window, runs the stored action and then
 * opens the next queued message. OK and yes both run the yes action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message window with one OK button (confirm) or yes and no buttons (optional). A message
/// asked for while one is shown waits its turn.
/// </summary>
public class ConfirmWindow : MonoBehaviour
{
    public NativeTextSprite title;
    public NativeTextSprite text;
    public TouchableObject okButton;
    public TouchableObject yesButton;
    public TouchableObject noButton;

    private static ConfirmWindow _instance;
    private readonly Queue<Action> _waiting = new Queue<Action>();
    private Action _onYes;
    private Action _onNo;

    public static ConfirmWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/ConfirmWindow", typeof(GameObject)))).GetComponent<ConfirmWindow>();
            DontDestroyOnLoad(_instance.gameObject);
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -300);
        okButton.SetClickEvent(() => { Close(_onYes); });
        yesButton.SetClickEvent(() => { Close(_onYes); });
        noButton.SetClickEvent(() => { Close(_onNo); });
        okButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_OK;
        noButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
    }

    public void ShowConfirmWindow(string message, Action onOk)
    {
        Open(message, null, onOk, null, null, false);
    }

    public void ShowOptionalWindow(string message, Action onYes = null, Action onNo = null)
    {
        Open(message, null, onYes, onNo, null, true);
    }

    public void ShowOptionalWindow(string message, string titleText, Action onYes, Action onNo = null, string yesText = null)
    {
        Open(message, titleText, onYes, onNo, yesText, true);
    }

    private void Open(string message, string titleText, Action onYes, Action onNo, string yesText, bool optional)
    {
        // While a message is shown, the request is kept with all its arguments and replayed from
        // Close.
        if (gameObject.activeSelf)
        {
            _waiting.Enqueue(() => { Open(message, titleText, onYes, onNo, yesText, optional); });
            return;
        }
        _onYes = onYes;
        _onNo = onNo;
        // A null title or yes label falls back to the default tips title and OK text.
        title.text = titleText ?? StaticData.textSettings.TIPS_TITLE;
        text.text = message;
        yesButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = yesText ?? StaticData.textSettings.BUTTON_OK;
        // A confirm message shows only OK; an optional one shows yes and no.
        okButton.gameObject.SetActive(!optional);
        yesButton.gameObject.SetActive(optional);
        noButton.gameObject.SetActive(optional);
        gameObject.SetActive(true);
        BackController.hasWindowOpen = true;
    }

    private void Close(Action callback)
    {
        SoundManager.GetInstance().Play("button");
        gameObject.SetActive(false);
        // The flag is cleared before the callback runs, so a callback that opens another window
        // sets it again.
        BackController.hasWindowOpen = false;
        if (callback != null)
        {
            callback();
        }
        // If the callback already opened a window, that one shows first, and the queue waits for
        // its close.
        if (!gameObject.activeSelf && _waiting.Count > 0)
        {
            _waiting.Dequeue()();
        }
    }
}
