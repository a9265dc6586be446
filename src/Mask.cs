using UnityEngine;

/// <summary>
/// Dimmed screen-wide layer behind a window; it takes the touches that miss the window.
/// </summary>
[RequireComponent(typeof(TouchableObject), typeof(RectMesh))]
public class Mask : BaseMonoBehaviour
{
    void Awake()
    {
        if (rectangle == null)
        {
            gameObject.AddComponent<Rectangle>().Size = new Vector2(Camera2D.instance.width, Camera2D.instance.height);
        }
    }

    public void ResetAlpha(float alpha)
    {
        ColorChange.ChangeSpriteAlpha(GetComponent<RectMesh>(), alpha);
    }

    public void FadeInAnimation(float time, float from, float to)
    {
        gameObject.SetActive(true);
        StartCoroutine(AnimationForCoroutine.Fade(new[] { GetComponent<RectMesh>() }, time, from, to));
    }
}
