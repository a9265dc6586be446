using UnityEngine;

/// <summary>
/// Back and settings buttons of the top bar.
/// </summary>
public class SettingController : MonoBehaviour
{
    public TouchableObject backButton;
    public TouchableObject settingButton;

    void Awake()
    {
        backButton.SetClickEvent(() =>
        {
            SoundManager.GetInstance().Play("back");
            HomeUIController.Back();
        });
        settingButton.SetClickEvent(() => { SettingWindow.GetInstance().Show(); });
    }
}
