/*
 * Sets only the alpha of a RectMesh or text colour, keeping its red, green and blue;
 * AnimationForCoroutine's fades use the mesh version.
 */
using UnityEngine;

/// <summary>
/// Alpha changes that keep the colour.
/// </summary>
public static class ColorChange
{
    public static void ChangeSpriteAlpha(RectMesh mesh, float alpha)
    {
        Color c = mesh.Color;
        mesh.Color = new Color(c.r, c.g, c.b, alpha);
    }

    public static void ChangeTextAlpha(TextMeshWrapper text, float alpha)
    {
        Color c = text.Color;
        text.Color = new Color(c.r, c.g, c.b, alpha);
    }
}
