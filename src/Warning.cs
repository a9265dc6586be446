/*
 * Shows a login prompt while logged out of Facebook and hides it once an account is bound, by
 * following the shared user-info events.
 */
using UnityEngine;

public class Warning : MonoBehaviour {
	
	public BaseButton facebook;
	public BaseButton email;
	
	void Awake(){
		
		facebook.delegateUpEvent = ()=>{
			// After a successful login the BootStrap scene is loaded again.
			FacebookManager.instance.FBLogin(()=>{
				LoadingView.LoadLevelAsync(SceneType.BootStrap);
			});
		};
		
		email.delegateUpEvent = ()=>{
			ShowRegister();
		};
		
		UserInfoListeners.delegateUserinfoChange += HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB += LogoutFacebook;
	}
	
	void OnDestroy(){
		UserInfoListeners.delegateUserinfoChange -= HadBindFacebook;
		UserInfoListeners.delegateUserLogoutFB -= LogoutFacebook;
	}
	
	private void HadBindFacebook(){
		this.gameObject.SetActive(false);
	}
	
	private void LogoutFacebook(){
		this.gameObject.SetActive(true);
	}
	
	public void ShowRegister(){
    }
}
