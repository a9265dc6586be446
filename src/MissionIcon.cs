using UnityEngine;

/// <summary>
/// Mission icon of a region map; a tap selects its mission series. Its touches go on to the map
/// behind, so a swipe that starts on it slides the map.
/// </summary>
[RequireComponent(typeof(TouchableObject))]
public class MissionIcon : BaseMonoBehaviour
{
    public MissionSeriesType series;
    public GameObject finishIcon;
    public Sprite icon;

    void Awake()
    {
        touchableObject.SetDownEvent(w => { return false; });
        SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("select_task");
            MissionUIControler.SelectMissionBySeries(series);
        });
    }
}
