/*
 * Holds one bundle set by Bind for static loads; Load returns null until a non-null bundle is
 * bound.
 */
using UnityEngine;

public class DataAssetManager
{
	
	public static void Bind(AssetBundle bundle){
		_assetBundle = bundle;
	}
	
	private static AssetBundle _assetBundle;
	
	public static Object Load(string path,System.Type type){
		if (_assetBundle == null) {
			return null;
		}
		
		return _assetBundle.Load (path, type);
	}
}
