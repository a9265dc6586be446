/*
 * Sets the time scale and builds a scene's UI prefab at startup, choosing the prefab by the enum's
 * name under a fixed path.
 */
using UnityEngine;

public class ScenceUILoader : MonoBehaviour {

    public SceneUI uiName;
    public bool _showFPS;
    
	void Start () {
        GameGlobal.SetTimeScale(true);
        GameObject ui = Instantiate(PrefabAssetManager.Load("Local/Prefabs/UIPrefab/" + uiName.ToString()), Vector3.zero, transform.rotation) as GameObject;
		if(_showFPS){
		}

        // Only the Menu scene can show the slider ad, once the unlocked key ID reaches 100103 and
        // an ad controller exists.
        if (uiName == SceneUI.Menu && MissionData.GetUnlockedKeyID() >= 100103 && AdControl.instance != null) {
            AdControl.instance.ShowSliderAd();
        }
	}
}
