using System.IO;
using UnityEngine;

/// <summary>
/// The boot object of the BootStrap scene's UI: binds the data bundle, starts the services and
/// goes on to the Logo scene, where the player signs in.
/// </summary>
public class GameBoot : MonoBehaviour
{
    private void Start()
    {
        DataAssetManager.Bind(AssetBundle.CreateFromFile(Path.Combine(Application.dataPath, "DataBundle")));
        RewardWaveData.Init();
        AFController.initialSDK();
        InmobiController.initialSDK();
        IAPHelper.Setup();
        FacebookManager.instance.Init();
        LoadingView.LoadLevelAsync(SceneType.Logo);
    }
}
