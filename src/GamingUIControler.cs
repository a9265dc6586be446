using UnityEngine;

/// <summary>
/// Battle screen: the hero's life bar and the gift, soul and gold counters. The hero's life is
/// the player level's life; at 0 the battle is lost.
/// </summary>
public class GamingUIControler : MonoBehaviour
{
    public Hero hero;
    public GameObject controls;
    public Transform lifeBar;
    public NativeTextSprite boxText;
    public NativeTextSprite soulText;
    public NativeTextSprite goldText;
    public GameFinishView gameFinishView;

    private static GamingUIControler _instance;
    private int _maxLife;
    private int _life;
    private bool _finished;

    void Awake()
    {
        _instance = this;
        _maxLife = _life = PlayerLevelData.GetUserLevelData(UserInformation.level).life;
    }

    public static void HeroHurt(int damage)
    {
        if (_instance._finished)
        {
            return;
        }
        _instance._life = Mathf.Max(0, _instance._life - damage);
        _instance.ShowLife();
        if (_instance._life == 0)
        {
            _instance.gameFinishView.FinishBattle(false);
        }
    }

    public static void Revive()
    {
        _instance._life = _instance._maxLife;
        _instance._finished = false;
        _instance.controls.SetActive(true);
        _instance.ShowLife();
        GameFlag.duringRevive = false;
    }

    public static void GetResource(int amount, ZombieGiftType type)
    {
        _instance.boxText.text = GameGlobal.giftBoxAmount.ToString();
        _instance.soulText.text = GameGlobal.specialResourceAmount.ToString();
        _instance.goldText.text = GameGlobal.giftCoinAmount.ToString();
    }

    /// <summary>
    /// Ends the battle's input: the gun stops and the controls go.
    /// </summary>
    public static void FinishGame()
    {
        _instance._finished = true;
        _instance.hero.currentGun.StopFire();
        _instance.controls.SetActive(false);
    }

    private void ShowLife()
    {
        lifeBar.localScale = new Vector3((float)_life / _maxLife, 1, 1);
    }
}
