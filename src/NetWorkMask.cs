using UnityEngine;

/// <summary>
/// Full-screen touch blocker in front of every page and window, shown while a server request is
/// outstanding; NetworkCenter hides it before it shows the NETWORK_ERROR window.
/// </summary>
public static class NetWorkMask
{
    private static GameObject _mask;

    public static void Show()
    {
        if (_mask == null)
        {
            _mask = new GameObject("NetWorkMask");
            _mask.transform.position = new Vector3(0, 0, -1000);
            Rectangle rect = _mask.AddComponent<Rectangle>();
            rect.width = Screen.width;
            rect.height = Screen.height;
            _mask.AddComponent<TouchableObject>();
            Object.DontDestroyOnLoad(_mask);
        }
        _mask.SetActive(true);
    }

    public static void Hide()
    {
        if (_mask != null)
        {
            _mask.SetActive(false);
        }
    }
}
