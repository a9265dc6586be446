/*
 * Turns a touchable button into an offer-wall launcher. Awake labels an optional "Text" child with
 * the free-coins or free-gems string, and a click logs the place through DataAnalysis, then opens
 * the SponsorPay wall for gems or the Tapjoy offers for coins.
 */
using UnityEngine;
using System;

public class FreeGems : MonoBehaviour 
{
	//-------------------------------------------------------------------------
	TouchableObject _touchObject;
	
	TouchableObject touchObject
	{
		get{
			if(_touchObject == null)
				_touchObject = GetComponent<TouchableObject>();
			return _touchObject;
		}
	}
	//-------------------------------------------------------------------------
	
	public bool isCoins = true;
	public string placeOfClick = "shop";

	void Awake()
	{
		if(transform.Find("Text") != null)
		{
			if(isCoins)
			{
				transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.FREE_COINS;
			}
			else
			{
				transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.FREE_GEMS;
			}
		}

		// The lambda reads isCoins and placeOfClick when the click fires, so values set after
		// Awake still apply.
		touchObject.SetClickEvent(()=>{
			ShowOffWall(placeOfClick, isCoins);
		});
	}


	public static  void ShowOffWall(string clickPlace, bool isCoin)
	{
		float random = UnityEngine.Random.value;
		Log.Error("sp percent:   " + Lantevan.BannerAd.FTAdGlobalSetting.sponsorPer);
		 if(!isCoin)
		{
          DataAnalysis.ClickOfferwall(clickPlace);
			SponsorPayPluginMonoBehaviour.PluginInstance.LaunchOfferWall("gems");

		}
		else
		{
			Log.Error("place click:  " + clickPlace);
			DataAnalysis.ClickOfferwall(clickPlace);
			
			TapjoyPlugin.ShowOffers();			
		}
	}
}
