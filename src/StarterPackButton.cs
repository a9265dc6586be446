/*
 * Shows or hides the button that opens the starter pack, and gives it the icon of the package
 * currently offered. It does this in Awake and again on each package refresh.
 */
using UnityEngine;

[RequireComponent(typeof(BaseButton))]
public class StarterPackButton : BaseMonoBehaviour {
    public TextureRegion[] textures = new TextureRegion[4];
	void Awake () {

		if(StarterPack.GetCurrentPackageIndex() == -1){
			this.gameObject.SetActive(false);
		}else{
			this.gameObject.SetActive(true);
			// textures must line up with StarterPack's package indices 0–3.
			sprite.SetImageRegion(textures[StarterPack.GetCurrentPackageIndex()]);
		}

		CommonUIControler.eventOnRefreshPackage += RefreshPackage;
        
        // Runs after the package check, so during tutorial steps below 6 the button stays hidden
        // even when a package exists.
        if(TutorialsControler.GetCurrentStep() < 6 ){
            this.gameObject.SetActive(false);
        }
        
        touchableObject.SetClickEvent((TouchWrapper w)=>{
            SoundManager.GetInstance().Play ("button");
            StarterPackControl.Show();
        });
	}

	private void RefreshPackage(int index) {
		if(StarterPack.GetCurrentPackageIndex() == -1){
			this.gameObject.SetActive(false);
		}else{
			this.gameObject.SetActive(true);
			sprite.SetImageRegion(textures[StarterPack.GetCurrentPackageIndex()]);
		}
		if(TutorialsControler.GetCurrentStep() < 6 ){
			this.gameObject.SetActive(false);
		}
	}
	
	private void HidePackage() {
		this.gameObject.SetActive(false);
	}
	void OnDestroy () {
		CommonUIControler.eventOnRefreshPackage -= RefreshPackage;
	}
}
