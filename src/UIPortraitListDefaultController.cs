using UnityEngine;

/// <summary>
/// Drives its list vertically and gives access to the list's container.
/// </summary>
public class UIPortraitListDefaultController : MonoBehaviour
{
    public UIList list;

    public UIContainer container
    {
        get { return list.container; }
    }

    void Awake()
    {
        list.vertical = true;
    }
}
