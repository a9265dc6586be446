using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Downloads one asset bundle at start and writes its raw bytes to a fixed local path.
/// </summary>
public class AssetBundleControl : MonoBehaviour
{
	private string _assetName;
	private string _bundleURL="127.0.0.1:8080/site/Prefab_Boss0.unity3d";
	private string _localPath = "Assets/DownLoadBundleTest/boss0.unity3d";
	// Use this for initialization
	void Start ()
	{
		StartCoroutine ("DownloadAssetBundle");
	}

	IEnumerator DownloadAssetBundle ()
	{
		using (WWW www = new WWW(_bundleURL)) {
			yield return www;
			// A failed download leaves the local file as it was.
			if (www.error == null)
				File.WriteAllBytes (_localPath, www.bytes);
		}
	}
}
