using UnityEngine;

/// <summary>
/// Scroll list: a drag moves the container's items (not the list) along x (along y when vertical)
/// while their extent overflows the list's Rectangle. The list passes its touches on to the items.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class UIList : BaseMonoBehaviour
{
    public UIContainer container;
    public bool vertical;

    private bool _placed;
    private float _home;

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
        float p = Scrolled(first);
        float v = Mathf.Clamp(p + (vertical ? -delta : delta), -overflow, 0);
        for (int i = 0; i < n; i++)
        {
            container[i].transform.localPosition += vertical ? new Vector3(0, p - v, 0) : new Vector3(v - p, 0, 0);
        }
    }

    /// <summary>
    /// Tweens the items by delta along the list's axis at speed units a second.
    /// </summary>
    public void MoveChildrenByItween(float delta, float speed)
    {
        Vector3 amount = vertical ? new Vector3(0, delta, 0) : new Vector3(delta, 0, 0);
        // Marks where the items lay before a tween that may be the list's first move.
        Scrolled(Along(container[0].transform.localPosition));
        for (int i = 0; i < container.Count; i++)
        {
            iTween.MoveBy(container[i], iTween.Hash("amount", amount, "speed", speed, "easetype", iTween.EaseType.easeOutCubic));
        }
    }

    /// <summary>
    /// How far the leading item, now at first along the axis, lies from where it lay when the list
    /// first moved the items (a removed item leaves its place to the next).
    /// </summary>
    private float Scrolled(float first)
    {
        if (!_placed)
        {
            _placed = true;
            _home = first;
        }
        return first - _home;
    }

    /// <summary>
    /// Position along the axis, growing in the direction the items are laid out (right, or down).
    /// </summary>
    private float Along(Vector3 p)
    {
        return vertical ? -p.y : p.x;
    }
}
