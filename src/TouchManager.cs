/*
 * Turns each frame's touches into world-space TouchWrappers kept per finger id. On a new touch,
 * the registered objects under the point are sorted by z and get the down in that order, and each
 * one that takes it joins the wrapper's targets. Later moves and the up go only to those targets.
 * The object list is static and filled by TouchableObject's OnEnable and OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the touches each frame and hands them to the active, touchable TouchableObjects whose
/// Rectangle holds the point, front-most (lowest world z) first.
/// </summary>
public class TouchManager : SingletonMonoBehaviour<TouchManager>
{
    private static readonly List<TouchableObject> _objects = new List<TouchableObject>();
    private static bool _allTouchAble = true;
    /// <summary>
    /// Entries are added on Began and dropped on Ended or Canceled.
    /// </summary>
    private readonly Dictionary<int, TouchWrapper> _touches = new Dictionary<int, TouchWrapper>();

    /// <summary>
    /// false blocks every new touch until set back to true.
    /// </summary>
    public static void SetAllTouchAble(bool touchAble)
    {
        _allTouchAble = touchAble;
    }

    internal static void Register(TouchableObject o)
    {
        if (!_objects.Contains(o))
        {
            _objects.Add(o);
        }
        // Reading instance creates the manager when the scene has none.
        TouchManager manager = instance;
    }

    internal static void Unregister(TouchableObject o)
    {
        _objects.Remove(o);
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 p = Camera2D.instance.ScreenToWorld(touch.position);
            TouchWrapper w;
            if (touch.phase == TouchPhase.Began)
            {
                w = new TouchWrapper { position = p, downPosition = p, lastPosition = p };
                // The wrapper is tracked even while touches are blocked, but its targets stay
                // empty, so its moves and up reach nothing.
                _touches[touch.fingerId] = w;
                if (_allTouchAble)
                {
                    Down(w);
                }
                continue;
            }
            // A finger whose Began this manager never saw is ignored until it lifts.
            if (!_touches.TryGetValue(touch.fingerId, out w))
            {
                continue;
            }
            w.lastPosition = w.position;
            w.position = p;
            w.deltaPosition = p - w.lastPosition;
            bool up = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
            if (up)
            {
                _touches.Remove(touch.fingerId);
            }
            else if (touch.phase != TouchPhase.Moved)
            {
                // Other phases, such as Stationary, still update the positions above but are not
                // delivered.
                continue;
            }
            // The targets are copied first so that a handler changing the list cannot break the
            // loop.
            foreach (TouchableObject o in w.targets.ToArray())
            {
                if (o == null || !o.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (up)
                {
                    o.TouchUp(w);
                }
                else
                {
                    o.TouchMove(w);
                }
            }
        }
    }

    private static void Down(TouchWrapper w)
    {
        List<TouchableObject> hits = new List<TouchableObject>();
        foreach (TouchableObject o in _objects)
        {
            if (o != null && o.isTouchAble && o.gameObject.activeInHierarchy && o.rectangle != null
                && o.rectangle.Contains(w.position))
            {
                // After those in front or level with it, so equal z keeps the order of registration.
                int i = hits.Count;
                // Example: with hits at z -5 and 0, a new object at z 0 goes last, and one at z
                // -10 goes first.
                while (i > 0 && hits[i - 1].transform.position.z > o.transform.position.z)
                {
                    i--;
                }
                hits.Insert(i, o);
            }
        }
        foreach (TouchableObject o in hits)
        {
            w.targets.Add(o);
            // True stops the loop, so objects further back never get this touch's down, moves or
            // up.
            if (o.TouchDown(w))
            {
                break;
            }
        }
    }
}
