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

    public void SetImageRegion(TextureRegion imageRegion)
    {
        region = imageRegion;
    }
}
