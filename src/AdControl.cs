/*
 * Runs one persistent ad overlay that picks a full-screen feature ad, a Chartboost interstitial or
 * an AppLovin interstitial. Awake keeps a single instance across scene loads, sizes and places the
 * feature and slide ads, and wires the mask click and the ad close/download callbacks to HideMask.
 * ShowBigAd returns early once GameGlobal.hadShowBigAd is set, and sets that flag after any
 * attempt.
 */
using UnityEngine;


public class AdControl : MonoBehaviour
{
	//-------------------------------------------
	static AdControl _instance;
	
	public static AdControl instance
	{
		get{
			
			return _instance;
		}
	}
	//-------------------------------------------

	//-------------------------------------------

	const float bannerPercent = 50;
	GameAdShow _featureAd;
	GameAdShow featureAd
	{
		get{
			// Child objects are looked up by name on first access and cached.
			if(_featureAd == null)
			{
				_featureAd = transform.Find("FeatureAd").GetComponent<GameAdShow>();
			}
			return _featureAd;
		}
	}
	
	FTSlideAd _slide;
	FTSlideAd slideAd
	{
		get{
			if(_slide == null)
			{
				_slide = transform.Find("SlideAd").GetComponent<FTSlideAd>();
			}
			return _slide;
		}
	}
	
	const float SLIDE_WIDTH = 547;
	const float SLIDE_HEIGHT = 108;
	
	bool _isShowSlideAd;
	
	int _hadShowFtNoti = 0;
	int hadShowFtNoti
	{
		get{
			// The getter rereads PlayerPrefs on every access, so the stored key, not the field,
			// holds the value.
			_hadShowFtNoti = PlayerPrefs.GetInt("FTNOTI", 0);
			return _hadShowFtNoti;
		}
		set{
			_hadShowFtNoti = value;
			PlayerPrefs.SetInt("FTNOTI", _hadShowFtNoti);
		}
	}
	//-------------------------------------------
	
	Mask _mask;
	
	Mask mask
	{
		get{
			if(_mask == null)
			{
				_mask = transform.Find("Mask").GetComponent<Mask>();
			}
			return _mask;
		}
	}
	
	void Awake()
	{
		// A second copy created by a later scene destroys itself, so the first instance stays the
		// one reached through instance.
		if(_instance!= null)
		{
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		
		_instance = this;
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		
		mask.gameObject.SetActive(false);
		Camera2D gameCamera = Camera2D.instance;
		
		featureAd.scale = 0.8f;
		mask.touchableObject.SetClickEvent((wrapper)=>{
			// A tap outside the 960 by 560 box centred on the origin closes the feature ad; a tap
			// inside it leaves the ad open.
			if(wrapper.downPosition.x >= 480f || wrapper.downPosition.x < -480f || wrapper.downPosition.y >= 280f || wrapper.downPosition.y < -280f)
			{
				featureAd.Hide();
				HideMask();
			}
		});
		featureAd.transform.position = new Vector3(640f,360f,0f);
		
		// Example: a 1280-pixel-wide screen and a 960-wide camera give 0.6 × 1280 / 960 = 0.8.
		slideAd.scale = 0.6f * Screen.width / gameCamera.width;

		slideAd.transform.position = new Vector3((Screen.width  * 0.8f - SLIDE_WIDTH * slideAd.scale) / slideAd.scale,(Screen.height - SLIDE_HEIGHT*slideAd.scale) / slideAd.scale,0f);
		
		featureAd.delegateOnClose += HideMask;
		featureAd.delegateOnDownload += HideMask;
	}
	
	void HideMask()
	{
		mask.gameObject.SetActive(false);
		StarterPackControl.Show(false);
	}
	
	void Start()
	{
	}
	
	public void ShowSliderAd()
	{
	}
	
	public void HideSliderAd()
	{
	}
	
	const float ApplovinPercent = 0.3f;
	const float CharBoostPercent = 0.5f;
	public void ShowBigAd()
	{
		// Big ads only appear once the unlocked mission key ID is above 100102.
		if(MissionData.GetUnlockedKeyID() <= 100102) return;
		if(GameGlobal.hadShowBigAd) return;

		float randomPercent = Random.value;
		// Any user with a nonzero payPoint always gets the feature ad, never a third-party
		// interstitial.
		if(UserInformation.payPoint != 0)
		{
			featureAd.Show();
			// The mask is shown only when the feature ad has something to display, so an empty ad
			// leaves no blocking overlay.
			if(featureAd.displayAds == null)  // no ad
			{
				mask.gameObject.SetActive(false);
			}
			else
			{
				mask.gameObject.SetActive(true);
			}
		}
		else if(randomPercent < 1 - (Lantevan.BannerAd.FTAdGlobalSetting.chartboostPer + Lantevan.BannerAd.FTAdGlobalSetting.applovinPer))
		{
			UnityEngine.Debug.LogError("show FT big ad");
			featureAd.Show();
			if(featureAd.displayAds == null)  // no ad
			{
				mask.gameObject.SetActive(false);
			}
			else
			{
				mask.gameObject.SetActive(true);
			}
		}
		else if(randomPercent < 1 - Lantevan.BannerAd.FTAdGlobalSetting.applovinPer)
		{
			Chartboost.CBBinding.showInterstitial("zet");
		}
		else
		{
			 AppLovin.ShowInterstitial();
		}
		
		// The flag is set even when no ad was actually displayed.
		GameGlobal.hadShowBigAd = true;
	}
}
