/*
 * Builds two vertical lists of gun entries from every GunType value, putting an entry in the main
 * list when the thousands digit of its numeric id is 1 and in the sub list otherwise. Each entry
 * is instantiated from a prefab, stacked in its list, and given a click handler that reparents
 * that list's shared highlight object onto it, slides the highlight into place and dims all other
 * entries. After InitGunList builds both lists, the first entry of each is highlighted. The other
 * methods switch which list is visible, play a slide-in animation, and scroll a list by an offset.
 */
using UnityEngine;
using System.Collections;

public class GunListControl : MonoBehaviour
{
    /// <summary>
    /// One copy of this prefab is instantiated for each GunType value, and each copy must carry a
    /// GunShowItem component.
    /// </summary>
    public GameObject gunItemPreafb;
    /// <summary>
    /// Static, so it is shared by all instances. When it is false, ShowWeaponAnimation skips one
    /// animation and sets it back to true.
    /// </summary>
    public static bool needListAnimation = true;
    private UIPortraitListDefaultController _mainGunList;

    /// <summary>
    /// Finds the child "MainGunList" on first use and caches its controller. The sub list below
    /// works the same way with "SubGunList".
    /// </summary>
    private UIPortraitListDefaultController mainGunList
    {
        get
        {
            if (_mainGunList == null)
            {
                _mainGunList =
                transform.Find("MainGunList").GetComponent<UIPortraitListDefaultController>();
            }
            return _mainGunList;
        }
    }

    private UIPortraitListDefaultController _subGunList;

    private UIPortraitListDefaultController subGunList
    {
        get
        {
            if (_subGunList == null)
            {
                _subGunList =
                transform.Find("SubGunList").GetComponent<UIPortraitListDefaultController>();
            }
            return _subGunList;
        }
    }

    private GameObject _mainGunSelect;

    /// <summary>
    /// Highlight object that is reparented under whichever main-list entry is selected.
    /// subGunSelect does the same for the sub list.
    /// </summary>
    public GameObject mainGunSelect
    {
        get
        {
            if (_mainGunSelect == null)
            {
                _mainGunSelect =
                transform.Find("GunItemSelected1").gameObject;
            }
            return _mainGunSelect;
        }
    }

    private GameObject _subGunSelect;

    public GameObject subGunSelect
    {
        get
        {
            if (_subGunSelect == null)
            {
                _subGunSelect =
                transform.Find("GunItemSelected2").gameObject;
            }
            return _subGunSelect;
        }
    }

	public void InitGunList () {
		int mainLine = 0;
        int subLine = 0;
        System.Array allValues = System.Enum.GetValues(typeof(GunType));
        for (int i = 0; i < allValues.Length; i++)
			{
                var gunItem = Instantiate(gunItemPreafb) as GameObject;
                // The enum's underlying int decides the list. For example, an id of 11003 gives
                // 11003 % 10000 = 1003, then 1003 / 1000 = 1, so it goes to the main list. An id
                // of 12003 gives 2, so it goes to the sub list.
                int gunId = (int)allValues.GetValue(i);
                if (gunId % 10000 / 1000 == 1)
                {
                    // i is the index across all enum values, not the entry's position within its
                    // own list.
                    gunItem.GetComponent<GunShowItem>().Init((GunType)gunId, i);
                    // The lambda captures this gunItem, so each click highlights its own entry.
                    // It re-parents the shared highlight to the clicked item, then slides it into
                    // place.
                    gunItem.GetComponent<GunShowItem>().delegateClick = () => {
                        mainGunSelect.transform.parent = gunItem.transform;
                        StartCoroutine(MoveSelectBg(mainGunSelect));
                        for (int j = 0; j < mainGunList.list.container.Count; j++)
                        {
                            // Greys every entry (155/255, about 0.61) before brightening the
                            // clicked one (244/255, about 0.96). The initial state after building
                            // uses the same two shades.
                            mainGunList.list.container[j].GetComponent<GunShowItem>().SetColor(new Color(155 / 255f, 155 / 255f, 155 / 255f));
                        }
                        gunItem.GetComponent<GunShowItem>().SetColor(new Color(244 / 255f, 244 / 255f, 244 / 255f));
                    };
                    gunItem.transform.parent = mainGunList.transform;
                    // Entries stack downward 170 units apart from y = 190; the third entry (mainLine
                    // 2) sits at 190 - 340 = -150.
                    gunItem.transform.localPosition = new Vector3(0, 190-170*mainLine, 10);
                    mainGunList.list.container.AddItem(gunItem);
                    mainLine++;
                }
                else
                {
                    // Sub-list counterpart of the handler above. In this branch Init runs only
                    // after the item has been parented and added to the container.
                    gunItem.GetComponent<GunShowItem>().delegateClick = () =>
                    {
                        subGunSelect.transform.parent = gunItem.transform;
                        StartCoroutine(MoveSelectBg(subGunSelect));
                        for (int m = 0; m < subGunList.list.container.Count; m++)
                        {
                            subGunList.list.container[m].GetComponent<GunShowItem>().SetColor(new Color(155 / 255f, 155 / 255f, 155 / 255f));
                        }
                        gunItem.GetComponent<GunShowItem>().SetColor(new Color(244 / 255f, 244 / 255f, 244 / 255f));

                    };
                    gunItem.transform.parent = subGunList.transform;
                    // Uses the same 190 start and 170 spacing as the main list, counted by
                    // subLine.
                    gunItem.transform.localPosition = new Vector3(0, 190 - 170 * subLine, 10);
                    subGunList.list.container.AddItem(gunItem);
                    gunItem.GetComponent<GunShowItem>().Init((GunType)gunId, i);
                    subLine++;
                }
			}


        // Reads container[0] of each list, so both lists need at least one entry by this point.
        // The initial highlight is placed directly, with no slide.
        mainGunSelect.transform.parent = mainGunList.list.container[0].transform;
        mainGunSelect.transform.localPosition = new Vector3(1f, 0f, -1f);
        subGunSelect.transform.parent = subGunList.list.container[0].transform;
        subGunSelect.transform.localPosition = new Vector3(1f, 0f, -1f);
        for (int i = 0; i < mainGunList.list.container.Count; i++)
        {
            mainGunList.list.container[i].GetComponent<GunShowItem>().SetColor(new Color(155 / 255f, 155 / 255f, 155 / 255f));

        }
        mainGunList.list.container[0].GetComponent<GunShowItem>().SetColor(new Color(244 / 255f, 244 / 255f, 244 / 255f));
        for (int i = 0; i < subGunList.list.container.Count; i++)
        {
            subGunList.list.container[i].GetComponent<GunShowItem>().SetColor(new Color(155 / 255f, 155 / 255f, 155 / 255f));

        }
        subGunList.list.container[0].GetComponent<GunShowItem>().SetColor(new Color(244 / 255f, 244 / 255f, 244 / 255f));
	}

    /// <summary>
    /// Reparenting keeps the highlight's world position, so its local y becomes its offset from the
    /// new entry. This coroutine steps that offset 30 units per frame toward zero, moving down if
    /// it is above and up otherwise. It stops once |y| is at most 30 and then snaps to (1, 0, -9).
    /// For example, y = 100 goes 70, 40, 10, then snaps.
    /// </summary>
    private IEnumerator MoveSelectBg(GameObject selectBg)
    {

        float deltaY = selectBg.transform.localPosition.y;
        int direction = 1;
        if (deltaY > 0)
        {
            direction = -1;
        }
        
        
            while (Mathf.Abs(selectBg.transform.localPosition.y) > 30)
            {
                selectBg.transform.localPosition = selectBg.transform.localPosition + new Vector3(0, direction*30, 0);
                yield return 0;
            }
        selectBg.transform.localPosition = new Vector3(1,0, -9);
        

    }

    public System.Action<GunType> delegateClickGunItem;
    /// <summary>
    /// Exactly one of the two lists is active after this call.
    /// </summary>
    public void ShowGunList(bool showMainGun)
    {
        mainGunList.gameObject.SetActive(showMainGun);
        subGunList.gameObject.SetActive(!showMainGun);
    }

    /// <summary>
    /// Each entry of the chosen list starts 600 units below this object's world position and tweens
    /// back to its current place over 0.5 seconds.
    /// </summary>
    public void ShowWeaponAnimation(bool showMainGun)
    {
        if (!needListAnimation)
        {
            needListAnimation = true;
            return;
        }
        if (showMainGun)
        {
            for (int i = 0; i < mainGunList.container.Count; i++)
            {
                iTween.MoveFrom(mainGunList.container[i], transform.position + new Vector3(0, -600, 0), 0.5f);
            }
        }
        else
        {
            for (int i = 0; i < subGunList.container.Count; i++)
            {
                iTween.MoveFrom(subGunList.container[i], transform.position + new Vector3(0, -600, 0), 0.5f);
            }
        }
    }

    /// <summary>
    /// pos 1 means the main list, matching the thousands-digit rule. Any other value scrolls the
    /// sub list by dy at speed 500.
    /// </summary>
    public void AutoMoveWhenSelected(int pos, float dy)
    {
        if (pos == 1)
        {
            for (int i = 0; i < mainGunList.list.container.Count; i++)
            {
                mainGunList.list.MoveChildrenByItween(dy, 500f);
            }
        }
        else
        {
            for (int i = 0; i < subGunList.list.container.Count; i++)
            {
                subGunList.list.MoveChildrenByItween(dy, 500f);
            }
        }
    }
}
