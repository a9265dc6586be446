/// <summary>
/// UI prefab a scene's ScenceUILoader instantiates (Local/Prefabs/UIPrefab/&lt;name&gt;).
/// </summary>
public enum SceneUI
{
    BootStrap,
    Menu,
    Battle,
    Logo
}
