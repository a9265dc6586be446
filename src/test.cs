/*
 * On Awake it resets its own rotation to identity. Update is empty.
 */
using UnityEngine;
using com.lantevan.zet.data;
using com.lantevan.glp;
using ENUMS;

public class test : BaseMonoBehaviour {

    void Awake() {
        gameObject.transform.rotation = Quaternion.identity;

    }

    void Update() {

    }
}
