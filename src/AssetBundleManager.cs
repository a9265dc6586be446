/*
 * Caches downloaded asset bundles in a static dictionary keyed by URL, so loading a URL again
 * hands back the stored bundle without a download. LoadAssetBundle runs the download coroutine
 * through MainThreadRunner, reporting progress to onProgress and the bundle to onDone; Unload
 * drops a bundle's entry, unloads it and frees unused assets.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class AssetBundleManager
{
	
	private static Dictionary<string,AssetBundle> _assetMap=new Dictionary<string,AssetBundle>();


	public static int Count{
		get { return _assetMap.Count;}
	}
	
	public static bool Contains(string URL){
		return _assetMap.ContainsKey(URL);
	}
	
	public static bool Contains(AssetBundle asset){
		return _assetMap.ContainsValue (asset);
	}
	
	/// <summary>
	/// The indexer throws KeyNotFoundException for a URL that was never loaded, so callers check
	/// Contains first.
	/// </summary>
	public static AssetBundle GetAssetBundle(string url){
		return _assetMap [url];
	}

	public static Coroutine LoadAssetBundle(string url,Action<AssetBundle> onDone,Action<float> onProgress=null,bool loadFromCacheOrDownload=false){
		return MainThreadRunner.RunCoroutine (RoutineLoadAssetBundle (url, onDone, onProgress, loadFromCacheOrDownload));
	}

	static IEnumerator RoutineLoadAssetBundle(string url,Action<AssetBundle> onDone,Action<float> onProgress=null,bool loadFromCacheOrDownload=false)
	{
		
		string guid=Guid.NewGuid().ToString();
		
		// A cached hit calls onDone, then reports progress 1, and returns without yielding.
		if (Contains(url)) {//already loaded asset
			onDone(_assetMap[url]);
			if(onProgress!=null) onProgress(1);
			yield break;
		}
		
		WWW www=new WWW(url);

		while(!www.isDone){
			if(onProgress!=null)
				onProgress(www.progress);
			yield return 0;
		}
		
		if (onProgress != null)
			onProgress (1);
		
		// On error onDone gets null; a concurrent load that already stored the same URL hands on
		// the stored bundle.
		try {	
			if(www.error==null){
				if(!Contains(url))
					_assetMap.Add (url,www.assetBundle);
				onDone(_assetMap[url]);
			}
			else{
				onDone(null);
			}
		}catch{	
		}
		www.Dispose();
	}

	public static void Unload(AssetBundle bundle, bool unloadAll)
	{
		if(Contains(bundle)){
			// The break is needed because moving the enumerator on after removing from the
			// dictionary would throw.
			foreach(string url in _assetMap.Keys){
				if(_assetMap[url]==bundle){
					_assetMap.Remove(url);
					break;
				}
			}
			
			if(bundle!=null)
				bundle.Unload (unloadAll);
		}
		
		Resources.UnloadUnusedAssets ();
	}
}
