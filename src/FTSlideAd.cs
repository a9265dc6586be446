using UnityEngine;

/// <summary>
/// The game's own slide-in banner ad.
/// </summary>
public class FTSlideAd : MonoBehaviour
{
    public float scale
    {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, value, 1); }
    }
}
