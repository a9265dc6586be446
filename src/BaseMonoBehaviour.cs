using System;
using UnityEngine;

/// <summary>
/// Base of the UI components: cached touchable, sprite and rectangle of this object, and its
/// 2D local position.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
    private TouchableObject _touchableObject;
    private Sprite _sprite;
    private Rectangle _rectangle;

    public TouchableObject touchableObject
    {
        get
        {
            if (_touchableObject == null)
            {
                _touchableObject = GetComponent<TouchableObject>();
            }
            return _touchableObject;
        }
    }

    public Sprite sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = GetComponent<Sprite>();
            }
            return _sprite;
        }
    }

    public Rectangle rectangle
    {
        get
        {
            if (_rectangle == null)
            {
                _rectangle = GetComponent<Rectangle>();
            }
            return _rectangle;
        }
    }

    /// <summary>
    /// Local x and y; z is kept.
    /// </summary>
    public Vector2 Position
    {
        get { return new Vector2(transform.localPosition.x, transform.localPosition.y); }
        set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
    }

    /// <summary>
    /// Click handler that ignores the touch; TouchableObject's own overload takes it.
    /// </summary>
    public void SetClickEvent(Action click)
    {
        touchableObject.SetClickEvent(w => { click(); });
    }
}
