using UnityEngine;
using System.Collections;

/// <summary>
/// The "Info" part of an upgrade item: property name, current value, the increase of the next
/// level and one mark a reached level (1..5).
/// </summary>
public class UpdateItemInfo : MonoBehaviour
{
    public NativeTextSprite nameText;
    public NativeTextSprite valueText;
    public NativeTextSprite addValue;
    public GameObject[] levelMarks;
    private float _shownValue;

    public GunProperty propertyName
    {
        set
        {
            nameText.text = StaticData.textSettings.GUN_PRO_ARRAY[(int)value];
        }
    }

    /// <summary>
    /// Counts the value text up from the value shown before over 0.3 s.
    /// </summary>
    public IEnumerator RefreshInfo(float nowValue, float add, int level)
    {
        addValue.text = (add >= 0 ? "+" : "") + add.ToString("0.##");
        for (int i = 0; i < levelMarks.Length; i++)
        {
            levelMarks[i].SetActive(i < level);
        }
        float from = _shownValue;
        _shownValue = nowValue;
        for (float t = 0; t < 0.3f; t += Time.deltaTime)
        {
            valueText.text = Mathf.Lerp(from, nowValue, t / 0.3f).ToString("0.##");
            yield return null;
        }
        valueText.text = nowValue.ToString("0.##");
    }

    /// <summary>
    /// Flashes the mark of the level an upgrade from level reaches (level + 1).
    /// </summary>
    public IEnumerator ShowUpgradeAnimation(int level)
    {
        GameObject mark = levelMarks[Mathf.Min(level, levelMarks.Length - 1)];
        mark.SetActive(true);
        yield return StartCoroutine(AnimationForCoroutine.StarFlashIn(mark, 4, 0.3f));
    }
}
