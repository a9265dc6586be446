/// <summary>
/// Mission screen controller. Awake builds five region map pages with their region-bar cells, wires
/// the go button and subscribes to the power-check event. Swiping the map list sets the task for
/// the new page and reselects a series through MissionUIControler. The go button passes through
/// gates before starting a battle, using the static checkType that PowerTipsUI writes.
/// </summary>
public class MissionUIView : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Stays Ok only when the last power check found every stat sufficient.
	/// </summary>
	public static NeedCheckType checkType = NeedCheckType.Ok;
	public TouchableObject goButton;
	public UnityEngine.GameObject bossTips;
	public SlideList mapSlideList;
	public UnityEngine.GameObject mapListWrapper;
	public UnityEngine.GameObject mapPrefab;
	public StageInfo info;
	public UnityEngine.GameObject regionBarWrapper;
	public UnityEngine.GameObject regionBar;
	public UnityEngine.GameObject selectedRegionBar;
	public NativeTextSprite regionName;
	public NativeTextSprite selectedRegionText;
	public CheckPowerWindow confirmWindow;
	private System.Collections.Generic.List<MissionPointManager> _maps = new System.Collections.Generic.List<MissionPointManager>();
	private System.Collections.Generic.List<UnityEngine.GameObject> _regionCells = new System.Collections.Generic.List<UnityEngine.GameObject>();
	private void Awake()
	{
		MissionUIControler.delegateOnCheckPower += new System.Action(this.GoToCheckPower);
		// Gates are checked in order and the first match wins. A combo mission with a gun from a
		// later region stops here with no action, because CheckGunRegionOK already showed its own
		// prompt.
		this.goButton.SetClickEvent(delegate
		{
			if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission && PlayerPrefControler.raidMissionCount <= 0)
			{
				ConfirmWindow.GetInstance().ShowConfirmWindow(StaticData.textSettings.RAID_MISSION_TIPS, null);
			}
			else if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission && PlayerPrefControler.assetVersion == 0)
			{
				DownloadWindow.GetInstance().Show();
			}
			else if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission && !this.CheckGunRegionOK())
			{
			}
			else if (MissionUIView.checkType != NeedCheckType.Ok)
			{
				this.confirmWindow.Show();
			}
			else
			{
				SoundManager.GetInstance().Play("mission_start", 1f);
				GameGlobal.BeginNewBattle();
			}
		});
		this.InitialMaps();
		this.goButton.transform.FindChild("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.START_TEXT;
	}
	private bool CheckGunRegionOK()
	{
		bool result = true;
		// Gun IDs carry their region in the digits above 10000: 120101 / 10000 = 12. A gun from a
		// region later than the current one fails.
		if (UserInformation.mainGunId / 10000 > GameGlobal.currentRegion)
		{
			result = false;
			// Displayed region numbers start at 1, so region 10 shows as 1. Both weapons can fail,
			// and each failure opens its own window.
			ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.EQUIP_COMBO_GUN + " Change your main weapon to fit region " + (GameGlobal.currentRegion - 9) + "!", StaticData.textSettings.EQUIP_COMBO_GUN_TITLE, delegate
			{
				GunListControl.needListAnimation = false;
				HomeUIController.ShowWeaponUI(true);
				HomeUIController.SelectGun((GunType)this.GetGunInCurrentRegion(true));
			}, null, null);
		}
		if (UserInformation.secondaryGunId / 10000 > GameGlobal.currentRegion)
		{
			result = false;
			ConfirmWindow.GetInstance().ShowOptionalWindow(StaticData.textSettings.EQUIP_COMBO_GUN + " Change your sub weapon to fit region " + (GameGlobal.currentRegion - 9) + "!", StaticData.textSettings.EQUIP_COMBO_GUN_TITLE, delegate
			{
				GunListControl.needListAnimation = false;
				HomeUIController.ShowWeaponUI(false);
				HomeUIController.SelectGun((GunType)this.GetGunInCurrentRegion(false));
			}, null, null);
		}
		return result;
	}
	private int GetGunInCurrentRegion(bool isMain)
	{
		// Scans owned guns in the current region whose thousands digit is 1 for a main gun or 2
		// for a sub gun. For example, 121101 % 10000 = 1101 and / 1000 = 1, so it is a main gun.
		foreach (int current in UserInformation.gunList.Keys)
		{
			if (current / 10000 == GameGlobal.currentRegion)
			{
				if (current % 10000 / 1000 == 1 && isMain)
				{
					return current;
				}
				if (current % 10000 / 1000 == 2 && !isMain)
				{
					return current;
				}
			}
		}
		// With no owned match, a main gun falls back to region * 10000 + 1101 (region 12 gives
		// 121101). A sub gun falls back to a fixed per-region ID.
		if (isMain)
		{
			return GameGlobal.currentRegion * 10000 + 1101;
		}
		switch (GameGlobal.currentRegion)
		{
		case 10:
			return 102201;
		case 11:
			return 112201;
		case 12:
			return 112202;
		case 13:
			return 132201;
		case 14:
			return 132202;
		default:
			return 102201;
		}
	}
	private System.Collections.IEnumerator ShowTutorial()
	{
		this.ShowRewardTutorial();
		yield return 0;
		yield break;
	}
	private void ShowRewardTutorial()
	{
		// Moves tutorial step 1 to 2, then queues hints for steps 2 to 5. They point at the first
		// map's mission icons, the first power icon and the go button.
		if (TutorialsControler.GetCurrentStep() == 1)
		{
			TutorialsControler.SetStep(2);
		}
		TutorialsControler.ShowSmallTutorial(2, 0, PersonType.COMMANDER, this._maps[0].missions[3].rectangle, delegate
		{
			TutorialsControler.ShowSmallTutorial(2, 1, PersonType.COMMANDER, this.info.GetComponent<PowerTipsUI>().powerIcons[0].rectangle, null, false);
		}, false);
		TutorialsControler.ShowSmallTutorial(3, 1, PersonType.COMMANDER, this.goButton.rectangle, null, false);
		TutorialsControler.ShowSmallTutorial(4, 0, PersonType.COMMANDER, this._maps[0].missions[0].rectangle, delegate
		{
			TutorialsControler.ShowSmallTutorial(4, 1, PersonType.COMMANDER, this.info.GetComponent<PowerTipsUI>().powerIcons[0].rectangle, null, false);
		}, false);
		TutorialsControler.ShowSmallTutorial(5, 0, PersonType.COMMANDER, this.goButton.rectangle, null, false);
	}
	private void InitialMaps()
	{
		// Page i shows region i+10, with pages placed 930 units apart along x. Bar cells sit 60
		// apart around zero, so cell 0 is at -150.
		for (int i = 0; i < 5; i++)
		{
			UnityEngine.GameObject mapObject = UnityEngine.Object.Instantiate(this.mapPrefab) as UnityEngine.GameObject;
			mapObject.transform.parent = this.mapListWrapper.transform;
			mapObject.transform.localPosition = new UnityEngine.Vector3(930 * i, 0f, -5f);
			this._maps.Add(mapObject.GetComponent<MissionPointManager>());
			mapObject.GetComponent<MissionPointManager>().Initial(i + 10);
			UnityEngine.GameObject item = UnityEngine.Object.Instantiate(this.regionBar) as UnityEngine.GameObject;
			item.transform.parent = this.regionBarWrapper.transform;
			item.transform.localPosition = new UnityEngine.Vector3(60f * (i - 2.5f), 0f, 0f);
			this._regionCells.Add(item);
		}
		// Starts the slide list on the current region's page.
		this.mapSlideList.Initial(5, GameGlobal.currentRegion - 10);
		this.mapSlideList.delegateOnChange = delegate(int index)
		{
			// The new page index is used only here. The bar, labels and key check below read
			// GameGlobal.currentRegion instead.
			GameGlobal.currentTaskID = MissionData.GetMissionID((byte)(index + 10), (byte)GameGlobal.currentSeries);
			this.selectedRegionBar.transform.position = this._regionCells[GameGlobal.currentRegion - 10].transform.position + new UnityEngine.Vector3(0f, 0f, -0.1f);
			this.selectedRegionText.text = "REGION " + (GameGlobal.currentRegion - 9);
			this.regionName.text = MissionData.GetRegionName(GameGlobal.currentRegion);
			// Key progress under 4 forces the key mission.
			if (MissionData.GetUnlockedKeyIDByRegion(GameGlobal.currentRegion) % 100 < 4)
			{
				MissionUIControler.SelectMissionBySeries(MissionSeriesType.Key_Mission);
			}
			else
			{
				MissionUIControler.SelectMissionBySeries(GameGlobal.currentSeries);
			}
		};
		this.selectedRegionBar.transform.position = this._regionCells[GameGlobal.currentRegion - 10].transform.position + new UnityEngine.Vector3(0f, 0f, -0.1f);
		this.selectedRegionText.text = "REGION " + (GameGlobal.currentRegion - 9);
		this.regionName.text = MissionData.GetRegionName(GameGlobal.currentRegion);
	}
	public void Show()
	{
		base.gameObject.SetActive(true);
		// Raises the selection event for the current series each time the view is shown.
		MissionUIControler.SelectMissionBySeries(GameGlobal.currentSeries);
		base.StartCoroutine(this.ShowTutorial());
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
	public void SelectMission(MissionSeriesType series)
	{
		this.info.Refresh();
		// Restores the go button's normal shader and visibility before deciding whether to hide
		// it.
		ShaderAssetManager.ChangeSpriteShader(this.goButton.sprite, ShaderName.UnlitTransparentVertexColor);
		this.goButton.gameObject.SetActive(true);
		this.bossTips.SetActive(false);
		// A boss mission stays blocked behind a tip until series 1 of the current region is
		// finished.
		if (series == MissionSeriesType.Boss_Mission && !MissionData.CheckMissionFinished(GameGlobal.currentRegion, 1))
		{
			this.bossTips.SetActive(true);
			this.goButton.gameObject.SetActive(false);
		}
	}
	private void GoToCheckPower()
	{
		// Opens the weapon screen on the gun the level needs, using the main list when its
		// position is 1. The upgrade item shows only for an owned gun, and needUpgradePro is then
		// reset to -1.
		int gunType = GamingLevelData.currentLevelData.gunType;
		GunBaseData gunData = GunDataSettings.GetGunData(gunType);
		GunListControl.needListAnimation = false;
		HomeUIController.HideMissionUI();
		HomeUIController.ShowWeaponUI(gunData.position == 1);
		HomeUIController.SelectGun((GunType)gunType);
		if (UserInformation.gunList.ContainsKey(gunType))
		{
			HomeUIController.ShowWeaponUpgradeItem(PowerTipsUI.needUpgradePro);
		}
		PowerTipsUI.needUpgradePro = -1;
	}
	private void OnDestroy()
	{
		MissionUIControler.delegateOnCheckPower -= new System.Action(this.GoToCheckPower);
	}
}
