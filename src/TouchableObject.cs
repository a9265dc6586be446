using System;
using UnityEngine;

/// <summary>
/// Object that takes touches inside the Rectangle on its object. The down handler's result says
/// whether the touch stops here (true, the default) or also goes on to the objects behind (false).
/// </summary>
public class TouchableObject : BaseMonoBehaviour
{
    public bool isTouchAble = true;

    /// <summary>
    /// A click is an up inside the rectangle no farther than this from the down.
    /// </summary>
    public float clickDistance = 40f;

    private Func<TouchWrapper, bool> _down;
    private Action<TouchWrapper> _move;
    private Action<TouchWrapper> _up;
    private Action<TouchWrapper> _click;

    public void SetDownEvent(Func<TouchWrapper, bool> down)
    {
        _down = down;
    }

    public void SetDownEvent(Action<TouchWrapper> down)
    {
        _down = w =>
        {
            down(w);
            return true;
        };
    }

    public void SetMoveEvent(Action<TouchWrapper> move)
    {
        _move = move;
    }

    public void SetUpEvent(Action<TouchWrapper> up)
    {
        _up = up;
    }

    public void SetUpEvent(Action up)
    {
        _up = w => { up(); };
    }

    public void SetClickEvent(Action<TouchWrapper> click)
    {
        _click = click;
    }

    void OnEnable()
    {
        TouchManager.Register(this);
    }

    void OnDisable()
    {
        TouchManager.Unregister(this);
    }

    internal bool TouchDown(TouchWrapper w)
    {
        Press(true);
        return _down == null || _down(w);
    }

    internal void TouchMove(TouchWrapper w)
    {
        if (_move != null)
        {
            _move(w);
        }
    }

    internal void TouchUp(TouchWrapper w)
    {
        Press(false);
        if (_up != null)
        {
            _up(w);
        }
        if (_click != null && isTouchAble && rectangle.Contains(w.position) && Vector2.Distance(w.position, w.downPosition) <= clickDistance)
        {
            _click(w);
        }
    }

    private void Press(bool down)
    {
        BaseButton button = GetComponent<BaseButton>();
        if (button != null)
        {
            button.Press(down);
        }
    }
}
