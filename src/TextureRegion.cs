using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Area of a texture that a Sprite shows, with the shaders to draw it.
/// </summary>
public class TextureRegion : ScriptableObject
{
    private static readonly Dictionary<string, TextureRegion> _placeholders = new Dictionary<string, TextureRegion>();

    public Texture2D texture;
    public Shader[] shaders;
    public float width;

    public void Init(Texture2D tex, params Shader[] regionShaders)
    {
        texture = tex;
        shaders = regionShaders;
        width = tex.width;
    }

    /// <summary>
    /// The blank region of that name (one per name), over the texture Resources gives for it.
    /// </summary>
    public static TextureRegion Placeholder(string name)
    {
        TextureRegion region;
        if (!_placeholders.TryGetValue(name, out region) || region == null)
        {
            region = CreateInstance<TextureRegion>();
            region.name = name;
            region.Init(Resources.Load(name, typeof(Texture2D)) as Texture2D);
            _placeholders[name] = region;
        }
        return region;
    }
}
