/// <summary>
/// Engine scenes; LoadingView loads each by its name.
/// </summary>
public enum SceneType
{
    Logo,
    BootStrap,
    Home,
    Battle
}
