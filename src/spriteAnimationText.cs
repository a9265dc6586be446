/*
 * On the first click it creates the test sprite from its prefab, and on every click it moves the
 * sprite to (0, 0, -100).
 */
using UnityEngine;

public class spriteAnimationText : MonoBehaviour {
    private GameObject _sprite;
    TouchableObject _touch;
    void Start() {
        _touch = GetComponent<TouchableObject>();
        _touch.SetClickEvent(delegate (TouchWrapper obj) {
            sprite.transform.position = new Vector3(0, 0, -100);
        });
    }


    private GameObject sprite {
        get {
            if (_sprite == null) {
                _sprite = Instantiate(PrefabAssetManager.Load("Local/MenuBuilding/Tst", typeof(GameObject))) as GameObject;
            }
            return _sprite;

        }
    }
}
