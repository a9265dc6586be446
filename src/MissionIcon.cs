using UnityEngine;

/// <summary>
/// Mission icon of a region map; a tap selects its mission series.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class MissionIcon : BaseMonoBehaviour
{
    public MissionSeriesType series;
    public GameObject finishIcon;
    public Sprite icon;

    void Awake()
    {
        SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("select_task");
            MissionUIControler.SelectMissionBySeries(series);
        });
    }
}
