using UnityEngine;

/// <summary>
/// Shown when the equipped gun is weaker than the mission recommends: check the gun (buy,
/// upgrade or equip) or start the battle anyway.
/// </summary>
public class CheckPowerWindow : MonoBehaviour
{
    public NativeTextSprite text;
    public NativeTextSprite tips;
    public TouchableObject checkButton;
    public TouchableObject goButton;
    public TouchableObject closeButton;

    void Awake()
    {
        text.text = StaticData.textSettings.POWER_GO_TIPS;
        goButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.START_BUTTON;
        checkButton.SetClickEvent(() =>
        {
            gameObject.SetActive(false);
            MissionUIControler.CheckPower();
        });
        goButton.SetClickEvent(() =>
        {
            gameObject.SetActive(false);
            SoundManager.GetInstance().Play("mission_start");
            GameGlobal.BeginNewBattle();
        });
        closeButton.SetClickEvent(() => { gameObject.SetActive(false); });
    }

    public void Show()
    {
        SoundManager.GetInstance().Play("button");
        tips.text = PowerTipsUI.tipsString;
        checkButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.CHECK_TYPE_ARRAT[(int)MissionUIView.checkType];
        gameObject.SetActive(true);
    }
}
