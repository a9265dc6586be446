/*
 * Runs the app's version check and the region asset downloads. CheckVersion asks NetworkCenter for
 * version info and, when an app update is needed, either calls onDone at once or shows an update
 * dialog whose buttons call it, so each branch ends in onDone. The Russia and USA routines start a
 * DynamicResources download, save that region's version once its completion callback fires, and
 * poll every frame until then.
 */
using System.Collections;
using UnityEngine;
using Thrift.Collections;

public class AssetDownLoadControl
{

	private static int _RussiaAssetVersion = 0;
	private static int _halloweenVersion = 0;

	public static int RussiaAssetVersion{
		get {
			return _RussiaAssetVersion;
		}
	}

	// the vision of halloween

	public static int halloweenVersion{
		get { 
			return _halloweenVersion;
		}
	}
	
	private static int _USAAssetVersion = 1;
	
	public static bool downLoadRussiaAssetsInGame = false;

	public static string needUpdateForce = "0";

		
	public static THashSet<byte> assetDownloadData=new THashSet<byte>();

	private static void CheckVersion(int checkResourcesVersionCount,System.Action onDone)
	{
		NetworkCenter.CheckVersion(checkResourcesVersionCount,(HttpClient.VersionResponse versionInfo)=>{
			if(versionInfo==null){
				Debug.Log("versioninfo: null ");
				onDone ();
				return ;
			}
			
			string[] appResourceVersion=versionInfo.resourceVersion.Split('_');
			Debug.Log("======version "+versionInfo.version+"====="+versionInfo.needUpdate);
			if(versionInfo.needUpdate)
			{
				Log.Normal ("GameGlobal.updateApkWindowShowCount:  " + GameGlobal.updateApkWindowShowCount);
				Log.Normal ("Force:  " + needUpdateForce);
				// The dialog shows on counts 0, 5, 10 and so on, or on every check when
				// needUpdateForce is not "0"; with force "0", counts 1 to 4 skip it. The count
				// rises after either branch.
				if(GameGlobal.updateApkWindowShowCount % 5 != 0 && needUpdateForce.Equals("0"))
				{
					onDone();
				}
				else{
					Log.Normal("need to update apk");
					// Newlines in the notes become '&' before they reach the dialog.
					string notes=versionInfo.notes.Replace("\n", "&");
					ConfirmWindow.GetInstance().ShowOptionalWindow(notes,delegate() {
						Debug.Log("versionInfo.url:  "+versionInfo.url);
						Application.OpenURL(versionInfo.url);
						onDone();
					},delegate() {
						onDone();
					});
				}
				GameGlobal.updateApkWindowShowCount ++;
			}
			else{
				onDone ();
			}
		});
	}
	
	public static void UpdateApk(System.Action onDone)
	{
		bool isGotRet=false;
		Log.Normal ("Check version");
		CheckVersion (2, delegate() {
			isGotRet=true;
			onDone ();
		});
	}
	
	private static IEnumerator RoutineCheckRussiaResourcesVersion(){
		
		var gotRet=false;
		
		DynamicResources.CheckAndDownloadRussiaAsset(delegate(string name) {
		},delegate {
			StorageManager.SaveAssetsVersion(_RussiaAssetVersion,ResourceType.Russia);
			gotRet=true;
		});
		
		while(!gotRet) yield return 0;
	}
	
	private static IEnumerator RoutineCheckUSAResourcesVersion(){
		
		var gotRet=false;
		
		DynamicResources.CheckAndDownloadUSAAsset(delegate(string name) {
		}, delegate {
			StorageManager.SaveAssetsVersion(_USAAssetVersion,ResourceType.USA);
			gotRet=true;
		});
		
		while(!gotRet) yield return 0;
	}
	
	/// <summary>
	/// Returns the coroutine so a caller can yield on it until the Russia download has finished and
	/// its version is saved.
	/// </summary>
	public static Coroutine LoadRussiaAssets(){
		return MainThreadRunner.RunCoroutine (RoutineCheckRussiaResourcesVersion ());
	}
}
