/*
 * Runs the account window. It switches between the two Facebook buttons according to login state,
 * edits the nickname through the RegistView on the same object, and slides in from below. The
 * buttons start in the logged-out layout and are switched when the user logs in, when the bound
 * event fires, or when the logout event fires. Show reloads the nickname and sets OK to save it
 * back, then Hide slides the window out.
 */
using UnityEngine;

public class UserInfoWindowControl : MonoBehaviour {
	
    private Mask _mask;
    private TouchableObject _close;
    public BaseButton facebookconnect;
    public BaseButton facebookDisconnect;
    public GameObject warning;
	private RegistView _registView;
	private float _offsetY;
	
	
    private Mask mask{
		get{
			if(_mask == null){
				_mask = transform.Find("Mask").GetComponent<Mask>();
			}
			return _mask;
		}
	}
    
    void Awake () {
        
        Camera2D uiCamera = SingletonMonoBehaviour<Camera2D>.instance;
        // Converts 600 screen pixels to world units. With orthographicSize 3.6 and height 720, one
        // pixel is 0.01 units, so the offset is 6.
        float unitPerPixel = uiCamera.camera.orthographicSize * 2/uiCamera.height;
        
        _offsetY = 600 * unitPerPixel;
        
        // When this object has a Mask, the mask property returns it rather than looking up the
        // "Mask" child.
        _mask = GetComponent<Mask>();
        
       
        _registView = GetComponent<RegistView>();

        _close = transform.Find("CloseButton").GetComponent<TouchableObject>();
        _close.SetClickEvent((TouchWrapper obj)=>{
            Hide();
        });

        InitFacebookButton();
        
        initFacebook();
        
        UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
        // If the Mask sits on this object, this also deactivates the window itself until Show.
        mask.gameObject.SetActive(false);
    }

    void OnDestroy() {
        UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
        UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
    }
    
    private void HadBindFacebook(){
        
        initFacebook();
    }

    private void initFacebook(){

        // Only the logged-in state is handled here; when logged out, the layout from
        // InitFacebookButton stays in place.
        if(NetWorkData.facebookLogin == 1){
            facebookconnect.gameObject.SetActive(true);
            facebookDisconnect.gameObject.SetActive(false);
            warning.SetActive(false);
        }
    }
    
    private void LogoutFacebook(){
        facebookconnect.gameObject.SetActive(false);
        facebookDisconnect.gameObject.SetActive(true);
        
        warning.SetActive(true);

        InitInfo();
    }

    /// <summary>
    /// Overwrites any earlier OK handler, so OK saves the edited name into UserInformation.nickName
    /// and closes the window.
    /// </summary>
    private void InitInfo(){
		_registView.UserName = UserInformation.nickName;
		_registView.delegateClickOk = ()=>{
            UserInformation.nickName = _registView.UserName;

            Hide();
		};
	}
    
    private void InitFacebookButton(){
        facebookconnect.gameObject.SetActive(false);
        facebookDisconnect.gameObject.SetActive(true);
        facebookDisconnect.delegateUpEvent = ()=>{
            // The buttons are swapped only in the login callback, so a login that never calls back
            // leaves the logged-out layout.
            FacebookManager.instance.FBLogin(()=>{

                facebookDisconnect.gameObject.SetActive(false);
                facebookconnect.gameObject.SetActive(true);
            });
        };
        
        facebookconnect.delegateUpEvent = ()=>{

            // The buttons are not changed here; they are switched by the logout event handler,
            // LogoutFacebook.
            FacebookManager.instance.FBLogout();
        };
    }

    public void Show(){
        SoundManager.GetInstance().Play("regist_button");
        gameObject.SetActive(true);
        mask.gameObject.SetActive(true);
        InitInfo();
		mask.FadeInAnimation(0.5f, 0f, 0.7f);

		// Starts one offset below the view, with z -200, and eases up to y 0.
		transform.position = new Vector3(0f, -_offsetY, -200f);
	    iTween.MoveTo(gameObject, iTween.Hash("y",0,"easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "oncomplete", "EndOfShow"));
    }
	
	private void EndOfShow(){
	}
	
	public void Hide(){
		// The mask is cleared and hidden at once, while the window itself stays active until its
		// slide to y 500 ends.
		mask.ResetAlpha(0f);
		mask.gameObject.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("y", 500,"easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "EndOfHide"));
	}
	
	private void EndOfHide(){
        gameObject.SetActive(false);
	}

	void Update () {
	}
}
