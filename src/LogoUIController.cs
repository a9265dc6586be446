using UnityEngine;

/// <summary>
/// Root of the Logo scene's UI. A player who has signed in before logs in at once; a new player
/// chooses Facebook or Guest, and a guest then enters a name and chooses a hero. Home is loaded
/// once the login and the game data have answered.
/// </summary>
public class LogoUIController : MonoBehaviour
{
    public ChooseLogon chooseLogon;
    public PutNamePage putNamePage;
    public ChooseHeroType chooseHeroType;

    void Awake()
    {
        chooseLogon.delegateFBLogon = () => {
            FacebookManager.instance.FBLogin(GoHome);
        };
        chooseLogon.delegateGuest = ShowNamePage;
        putNamePage.delegateNext = () => {
            putNamePage.gameObject.SetActive(false);
            chooseHeroType.gameObject.SetActive(true);
        };
        chooseHeroType.delegateStartGame = () => {
            UserInformation.nickName = GameGlobal.registerName;
            GuestLogon();
        };
        FacebookManager.instance.delegateFBLogonFailed += FacebookFailed;
    }

    void Start()
    {
        putNamePage.gameObject.SetActive(false);
        chooseHeroType.gameObject.SetActive(false);
        // A name or a linked Facebook account means this device has signed in before.
        if (UserInformation.nickName != string.Empty || NetWorkData.facebookLogin == 1)
        {
            chooseLogon.gameObject.SetActive(false);
            if (NetWorkData.facebookLogin == 1)
            {
                FacebookManager.instance.FBLogin(GoHome);
            }
            else
            {
                GuestLogon();
            }
        }
    }

    void OnDestroy()
    {
        FacebookManager.instance.delegateFBLogonFailed -= FacebookFailed;
    }

    /// <summary>
    /// Facebook failed or timed out: a new player goes on as a guest to the name page, one who
    /// signed in before logs in as a guest.
    /// </summary>
    private void FacebookFailed()
    {
        if (chooseLogon.gameObject.activeSelf)
        {
            ShowNamePage();
        }
        else
        {
            GuestLogon();
        }
    }

    private void ShowNamePage()
    {
        chooseLogon.gameObject.SetActive(false);
        putNamePage.gameObject.SetActive(true);
    }

    private void GuestLogon()
    {
        NetworkCenter.Login(() => {
            NetworkCenter.InitialGameData(GoHome, true);
        }, true, false, true);
    }

    private void GoHome()
    {
        NetWorkMask.Hide();
        LoadingView.LoadLevelAsync(SceneType.Home);
    }
}
