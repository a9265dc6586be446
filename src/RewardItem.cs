/*
 * Displays one day of the login calendar. Initial sets the day label, the amount and a picture,
 * using a gem picture every seventh day and coin pictures otherwise. SetState greys the picture,
 * shows the collected tag and blocks touch for collected days, and shows a highlight background
 * for the latest day. GetAnimation plays the tag flash for the day being paid out, and Awake
 * starts every tile uncollected and unhighlighted.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (TouchableObject))]
public class RewardItem : BaseMonoBehaviour
{
    public Sprite image;
    public NativeTextSprite number;
    public NativeTextSprite day;
    public GameObject bonusGetTag;

    public GameObject mask;

    public GameObject bgPush;

    private void Awake()
    {
        SetState();
    }

    public void SetBottomTex(TextureRegion selectTex)
    {
        sprite.SetImageRegion(selectTex);
    }

    public void Initial(LogonBonusDataUnit data, int index)
    {
        day.text = StaticData.textSettings.DAY_TEXT + index;
        number.text = "x " + data.amount;

        // Days 7, 14, 21 and 28 use gem images 1 to 4. Other days use coin image index % 7, so day
        // 9 uses coin image 2.
        if (index % 7 == 0)
        {
            image.SetImageRegion(CommonTextureManager.GetDiamondImage(index / 7));
        }
        else
        {
            image.SetImageRegion(CommonTextureManager.GetCoinImage(index % 7));
        }
    }

    public IEnumerator GetAnimation()
    {
        bonusGetTag.SetActive(true);
        // Waits for StarFlashIn (7 and 0.5) to finish and then pauses 0.3 seconds, so a caller
        // yielding on this resumes after both.
        yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(bonusGetTag, 7, 0.5f));
        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// With no arguments this resets the tile. Because isLatest defaults to false, any call without
    /// it also clears the highlight.
    /// </summary>
    public void SetState(bool hasGet = false, bool isLatest = false)
    {
        if (hasGet)
        {
            bonusGetTag.SetActive(true);
            image.meshWrapper.Color = Color.gray;
            touchableObject.isTouchAble = false;
        }
        else
        {
            bonusGetTag.SetActive(false);
            image.meshWrapper.Color = Color.white;
            touchableObject.isTouchAble = true;
        }

        if (isLatest)
        {
            bgPush.SetActive(true);
        }
        else
        {
            bgPush.SetActive(false);
        }
    }

    private void SetGunNameColor(int quality)
    {
        switch (quality)
        {
            case 0:
                number.textMesh.Color = Color.gray;
                break;
            case 1:
                number.textMesh.Color = Color.green;
                break;
            case 2:
                number.textMesh.Color = new Color(0.5f, 0, 0.5f, 1);
                break;
            case 3:
                number.textMesh.Color = new Color(1, 0.38039216f, 0f, 1);
                break;
            default:
                number.textMesh.Color = new Color(1, 1, 1, 1);
                break;
        }
    }
}
