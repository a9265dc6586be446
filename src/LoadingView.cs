using System;
using UnityEngine;

/// <summary>
/// Scene changes: loads a scene by its SceneType name and remembers it as currentScene.
/// </summary>
public static class LoadingView
{
    public static SceneType currentScene = SceneType.Logo;

    public static void LoadLevelAsync(SceneType scene, Action onLoaded = null)
    {
        currentScene = scene;
        Application.LoadLevel(scene.ToString());
        if (onLoaded != null)
        {
            onLoaded();
        }
    }
}
