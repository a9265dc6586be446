using UnityEngine;

/// <summary>
/// Shows one of its images on this object's Sprite.
/// </summary>
public class ImageSwitch : BaseMonoBehaviour
{
    public TextureRegion[] images = new TextureRegion[0];

    public void SetImage(int index)
    {
        sprite.SetImageRegion(images[index]);
    }
}
