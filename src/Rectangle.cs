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

    public bool Contains(Vector2 world)
    {
        Vector3 c = transform.position;
        Vector3 s = transform.lossyScale;
        return Mathf.Abs(world.x - c.x) * 2 <= width * Mathf.Abs(s.x) && Mathf.Abs(world.y - c.y) * 2 <= height * Mathf.Abs(s.y);
    }
}
