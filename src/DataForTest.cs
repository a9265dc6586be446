/*
 * Seeds a test session from Inspector values. On Awake it sets the test flag and task id, loads
 * default user data, advances the tutorial step, and applies the chosen level and gun ids.
 */
using UnityEngine;

public class DataForTest : MonoBehaviour {
    public int testTaskId = 101101;

    public int userLevel = 1;
    public int mainGun = 101101;
    public int[] mainGunLevels = new int[UserInformation.GunPropertyCount];
    public int secondaryGun = 101101;
    public int[] subGunLevels = new int[UserInformation.GunPropertyCount];

    public static int[] mainGunTestLevels = new int[UserInformation.GunPropertyCount];
    public static int[] subGunTestLevels = new int[UserInformation.GunPropertyCount];


    void Awake() {
        GameGlobal.isTest = true;

        GameGlobal.currentTaskID = testTaskId;
        initialTestData();
    }

    void initialTestData() {
        if (GameGlobal.isTest) {
            UserInformation.GetDefaultUserData();
            TutorialsControler.SetStep(30);
            UserInformation.level = userLevel;

            UserInformation.mainGunId = mainGun;
            UserInformation.secondaryGunId = secondaryGun;

            // Array assignment copies the reference, so the static arrays then share the Inspector
            // arrays and later edits to either show in both.
            subGunTestLevels = subGunLevels;
            mainGunTestLevels = mainGunLevels;
        }
    }
}
