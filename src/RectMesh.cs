using UnityEngine;

/// <summary>
/// Quad mesh of a Sprite; holds its vertex colour.
/// </summary>
public class RectMesh : MonoBehaviour
{
    public Color Color = Color.white;
}
