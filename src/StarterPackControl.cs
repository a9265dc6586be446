/*
 * Creates the single starter-pack popup on first use and passes Show and Hide on to it.
 */
using UnityEngine;
public class StarterPackControl {

	static StarterPack _starterPack;

	private static StarterPack starterPack{
		get{
			// Unity's null check is also true for a destroyed object, so a fresh popup is created
			// after the old one is destroyed.
			if(_starterPack == null){
				_starterPack = (Object.Instantiate(PrefabAssetManager.Load("Local/CommonUI/StartarPacker")) as GameObject).GetComponent<StarterPack>();
				_starterPack.gameObject.SetActive(false);
			}
			return _starterPack;
		}
	}

	public static void Show(bool inGame = false){
		bool isShow = starterPack.Show();
		// The in-game open counter goes up only when a package was actually shown.
		if(inGame && isShow){
			GameFlag.startPackOpenTimes++;
		}
	}

	public static void Hide(){
		starterPack.Hide();
	}
}
