using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Bar at the top of the Home and Battle screens: coins, gems, level and the exp bar.
/// </summary>
public class TopBarView : SingletonMonoBehaviour<TopBarView>
{
    public NativeTextSprite coinsText;
    public NativeTextSprite gemsText;
    public NativeTextSprite levelText;
    public Transform expBar;
    public SettingController settingController;
    public GameObject starterPackButton;

    void Start()
    {
        levelText.text = UserInformation.level.ToString();
    }

    void Update()
    {
        coinsText.text = UserInformation.coins.ToString();
        gemsText.text = UserInformation.diamond.ToString();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        levelText.text = UserInformation.level.ToString();
        SetExp(ExpRate());
    }

    /// <summary>
    /// Turns the exp the player holds into levels and fills the bar up to it. Returns whether a
    /// level was gained; then onLevelUp runs once the bar is full.
    /// </summary>
    public bool ShowExpAddAnimation(Action onLevelUp)
    {
        float from = expBar.localScale.x;
        bool levelUp = false;
        int need;
        while (UserInformation.exp >= (need = PlayerLevelData.GetUserLevelData(UserInformation.level).exp))
        {
            UserInformation.exp -= need;
            UserInformation.level++;
            levelUp = true;
        }
        StartCoroutine(FillExp(from, levelUp, onLevelUp));
        return levelUp;
    }

    private IEnumerator FillExp(float from, bool levelUp, Action onLevelUp)
    {
        float to = levelUp ? 1f : ExpRate();
        for (float t = 0; t < 0.5f; t += Time.deltaTime)
        {
            SetExp(Mathf.Lerp(from, to, t / 0.5f));
            yield return null;
        }
        levelText.text = UserInformation.level.ToString();
        SetExp(ExpRate());
        if (levelUp)
        {
            onLevelUp();
        }
    }

    private static float ExpRate()
    {
        return (float)UserInformation.exp / PlayerLevelData.GetUserLevelData(UserInformation.level).exp;
    }

    private void SetExp(float rate)
    {
        expBar.localScale = new Vector3(rate, 1, 1);
    }
}
