/*
 * Polls every frame for a downloaded Facebook image and applies it to this object's sprite,
 * building the texture region once. A tap opens the UserInfoWindowControl held by the assigned
 * window object.
 */
using UnityEngine;

/// <summary>
/// Shows the Facebook photo on this object's Sprite once an image exists; a tap on it opens the
/// account window.
/// </summary>
public class UserInfoControl : MonoBehaviour {


	private Sprite _photo;
	public GameObject PrefabUserWindow;
	private GameObject _bindWindow;
	
	private TouchableObject _touchObject;
	private int count;
	
	
	
	private TextureRegion _fbRegion;

    void Awake() {
        // The assigned object is used directly, not instantiated, so it must already exist in the
        // scene with a UserInfoWindowControl.
        _bindWindow = PrefabUserWindow;
        _touchObject = GetComponent<TouchableObject>();
        _touchObject.SetClickEvent((TouchWrapper obj)=>{
            ShowBindWindow();
        });
    }

    void Update() {
        ChangePhoto();
    }

	void OnDestroy(){
    }
    private void ShowBindWindow() {
        _bindWindow.GetComponent<UserInfoWindowControl>().Show();
    }

    private void HideBindWindow() {
       
    }

    /// <summary>
    /// The region is created once from the first image seen; later changes to FBImage do not
    /// rebuild it. Region and scale are reapplied every frame.
    /// </summary>
    private void ChangePhoto() {
        if(NetWorkData.FBImage != null){
            if(_fbRegion == null){
                _fbRegion = new TextureRegion();
                _fbRegion.Init(NetWorkData.FBImage,ShaderAssetManager.GetShader("UnlitTransparentVertexColor"));
            }
            photo.SetImageRegion(_fbRegion);
            photo.transform.localScale = new Vector3(0.55f,0.55f,1f);
        }
	}

	private Sprite photo{
		get{
			if(_photo == null){
				_photo = GetComponent<Sprite>();				
			}
			return _photo;
		}
	}


}
