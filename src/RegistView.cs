/*
 * Wraps the login form: the user-name field, a selected image index and an OK button. It also
 * subscribes to the shared user-info events for as long as it lives.
 */
using UnityEngine;

public class RegistView : MonoBehaviour {

	public TouchableObject okButton;
	public UITextInput userName;
	public TouchableObject[] images;
	public System.Action delegateClickOk;
	public NativeTextSprite titleText;

	private int _selectedImage = 0;

	void Awake(){
        titleText.text = StaticData.textSettings.TITLE_LOGON;
		if(okButton != null){
			// With no delegateClickOk set, OK just hides this view, so an owner such as
			// UserInfoWindowControl must set the delegate to save the name.
			okButton.SetClickEvent(delegate {
                Debug.Log("register logon");
			SoundManager.GetInstance().Play ("regist_button");
				if(delegateClickOk != null){
					delegateClickOk();
				}
				else{
					this.gameObject.SetActive(false);
				}
			});
		}
		
		// These are static events, so both must be removed in OnDestroy or the destroyed view
		// stays subscribed.
		UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
	}
	
	void OnDestroy(){
		UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
	}
	
	private void HadBindFacebook(){
	}
	
	private void LogoutFacebook(){
        Debug.Log("show default view:  " + images.Length);
	}
	
	public string UserName{
		get{
			return userName.text;
		}
		set{
			userName.text = value;
		}
	}
	
	/// <summary>
	/// Only stores the index; nothing shown here checks it against the length of images.
	/// </summary>
	public int ImageIndex{
		get{
			return _selectedImage;
		}
		set{
			_selectedImage = value;
		}
	}
	
	void Update () {
	}
	
}
