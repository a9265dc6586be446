/*
 * Coroutine that shows the level-up banner. It sets both texts and adds the reward to the coins
 * before any wait, then pops the banner in from zero scale. After two seconds it hides the banner
 * and calls onEnd.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Level-up banner of the battle-finish screen; grants the level's coin reward.
/// </summary>
public class LevelUpUI : MonoBehaviour
{
    public NativeTextSprite levelText;
    public NativeTextSprite rewardText;

    public IEnumerator LevelUpAnimation(int reward, Action onEnd)
    {
        gameObject.SetActive(true);
        levelText.text = StaticData.textSettings.LEVEL + " " + UserInformation.level;
        rewardText.text = StaticData.textSettings.LEVELUP_REWARDS + " " + reward;
        UserInformation.coins += reward;
        SoundManager.GetInstance().Play("level_up");
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "ignoretimescale", true));
        // This wait runs on scaled time, unlike the tween, so with timeScale at 0 it never ends
        // and onEnd is not called.
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
        onEnd();
    }
}
