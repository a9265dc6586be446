using UnityEngine;

/// <summary>
/// Text label drawn with the device font; fontSize is the line height in units.
/// </summary>
[RequireComponent(typeof(TextMeshWrapper))]
public class NativeTextSprite : MonoBehaviour
{
    public string text = "";
    public float fontSize = 24;

    private TextMeshWrapper _textMesh;

    public TextMeshWrapper textMesh
    {
        get
        {
            if (_textMesh == null)
            {
                _textMesh = GetComponent<TextMeshWrapper>();
            }
            return _textMesh;
        }
    }
}
