using System;
using UnityEngine;

/// <summary>
/// Button on a TouchableObject: shows images[1] while pressed and images[0] otherwise (when it
/// has both) and calls delegateDownEvent / delegateUpEvent on its touch's down and up.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class BaseButton : ImageSwitch
{
    /// <summary>
    /// The owner switches the image itself; down and up change nothing.
    /// </summary>
    public bool ignoreDownUpEvent;

    public Action delegateDownEvent;
    public Action delegateUpEvent;

    public void SetImage(bool pressed)
    {
        if (images.Length > 1)
        {
            SetImage(pressed ? 1 : 0);
        }
    }

    internal void Press(bool down)
    {
        if (ignoreDownUpEvent)
        {
            return;
        }
        SetImage(down);
        Action action = down ? delegateDownEvent : delegateUpEvent;
        if (action != null)
        {
            action();
        }
    }
}
