/*
 * Lights a gun's "Light" child when the user owns that gun type, by checking the gun list each
 * time the object is enabled; SetVisible can override that choice later.
 */
using UnityEngine;

public class CurrentSelectGun : MonoBehaviour {
	
	public GunType type;
	private Transform _light;
	
	void Awake () {
		// A missing "Light" child leaves _light null, and both methods then do nothing.
		_light = transform.Find("Light");
	}

    void OnEnable() {
        if(_light != null){
        
            
            if(UserInformation.gunList.ContainsKey((int)type) ){
                _light.gameObject.SetActive(true);
            }else{
                _light.gameObject.SetActive(false);
            }
        }
    }
	
	
	public void SetVisible(bool isVisible){
		if(_light != null){
			_light.gameObject.SetActive(isVisible);
		}
	}
}
