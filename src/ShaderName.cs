/// <summary>
/// Sprite shaders, found as "Lantevan2D/&lt;name&gt;".
/// </summary>
public enum ShaderName
{
    UnlitTransparentVertexColor,
    GreyScale
}
