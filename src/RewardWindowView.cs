/*
 * Keeps a single reward window, built from its prefab on the first GetInstance and left hidden.
 * ShowReward picks the icon, writes the amount and pops the window in with an ease-out-back scale,
 * and a tap on the close button hides it again.
 */
using UnityEngine;

/// <summary>
/// "You Have Earned" window: the reward's icon (by CommodityType value) and amount; a tap closes it.
/// </summary>
public class RewardWindowView : MonoBehaviour
{
    public NativeTextSprite title;
    public Sprite icon;
    public TextureRegion[] icons;
    public NativeTextSprite amountText;
    public TouchableObject closeButton;

    private static RewardWindowView _instance;

    public static RewardWindowView GetInstance()
    {
        if (_instance == null)
        {
            _instance = ((GameObject)Instantiate(PrefabAssetManager.Load("Local/CommonUI/RewardWindow", typeof(GameObject)))).GetComponent<RewardWindowView>();
            _instance.gameObject.SetActive(false);
        }
        return _instance;
    }

    void Awake()
    {
        transform.position = new Vector3(0, 0, -280);
        title.text = StaticData.textSettings.TITLE_REWARD_GOT;
        closeButton.SetClickEvent(() => { gameObject.SetActive(false); });
    }

    public void ShowReward(int commodityType, int amount)
    {
        // CommodityType values start at 1 here, so value 1 takes icons[0] and value 3 takes
        // icons[2]. A value outside 1 to icons.Length throws.
        icon.SetImageRegion(icons[commodityType - 1]);
        amountText.text = "x" + amount;
        gameObject.SetActive(true);
        iTween.ScaleFrom(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
    }
}
