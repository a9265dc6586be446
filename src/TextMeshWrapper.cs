using UnityEngine;

/// <summary>
/// Text mesh of a NativeTextSprite; holds its colour.
/// </summary>
public class TextMeshWrapper : MonoBehaviour
{
    public Color Color = Color.white;
}
