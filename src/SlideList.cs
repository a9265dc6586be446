using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Pages content sideways, pageWidth apart: a drag moves it with the finger; on release it settles
/// on the next page when dragged more than a fifth of a page, else back on the same page, and a
/// page change is reported. It passes its touches on to what lies under it.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class SlideList : BaseMonoBehaviour
{
    public Transform content;
    public float pageWidth = 930;
    public Action<int> delegateOnChange;

    private int _count;
    private int _index;

    void Awake()
    {
        touchableObject.SetDownEvent(w => { return false; });
        touchableObject.SetMoveEvent(w => { content.localPosition += new Vector3(w.deltaPosition.x, 0, 0); });
        touchableObject.SetUpEvent(w => { Settle(w.position.x - w.downPosition.x); });
    }

    public void Initial(int count, int index)
    {
        _count = count;
        _index = index;
        content.localPosition = new Vector3(-index * pageWidth, content.localPosition.y, content.localPosition.z);
    }

    private void Settle(float dragged)
    {
        int index = _index;
        if (Mathf.Abs(dragged) > pageWidth / 5)
        {
            index = Mathf.Clamp(_index - (int)Mathf.Sign(dragged), 0, _count - 1);
        }
        StartCoroutine(MoveTo(-index * pageWidth));
        if (index != _index)
        {
            _index = index;
            if (delegateOnChange != null)
            {
                delegateOnChange(index);
            }
        }
    }

    private IEnumerator MoveTo(float x)
    {
        Vector3 from = content.localPosition;
        Vector3 to = new Vector3(x, from.y, from.z);
        for (float t = 0; t < 0.3f; t += Time.deltaTime)
        {
            content.localPosition = Vector3.Lerp(from, to, t / 0.3f);
            yield return null;
        }
        content.localPosition = to;
    }
}
