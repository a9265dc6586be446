/*
 * Shows one achievement banner at a time. It slides down from above the screen and displays the
 * achievement's name and earned stars, and lets the player claim rewards one star at a time before
 * it slides away. Show must run before any claim, because the click handler reads the _info and
 * _data that Show loads. _level is the index of the next unclaimed star and is shared by the claim
 * handler and StarAnimation. _hasGet stops the pulsing of that star.
 */
using UnityEngine;
using System.Collections;
using ENUMS;
using System.Collections.Generic;
using Utility;
using com.lantevan.title;

public class AchievementBarView : MonoBehaviour {

    public GameObject[] stars = new GameObject[3];
    public NativeTextSprite title;
    public TouchableObject claimButton;
    AchievementDataUnit _data;
    AchievementInfo _info;
    private bool _hasGet = false;
    private static AchievementBarView _instance;
    private int _level;

    /// <summary>
    /// Creates the banner from its prefab on first use. Later calls return the same instance even
    /// while it is inactive.
    /// </summary>
    public static AchievementBarView GetInstance() {
        if (_instance == null) {
            _instance = (Instantiate(PrefabAssetManager.Load("Local/CommonUI/AchievementBarView", typeof(GameObject))) as GameObject).GetComponent<AchievementBarView>();
        }
        return _instance;
    }

    private float _scale = 1;
    // Use this for initialization
    void Awake() {

        claimButton.SetClickEvent(delegate() {
            _hasGet = true;
            SoundManager.GetInstance().Play("button", 1.0f);
            // Three stars means every tier is claimed, so only the flag and the sound take effect.
            if (_level >= 3) {
                return;
            }
            claimButton.isTouchAble = false;
            // _level indexes the parallel reward and target arrays, so tier 0 pays rewardId[0] and
            // rewardAmount[0].
            UserInformation.AddResource((com.lantevan.shop.CommodityType)_data.rewardId[_level], _data.rewardAmount[_level]);
            UserInformation.ClaimAchievement((AchievementType)_data.id);

            stars[_level].SetActive(true);
            StartCoroutine(AnimationForCoroutine.StarFlashIn(stars[_level], 6, 0.3f));
            _level++;
            if (_level == 3) {
                StartCoroutine(Hide());
            }
            else if (_info.CurrValue >= _data.targetValue[_level]) {
                _hasGet = false;
                claimButton.isTouchAble = true;
            }
            else {
                StartCoroutine(Hide());
            }


        });

        claimButton.transform.FindChild("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TEXT_CLAIM;
    }

    public void Show(AchievementType type) {
        SoundManager.GetInstance().Play("shop", 1.0f);
        gameObject.SetActive(true);
        _hasGet = false;
        claimButton.isTouchAble = true;

        _info = UserInformation.achievementList[(int)type];

        title.text = StaticData.textSettings.ACHEIVEMENT_NAME[_info.Id - 1];
        _data = AchievementData.GetAchievementData(_info.Id);
        _level = _info.StarLevel;

        for (int i = 0; i < 3; i++) {
            stars[i].SetActive(false);
        }

        for (int i = 0; i < _info.StarLevel; i++) {
            stars[i].SetActive(true);
        }

        // The layout is authored for a 720-unit-high screen. At height 1080 the scale is 1.5, so
        // the banner starts at y 750 and slides to y 390.
        _scale = Camera2D.instance.height / 720f;

        gameObject.transform.localScale = new Vector3(_scale, _scale, 1);

        transform.position = new Vector3(0, 500 * _scale, -380);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 260 * _scale, -380), "easetype", iTween.EaseType.easeOutQuart, "time", 1f));
        StartCoroutine(AutoHide());
        StartCoroutine(StarAnimation());
    }


    IEnumerator StarAnimation() {
        // Pulses the star at the current _level by fading it down to 0.1 alpha and back, 0.5 s
        // each way, until a claim sets _hasGet.
        while (!_hasGet) {
            Transform star = stars[_level].transform;
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeOut(star, 0.5f, 1, 0.1f));
            yield return StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(star, 0.5f, 0.1f, 1));
        }
    }

    /// <summary>
    /// The banner stays up 3 s during battle and 6 s elsewhere, then runs Hide.
    /// </summary>
    IEnumerator AutoHide() {
        if (LoadingView.currentScene == SceneType.Battle) {
            yield return new WaitForSeconds(3);
        }
        else {
            yield return new WaitForSeconds(6);
        }
        StartCoroutine(Hide());
    }

    /// <summary>
    /// Waits 1 s, tweens back to the off-screen start height over 1 s, then deactivates and
    /// refreshes the red-dot indicators.
    /// </summary>
    IEnumerator Hide() {
        yield return new WaitForSeconds(1);
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, 500 * _scale, -380), "easetype", iTween.EaseType.easeOutQuart, "time", 1f));
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
        UserInformation.RefreshRedPoint();
    }
}
