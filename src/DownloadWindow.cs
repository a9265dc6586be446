/*
 * Offers the boss asset bundle download in one window that is created on first use, then fetches
 * it with WWW while showing a percentage. Show fills in the prompt text and shows both buttons.
 * The yes button starts the Download coroutine, which hides the buttons while it runs. The no
 * button only hides the window. _loading makes Show do nothing during a download. On success,
 * assetVersion is set to 1 and saved. On an error, the window closes and the confirm window opens
 * instead.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Asks to download the boss assets, then downloads them showing the progress; boss missions
/// open once assetVersion is 1.
/// </summary>
public class DownloadWindow : MonoBehaviour
{
    private const string BossBundleUrl = "127.0.0.1:8080/site/Prefab_Boss0.unity3d";
    /// <summary>
    /// Replaces "XXX" in the prompt text, so the player sees the size as 12.
    /// </summary>
    private const int BundleSizeMB = 12;

    public NativeTextSprite text;
    public TouchableObject yesButton;
    public TouchableObject noButton;

    private static DownloadWindow _instance;
    private bool _loading;

    /// <summary>
    /// Instantiates the window from its prefab on the first call and leaves it hidden until Show is
    /// called.
    /// </summary>
    public static DownloadWindow GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/DownloadWindow", typeof(GameObject)))).GetComponent<DownloadWindow>();
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -300);
        yesButton.SetClickEvent(() => { StartCoroutine(Download()); });
        noButton.SetClickEvent(() => { gameObject.SetActive(false); });
    }

    public void Show()
    {
        if (_loading)
        {
            return;
        }
        text.text = StaticData.textSettings.DOWNLOAD_DES.Replace("XXX", BundleSizeMB.ToString());
        yesButton.gameObject.SetActive(true);
        noButton.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

    private IEnumerator Download()
    {
        _loading = true;
        yesButton.gameObject.SetActive(false);
        noButton.gameObject.SetActive(false);
        using (WWW www = new WWW(BossBundleUrl))
        {
            while (!www.isDone)
            {
                // progress runs from 0 to 1 and the cast truncates, so 0.456 shows as "45%".
                text.text = StaticData.textSettings.DOWNLOADING_TEXT + " " + (int)(www.progress * 100) + "%";
                yield return null;
            }
            // _loading is cleared before the error check, so Show works again after either a
            // success or a failure.
            _loading = false;
            gameObject.SetActive(false);
            if (www.error != null)
            {
                ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.NETWORK_ERROR, null);
                yield break;
            }
            PlayerPrefControler.assetVersion = 1;
            PlayerPrefControler.SavePrefs();
        }
    }
}
