using System;
using UnityEngine;

/// <summary>
/// Back key: Escape runs the bound back action once (while GameGlobal.isBackEnable);
/// hasWindowOpen tells others that a window is in front.
/// </summary>
public class BackController : SingletonMonoBehaviour<BackController>
{
    public static bool hasWindowOpen;

    private static Action _backEvent;

    public static void SetBackEvent(Action onBack)
    {
        _backEvent = onBack;
        // Reading instance creates the controller when the scene has none.
        BackController controller = instance;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GameGlobal.isBackEnable && _backEvent != null)
        {
            Action onBack = _backEvent;
            _backEvent = null;
            onBack();
        }
    }
}
