using UnityEngine;

/// <summary>
/// Image of one TextureRegion drawn on a RectMesh with a shader.
/// </summary>
[RequireComponent(typeof(RectMesh))]
public class Sprite : BaseMonoBehaviour
{
    public TextureRegion region;
    public Shader shader;

    private RectMesh _meshWrapper;

    public RectMesh meshWrapper
    {
        get
        {
            if (_meshWrapper == null)
            {
                _meshWrapper = GetComponent<RectMesh>();
            }
            return _meshWrapper;
        }
    }

    /// <summary>
    /// The Rectangle's size when there is one, else the region's.
    /// </summary>
    public float width
    {
        get { return rectangle != null ? rectangle.width : region.width; }
    }

    public float height
    {
        get { return rectangle != null ? rectangle.height : region.height; }
    }

    public void SetImageRegion(TextureRegion imageRegion)
    {
        region = imageRegion;
    }
}
