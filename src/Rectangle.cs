using UnityEngine;

/// <summary>
/// Touch area of width x height centred on the object, scaled with it.
/// </summary>
public class Rectangle : MonoBehaviour
{
    public float width;
    public float height;

    public Vector2 Size
    {
        get { return new Vector2(width, height); }
        set
        {
            width = value.x;
            height = value.y;
        }
    }

    /// <summary>
    /// Tests the area as seen on screen: turned edge-on (90 degrees about x or y) it takes nothing.
    /// </summary>
    public bool Contains(Vector2 world)
    {
        Vector3 c = transform.position;
        Vector3 a = transform.TransformPoint(new Vector3(width / 2, 0, 0)) - c;
        Vector3 b = transform.TransformPoint(new Vector3(0, height / 2, 0)) - c;
        float det = a.x * b.y - a.y * b.x;
        if (Mathf.Abs(det) <= 0.01f * a.magnitude * b.magnitude)
        {
            return false;
        }
        float dx = world.x - c.x;
        float dy = world.y - c.y;
        return Mathf.Abs(dx * b.y - dy * b.x) <= Mathf.Abs(det) && Mathf.Abs(a.x * dy - a.y * dx) <= Mathf.Abs(det);
    }
}
