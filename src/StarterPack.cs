/*
 * Runs the starter-pack popup. GetCurrentPackageIndex picks one of four packages (0–3) from unlock
 * progress, purchase history and the package day counter, or returns -1 when none applies. Show
 * fills in the image and the two prices for that package, then slides the popup in and registers
 * Hide on the back key. The buy button buys the product at _payIndex, which is the package index
 * plus 13. RefreshPackage recomputes the choice whenever CommonUIControler raises its refresh
 * event.
 */
using UnityEngine;

public class StarterPack : MonoBehaviour {
	
	/// <summary>
	/// The four per-package arrays (textures, packagePriceData and _originalPriceText) are all
	/// indexed by package index 0–3.
	/// </summary>
	public TextureRegion[] _packagesTex = new TextureRegion[4];
	public Sprite image ;
    public NativeTextSprite originalPrice;
	private TouchableObject _buy;
	private NativeTextSprite _buyText;
	private NativeTextSprite _powerTitle;
	private NativeTextSprite _powerMax;
	private string[] _originalPriceText = new string[4]{"$9.99", "$41.41","$329.99", "$29.99"};

	/// <summary>
	/// Each child lookup below is done on first use and then cached.
	/// </summary>
	private TouchableObject buy{
		get{
			if(_buy == null){
				_buy = transform.Find("BuyButton").GetComponent<TouchableObject>();
			}
			return _buy;
		}
	}
	
	private TouchableObject _closeBt;
	 
	private TouchableObject closeBt{
		get{
			if(_closeBt == null){
				_closeBt = transform.Find("Close").GetComponent<TouchableObject>();
			}
			return _closeBt;
		}
	}
	
	private Mask _mask;
	
	private NativeTextSprite buyText{
		get{
			if(_buyText == null){
				_buyText = transform.Find("BuyButton/Text").GetComponent<NativeTextSprite>();
			}
			return _buyText;
		}
	}
	
	private Mask mask{
		get{
			if(_mask == null){
				_mask = transform.Find("Mask").GetComponent<Mask>();
			}
			return _mask;
		}
	}
	
	private NativeTextSprite powerTitle{
		get{
			if(_powerTitle == null){
				_powerTitle = transform.Find("Title").GetComponent<NativeTextSprite>();
			}
			return _powerTitle;
		}
	}
	
	private NativeTextSprite powerMax{
		get{
			if(_powerMax == null){
				_powerMax = transform.Find("Text").GetComponent<NativeTextSprite>();
			}
			return _powerMax;
		}
	}
	
	public bool Show(){
        int index = GetCurrentPackageIndex();
        // With no package available the popup stays hidden and the caller gets false.
        if (index == -1) {
            return false;
        }
        ShowPackageByIndex(index);
        return true;
	}
	
	private void ShowPackageByIndex(int index){
        // Package 2 becomes purchase slot 15, and subtracting 13 gets back to 2 when indexing the
        // arrays.
        _payIndex = index + 13;
        image.SetImageRegion(_packagesTex[_payIndex - 13]);
        
        buyText.text = "$" + ConstantData.packagePriceData[_payIndex - 13];
        
        originalPrice.text = "" + _originalPriceText[_payIndex - 13];

        if (LoadingView.currentScene == SceneType.Battle)
        {
            transform.localScale = ConstantData.cameraScale;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        gameObject.SetActive(true);
		mask.FadeInAnimation(0.5f, 0f, 0.7f);
		
		// Starts above the view at y 500 and eases down to 0; ignoretimescale keeps it moving
		// while the game is paused.
		transform.position = new Vector3(0f, 500f, -400f);
	    iTween.MoveTo(gameObject, iTween.Hash("y",0,"easetype", iTween.EaseType.easeOutBack, "time", 0.4f, "ignoretimescale", true ));

        BackController.hasWindowOpen = true;
        BackController.SetBackEvent(()=>{
            Hide();
        });
    }
	
	public void Hide(){
        SoundManager.GetInstance().Play("back");
        // A hidden popup no longer answers the back key.
        BackController.SetBackEvent(null);
        // The popup is deactivated only after the slide-out ends, in OnHideEnd; until then
        // hasWindowOpen stays true.
        iTween.MoveTo(gameObject, iTween.Hash("y", 720,"easetype", iTween.EaseType.easeInBack, "time", 0.4f, "oncomplete", "OnHideEnd", "ignoretimescale", true));
	}
	
	private void OnHideEnd(){
        BackController.hasWindowOpen = false;
        gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
	}
	
	void Awake(){
		InitBuy();
		closeBt.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.BUTTON_CANCEL;
		closeBt.SetClickEvent(()=>{
			Hide();
		});
        CommonUIControler.eventOnRefreshPackage += RefreshPackage;
    }

    /// <summary>
    /// The event's index argument is ignored, and the package is recomputed. If none applies, the
    /// old contents are left in place.
    /// </summary>
    private void RefreshPackage(int index) {
   
        if (GetCurrentPackageIndex() == -1) {
            return;
        }
        _payIndex = GetCurrentPackageIndex() + 13;
        
        image.SetImageRegion(_packagesTex[_payIndex - 13]);
        
        buyText.text = "$" + ConstantData.packagePriceData[_payIndex - 13];
        
        originalPrice.text = "" + _originalPriceText[_payIndex - 13];
    }

	void InitBuy(){
		buy.SetClickEvent(()=>{
            SoundManager.GetInstance().Play("button");
                       DataAnalysis.ClickPakageBuy();

            // Uses the slot set by the last Show or refresh; before either, the default 13 buys
            // package 0.
            IAPHelper.SetGemsID(_payIndex);
			IAPHelper.LaunchPurchase(IAPHelper.iapEvent[_payIndex]);
			

		});
	}
	

	private int _payIndex = 13;
	
	/// <summary>
	/// Example: unlockRegion 11 selects {1,2}. With buyPackage 0 and packageAppearDay 3, k =
	/// (3/2)%2 = 1, giving package 2.
	/// </summary>
	public static int GetCurrentPackageIndex() {
        int packageIndex = -1;

        int[] part1 = new int[]{0,1};
        int[] part2 = new int[]{0,2};
        int[] part3 = new int[]{1,2};
        int[] part4 = new int[]{2,2};
        
        int[] part = part1;
        if(MissionData.unlockRegion == 10) {
            part = part2;
        } else if(MissionData.unlockRegion == 11 || MissionData.unlockRegion == 12){
            
            part = part3;
        } else if(MissionData.unlockRegion == 13 || MissionData.unlockRegion == 14){
            
            part = part4;
        }
        
        
        // k alternates every two days: days 0–1 give 0, days 2–3 give 1, days 4–5 give 0 again.
        int k = (PlayerPrefControler.packageAppearDay / 2) % 2;

        switch(PlayerPrefControler.buyPackage) {
            case 0:
                packageIndex = part[k];
                break;
            case 1:
                // Once one pack is bought, the rotating packs return only past region 10 (past
                // region 12 after two); otherwise package 3 is offered.
                if(MissionData.unlockRegion > 10) {
                    packageIndex = part[k];
                }else {
                    packageIndex = 3;
                }
                
                break;
            case 2:
                if(MissionData.unlockRegion > 12) {
                    packageIndex = part[k];
                }else {
                    packageIndex = 3;
                }
                
                break;
            case 3: 
                packageIndex = 3;
                break;
            default:
                packageIndex = 3;
                break;
        }

        // Package 3 is withheld once the resource package has been bought, which yields -1.
        if(packageIndex == 3 && PlayerPrefControler.buyResourcePackage == 1) {
            packageIndex = -1;
        }
        
        return packageIndex;
    }

    void OnDestroy() {
        CommonUIControler.eventOnRefreshPackage -= RefreshPackage;
    }
}
