using UnityEngine;

/// <summary>
/// Scroll list: a drag moves the container along x (along y when vertical) while the items'
/// extent overflows the list's Rectangle. The list passes its touches on to the items.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class UIList : BaseMonoBehaviour
{
    public UIContainer container;
    public bool vertical;

    void Awake()
    {
        touchableObject.SetDownEvent(w => { return false; });
        touchableObject.SetMoveEvent(w => { MoveChildren(vertical ? w.deltaPosition.y : w.deltaPosition.x); });
    }

    public void MoveChildren(float delta)
    {
        int n = container.Count;
        float first = 0;
        float last = 0;
        for (int i = 0; i < n; i++)
        {
            float c = Along(container[i].transform.localPosition);
            first = i == 0 ? c : Mathf.Min(first, c);
            last = i == 0 ? c : Mathf.Max(last, c);
        }
        float content = n > 1 ? (last - first) * n / (n - 1) : 0;
        float overflow = Mathf.Max(0, content - (vertical ? rectangle.height : rectangle.width));
        Vector3 p = container.transform.localPosition;
        float v = Mathf.Clamp(Along(p) + (vertical ? -delta : delta), -overflow, 0);
        container.transform.localPosition = vertical ? new Vector3(p.x, -v, p.z) : new Vector3(v, p.y, p.z);
    }

    /// <summary>
    /// Tweens the container by delta along the list's axis at speed units a second.
    /// </summary>
    public void MoveChildrenByItween(float delta, float speed)
    {
        Vector3 amount = vertical ? new Vector3(0, delta, 0) : new Vector3(delta, 0, 0);
        iTween.MoveBy(container.gameObject, iTween.Hash("amount", amount, "speed", speed, "easetype", iTween.EaseType.easeOutCubic));
    }

    /// <summary>
    /// Position along the axis, growing in the direction the items are laid out (right, or down).
    /// </summary>
    private float Along(Vector3 p)
    {
        return vertical ? -p.y : p.x;
    }
}
