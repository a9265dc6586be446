/*
 * Builds four UpdateItem rows from a prefab and keeps their selection in step. Clicking a row
 * toggles it and clears the others, so at most one row is selected that way. A vertical swipe over
 * the area, or a drag that starts on a row, asks HomeUIController to select the next or previous
 * gun in a fixed id chain, starting from _data. A short release clears all selections. On gun
 * refresh events it reloads _data and every row, and on show-upgrade events it selects one row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 更新控制器的总控制器，负责用户的触摸点击等等
/// </summary>
public class UpdateItemsControl : MonoBehaviour
{

    public GameObject upgradeItemPrefab;  // Prefab
    private TouchableObject _touchObj;
    private List<UpdateItem> _items;
    /// <summary>
    /// The gun currently shown. It is the start point for swipes, set in Awake from the main gun
    /// and replaced by SetInfo.
    /// </summary>
    private GunBaseData _data;

    /// <summary>
    /// 相当于4个属性值
    /// </summary>
   public List<UpdateItem> items
    {
        // Created on demand; Awake fills it in creation order, so row i starts as GunProperty i.
        get
        {
            if(_items == null)
            {
                _items = new List<UpdateItem>();
            }
            return _items;
        }
    }

    private TouchableObject touchObj
    {
        get
        {
            if(_touchObj  == null)
            {
                _touchObj = transform.Find("TouchObj").GetComponent<TouchableObject>();
            }
            return _touchObj;
        }
    }
    private void Awake()
    {
        _data = GunDataSettings.GetGunData(UserInformation.mainGunId);
        for (int i = 0; i < 4; i++)  //创建四个对象
        {
            GameObject itemObject = Instantiate(upgradeItemPrefab) as GameObject;
            items.Add(itemObject.GetComponent<UpdateItem>());
            itemObject.transform.parent = transform;
            // Rows sit 220 apart from x 6.4: row 0 at 6.4 and row 3 at 666.4.
            itemObject.transform.localPosition = new Vector3(i * 220 + 6.4f, 3f, -5f);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Init((GunProperty)i);   //初始化4个属性
            items[i].delegateClick = delegate (int index)   //每个对象设置点击事件
            {
                // There are only four rows, so a row reporting property value 4 is mapped to the
                // last row, 3.
                if(index == 4)
                {
                    index = 3;
                }
                for (int j = 0; j < items.Count; j++)
                {
                    if (index == j)  //只会将其中一个设置为点击状态
                    {
                        // Clicking the selected row deselects it. For example, with row 1
                        // selected, clicking 1 leaves none selected, and clicking 2 selects 2 and
                        // clears 1.
                        if (items[j].isSelected)  //只要有一个是选中状态，那么久清除这个状态
                        {
                            items[j].SetSelect(false);
                        }
                        else 
                        {
                            items[j].SetSelect(true);
                        }
                    }
                    else  //让其他的状态设置为无状态
                    {
                        items[j].SetSelect(false);
                    }
                }
            };
        }
        System.Action<TouchWrapper> swipe = (touch) =>   //这个必须是火点击，才进行选择
        {
            // Compares the vertical distance from press to release: above +60 goes to the next
            // gun, below -60 to the previous one, and anything between clears all rows. For
            // example, a press at y 100 and a release at y 180 gives +80, so the next gun.
            if (touch.position.y - touch.downPosition.y > 60)
            {
                HomeUIController.SelectGun((GunType)GetNextGunID());
            }
            else if (touch.position.y - touch.downPosition.y < -60)
            {
                HomeUIController.SelectGun((GunType)GetPreGunID());
            }
            else
            {
                for (int j = 0; j < items.Count; j++)
                {
                    items[j].SetSelect(false);
                }
            }
            
        };
        // On the up, wherever the finger lifts: a long swipe ends outside the area.
        touchObj.SetUpEvent(swipe);
        for (int i = 0; i < items.Count; i++)
        {
            // A drag that starts on an item is no click for it; it swipes as on the area behind.
            TouchableObject item = items[i].touchObj;
            item.SetUpEvent(delegate (TouchWrapper touch)
            {
                // Only movement beyond clickDistance counts as a swipe; a plain tap is left to the
                // row's click event.
                if (Vector2.Distance(touch.position, touch.downPosition) > item.clickDistance)
                {
                    swipe(touch);
                }
            });
        }
        // Both handlers are removed in OnDestroy.
        HomeUIController.delegateOnRefreshGunInfo += SetInfo;  //初始化所有提升武器的属性
        HomeUIController.delegateShowUpgradeItem += ShowUpgradeItem;
    }

    /// <summary>
    /// 选中卡片之后滑动达到的效果
    /// </summary>
    /// <returns></returns>
    private int GetNextGunID()
    {
        // Two fixed chains of ids. The last id of each chain returns itself, and an unknown id
        // returns the current one, so swiping past an end keeps the same gun; for example, 101101
        // goes to 101102.
        switch (_data.gunID)
        {
            case 101101: return 101102;
            case 101102: return 111101;
            case 111101: return 111102;
            case 111102: return 121101;
            case 121101: return 121102;
            case 121102: return 131101;
            case 131101: return 131102;
            case 131102: return 141101;
            case 141101: return 141102;
            case 141102: return 141102;

            case 102201: return 112201;
            case 112201: return 112202;
            case 112202: return 112401;
            case 112401: return 122401;
            case 122401: return 132201;
            case 132201: return 132202;
            case 132202: return 132401;
            case 132401: return 142401;
            case 142401: return 142401;

            default: return _data.gunID;

        }
    }

    /// <summary>
    /// 选中卡片进行移动效果的获取id
    /// </summary>
    /// <returns></returns>
    private int GetPreGunID()
    {
        // The reverse of GetNextGunID; the first id of each chain returns itself.
        switch (_data.gunID)
        {
            case 101101: return 101101;
            case 101102: return 101101;
            case 111101: return 101102;
            case 111102: return 111101;
            case 121101: return 111102;
            case 121102: return 121101;
            case 131101: return 121102;
            case 131102: return 131101;
            case 141101: return 131102;
            case 141102: return 141101;

            case 102201: return 102201;
            case 112201: return 102201;
            case 112202: return 112201;
            case 112401: return 112202;
            case 122401: return 112401;
            case 132201: return 122401;
            case 132202: return 132201;
            case 132401: return 132202;
            case 142401: return 132401;

            default: return _data.gunID;
        }
    }

    /// <summary>
    /// 当修改某个属性之后的一些预先设置处理
    /// </summary>
    /// <param name="pro"></param>
    private void ShowUpgradeItem(int pro)  //升级
    {
        // Clears all four rows, then selects row pro, which must be 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            items[i].SetSelect(false);
        }
        items[pro].SetSelect(true);
    }


    /// <summary>
    /// 初始化item的值，当改变武器的时候，里面包含的属性 
    /// </summary>
    /// <param name="type"></param>
    public void SetInfo(GunType type)
    {
        // Reloading _data makes the next swipe start from this gun.
        _data = GunDataSettings.GetGunData((int)type);  //根据枪的类型进行数据条的初始化操作
        for (int i = 0; i < items.Count; i++)
        {
            items[i].RefreshInfo((int)type);  
        }
    }

    /// <summary>
    /// 释放委托事件
    /// </summary>
    private void OnDestroy()
    {
        HomeUIController.delegateOnRefreshGunInfo -= SetInfo;
        HomeUIController.delegateShowUpgradeItem -= ShowUpgradeItem;
    }

}
