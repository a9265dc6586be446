/*
 * Builds one hidden tip view from a prefab that survives scene loads. Each Show restarts it at the
 * screen centre in the chosen colour and tweens it up to y 120 over 1.5 s, ignoring time scale; it
 * then hides itself.
 */
using UnityEngine;

/// <summary>
/// Short text that floats up in the middle of the screen and fades.
/// </summary>
public class TipsWordsView : MonoBehaviour
{
    public NativeTextSprite text;

    private static TipsWordsView _instance;
    /// <summary>
    /// Indexed by (int)TipsColor, so the order must stay White, Golden, Red.
    /// </summary>
    private static readonly Color[] Colors = { Color.white, new Color(1f, 0.8f, 0.2f), new Color(0.89f, 0.27f, 0.22f) };

    public static TipsWordsView GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/TipsWords", typeof(GameObject)))).GetComponent<TipsWordsView>();
            DontDestroyOnLoad(_instance.gameObject);
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    public void Show(string words, TipsColor color = TipsColor.White)
    {
        // Stopping the running tween first lets a new tip cut off the previous one.
        iTween.Stop(gameObject);
        text.text = words;
        text.textMesh.Color = Colors[(int)color];
        transform.position = new Vector3(0, 0, -450);
        gameObject.SetActive(true);
        iTween.MoveTo(gameObject, iTween.Hash("y", 120, "time", 1.5f, "ignoretimescale", true, "oncomplete", "EndOfShow"));
    }

    private void EndOfShow()
    {
        gameObject.SetActive(false);
    }
}
