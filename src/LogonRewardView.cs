/*
 * Shows a thirty-day login calendar and pays out today's bonus. GetInstance instantiates the
 * window prefab on demand and leaves it inactive. Awake registers the instance, builds one
 * RewardItem per day from LoginBonusData, and marks past days. Show stores a hide callback, sets
 * the home UI state, starts ShowReward and slides the tiles in, while Hide deactivates the window
 * and fires the callback once. UserInformation.logonDay and hasGetBonus decide which tile is
 * highlighted and whether a reward is granted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.lantevan.shop;

public class LogonRewardView : MonoBehaviour
{
    public GameObject prefabRewards;
    public UIContainer listWrapper;
    private List<RewardItem> _rewardsList;

    private static LogonRewardView _instance;

    public static LogonRewardView GetInstance()
    {
        if (_instance == null)
        {
            _instance = GameObject.Instantiate(
                PrefabAssetManager.Load("Local/CommonUI/LogonRewardWindow", typeof (GameObject)) as GameObject).GetComponent<LogonRewardView>();
            // The new window is deactivated at once, so it stays hidden until Show is called.
            _instance.gameObject.SetActive(false);
        }

        return _instance;
    }

    private void Awake()
    {
        _instance = this;

        _rewardsList = new List<RewardItem>();
        InitialRewards();

        gameObject.transform.position = new Vector3(0, 0, -200);
    }

    private void InitialRewards()
    {
        // Lifts the grid 120 units for each full row of six days before today. For example, day 14
        // gives (13/6)*120 = 240 with integer division.
        var scroll = (UserInformation.logonDay - 1)/6*120;

        for (var i = 0; i < 30; i++)
        {
            var rewardObject = (GameObject.Instantiate(prefabRewards)) as GameObject;
            rewardObject.transform.parent = listWrapper.transform;
            // Column 5, the last in each row, gets a wider background and 202 spacing instead of
            // 195. For example, tile 11 is row 1, column 5, at x = -515 + 1010 = 495.
            if (i % 6 == 5)
            {
                rewardObject.transform.Find("Bg").transform.localScale = new Vector3(1.3f, 1.0f, 1);
                rewardObject.transform.localPosition = new Vector3(-515 + 202 * (i % 6), 215 - 175 * (i / 6) + scroll, 10);
            }
            else
            {
                rewardObject.transform.localPosition = new Vector3(-515 + 195 * (i % 6), 215 - 175 * (i / 6) + scroll, 10);
            }

            listWrapper.AddItem(rewardObject);

            var rewardItem = rewardObject.GetComponent<RewardItem>();
            _rewardsList.Add(rewardItem);
            // Bonus data is keyed from 1, so tile i shows day i + 1.
            rewardItem.Initial(LoginBonusData.logonBonus[i + 1], i + 1);

            // Days up to and including today are greyed as collected. Today's tile is then set
            // again with the highlight.
            if (i < UserInformation.logonDay)
            {
                rewardItem.SetState(true);
            }

            if (i == UserInformation.logonDay - 1)
            {
                rewardItem.SetState(true, true);
            }
        }
    }

    private IEnumerator ShowReward()
    {
        // Back input stays blocked during the delay and the payout. It is re-enabled at the end,
        // also when the bonus was already taken.
        GameGlobal.isBackEnable = false;
        yield return new WaitForSeconds(0.7f);

        if (!UserInformation.hasGetBonus)
        {
            // A day outside 1..30 is logged and reset to 1, which keeps the list index and the
            // bonus key below within range.
            if (UserInformation.logonDay <= 0 || UserInformation.logonDay > 30)
            {
                Debug.LogError("Login Day Wrong!" + UserInformation.logonDay);
                UserInformation.logonDay = 1;
            }

            // Waits for today's tile animation to finish before the reward window opens and the
            // resource is added.
            yield return StartCoroutine(_rewardsList[UserInformation.logonDay - 1].GetAnimation());

            var data = LoginBonusData.logonBonus[UserInformation.logonDay];
            RewardWindowView.GetInstance().ShowReward(data.bonusId, data.amount);
            UserInformation.AddResource((CommodityType) data.bonusId, data.amount);

            SoundManager.GetInstance().Play("pay");

            // Set only after the resource is added. A later ShowReward then skips the payout.
            UserInformation.hasGetBonus = true;
        }

        GameGlobal.isBackEnable = true;
    }

    /// <summary>
    /// One-shot callback: Hide calls it and then clears it, so a second Hide does not call it
    /// again.
    /// </summary>
    private System.Action _delegateOnHide;
    public void Hide()
    {
        gameObject.SetActive(false);

        if(_delegateOnHide != null)
        {
            _delegateOnHide();
            _delegateOnHide = null;
        }
    }

    public void Show(System.Action delegateOnHide = null)
    {
        _delegateOnHide = delegateOnHide;

        HomeUIController.homeState = UIViewState.LogonReward;

        SoundManager.GetInstance().Play("button");
        gameObject.SetActive(true);
        StartCoroutine(ShowReward());

        // Each tile tweens from 1000 units below the window back to its laid-out position over
        // half a second.
        for (var i = 0; i < listWrapper.Count; i++)
        {
            iTween.MoveFrom(listWrapper[i], transform.position + new Vector3(0, -1000, 0), 0.5f);
        }
    }

    private IEnumerator ShowGirl()
    {
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Clears the static reference, so GetInstance builds a new window after this one is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;
    }
}
