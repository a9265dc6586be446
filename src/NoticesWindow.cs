/*
 * Keeps a single notice window, built from its prefab on the first GetInstance and left hidden.
 * ShowWebView sets the title and shows the window, then opens the base URL plus the notice or help
 * path with Application.OpenURL. The close button hides the window again.
 */
using ENUMS;
using UnityEngine;

/// <summary>
/// Notice and help pages: the window shows the page's title and opens the page from the content
/// server in the web view.
/// </summary>
public class NoticesWindow : MonoBehaviour
{
    public NativeTextSprite title;
    public TouchableObject closeButton;

    private static NoticesWindow _instance;

    public static NoticesWindow GetInstance()
    {
        if (_instance == null)
        {
            // Later calls reuse this instance. If it has been destroyed, Unity's null check makes
            // the next call build a new one.
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/NoticesWindow", typeof(GameObject)))).GetComponent<NoticesWindow>();
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -420);
        closeButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("back");
            gameObject.SetActive(false);
        });
    }

    public void ShowWebView(URLType type)
    {
        SoundManager.GetInstance().Play("button");
        // Any type other than NoticeUrl gets the help title and the help page.
        bool notice = type == URLType.NoticeUrl;
        title.text = notice ? StaticData.textSettings.TITLE_NOTICE : StaticData.textSettings.TITLE_HELP;
        gameObject.SetActive(true);
        Application.OpenURL(NoticeAndActivityData.baseUrl + (notice ? NoticeAndActivityData.noticesUrl : NoticeAndActivityData.helpUrl));
    }
}
