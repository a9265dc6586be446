using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One finger's touch in world units, as TouchManager hands it to TouchableObjects.
/// </summary>
public class TouchWrapper
{
    public Vector2 position;
    public Vector2 downPosition;
    public Vector2 lastPosition;
    public Vector2 deltaPosition;

    /// <summary>
    /// Objects that took the down, front-most first; they get the move and up.
    /// </summary>
    internal readonly List<TouchableObject> targets = new List<TouchableObject>();
}
