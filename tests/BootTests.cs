using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootStrapBindsTheDataAndGoesHome()
    {
        TestHost.Reset();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);

        Assert.Equal(SceneType.Home, LoadingView.currentScene);
        Assert.NotNull(TestHost.Find("Menu(Clone)/HomePage/MissionButton"));
        Assert.NotNull(DataAssetManager.Load("Data/DataSettings/ZeoConfig", typeof(TextAsset)));
        Assert.Contains("AndroidIab.StartSetup", TestHost.Output.ToString());
    }
}
