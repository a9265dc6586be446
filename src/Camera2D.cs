using UnityEngine;

/// <summary>
/// UI camera: width x height design units, origin at the screen centre, 1 unit = 1 pixel.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Camera2D : SingletonMonoBehaviour<Camera2D>
{
    public float width = 960;
    public float height = 640;

    public new Camera camera
    {
        get { return GetComponent<Camera>(); }
    }

    protected override void Awake()
    {
        base.Awake();
        camera.orthographicSize = height / 2;
    }

    public Vector2 ScreenToWorld(Vector2 screen)
    {
        return screen - new Vector2(Screen.width / 2f, Screen.height / 2f);
    }
}
