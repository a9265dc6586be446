using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ordered items of a list. Removing one moves each later item to the place of the one before it
/// and hands the removed item to delegateOnChildRemoved.
/// </summary>
public class UIContainer : MonoBehaviour
{
    private readonly List<GameObject> _items = new List<GameObject>();

    public Action<GameObject> delegateOnChildRemoved;

    public int Count
    {
        get { return _items.Count; }
    }

    public GameObject this[int index]
    {
        get { return _items[index]; }
    }

    public void AddItem(GameObject item)
    {
        _items.Add(item);
    }

    public void RemoveItem(GameObject item)
    {
        int index = _items.IndexOf(item);
        for (int i = _items.Count - 1; i > index; i--)
        {
            _items[i].transform.localPosition = _items[i - 1].transform.localPosition;
        }
        _items.RemoveAt(index);
        if (delegateOnChildRemoved != null)
        {
            delegateOnChildRemoved(item);
        }
    }
}
