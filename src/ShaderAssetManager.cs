/*
 * Finds the game's shaders with Shader.Find under the Lantevan2D prefix, with no cache.
 * ChangeSpriteShader turns a ShaderName member into its name and sets the result on the sprite.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// The game's sprite shaders, found as "Lantevan2D/&lt;name&gt;".
/// </summary>
public static class ShaderAssetManager
{
    public static Object Load(string name, Type type)
    {
        return Shader.Find("Lantevan2D/" + name);
    }

    public static Shader GetShader(string name)
    {
        return (Shader)Load(name, typeof(Shader));
    }

    public static void ChangeSpriteShader(Sprite sprite, ShaderName shaderName)
    {
        sprite.shader = GetShader(shaderName.ToString());
    }
}
