/*
 * Show picks an ad and shows it; the close and download buttons, wired once in Awake, each hide
 * the object before calling the owner's optional delegate.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's own full-screen ad: Show picks one of its ads at random (displayAds, null when it
/// has none); the download button opens the ad's store page.
/// </summary>
public class GameAdShow : MonoBehaviour
{
    public Sprite image;
    public TouchableObject closeButton;
    public TouchableObject downloadButton;
    public TextureRegion[] adImages = new TextureRegion[0];
    public string[] adUrls = new string[0];

    public TextureRegion displayAds;
    public Action delegateOnClose;
    public Action delegateOnDownload;

    private string _url;

    /// <summary>
    /// Sets x and y to the same value with z fixed at 1; the getter reads x only.
    /// </summary>
    public float scale
    {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, value, 1); }
    }

    void Awake()
    {
        closeButton.SetClickEvent(() =>
        {
            Hide();
            if (delegateOnClose != null)
            {
                delegateOnClose();
            }
        });
        downloadButton.SetClickEvent(() =>
        {
            Application.OpenURL(_url);
            Hide();
            if (delegateOnDownload != null)
            {
                delegateOnDownload();
            }
        });
    }

    public void Show()
    {
        // Cleared first, so a caller can check displayAds for null to learn that nothing was
        // shown.
        displayAds = null;
        if (adImages.Length == 0)
        {
            return;
        }
        int i = UnityEngine.Random.Range(0, adImages.Length);
        displayAds = adImages[i];
        // adUrls is read with the same random index, so it must be at least as long as adImages
        // and in the same order.
        _url = adUrls[i];
        image.SetImageRegion(displayAds);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
