/// <summary>
/// Fills the stage details panel for the current region and series: lock state, cost, reward,
/// title, description and a per-series progress line. Awake sets the static texts and builds one
/// progress bar per combo mission, hidden until a combo mission is shown. When the region is
/// unlocked, Refresh also runs PowerTipsUI.CheckPower on the same object, which updates
/// MissionUIView.checkType.
/// </summary>
public class StageInfo : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject mainUI;
	public UnityEngine.GameObject lockUI;
	public UnityEngine.Transform progressWrapper;
	public NativeTextSprite unlockNumber;
	public NativeTextSprite unlockBossTips;
	public NativeTextSprite oilCount;
	public NativeTextSprite title;
	public NativeTextSprite description;
	public NativeTextSprite targetText;
	public NativeTextSprite rewardCoinsText;
	public NativeTextSprite rewardDiamondText;
	public UnityEngine.GameObject rewardText;
	public TouchableObject downLoadButton;
	public NativeTextSprite unlockCondition;
	public UnityEngine.GameObject proPrefab;
	public UnityEngine.GameObject proBottomPrefab;
	private UnityEngine.GameObject[] _bars = new UnityEngine.GameObject[MissionData.COMBO_MISSION_COUNT];
	private static System.Action ats;
	private void Awake()
	{
		// Asset version 1 hides the download button, but the click handler is wired either way.
		if (PlayerPrefControler.assetVersion == 1)
		{
			this.downLoadButton.gameObject.SetActive(false);
		}
		this.downLoadButton.SetClickEvent(delegate
		{
			SoundManager.GetInstance().Play("button", 1f);
			DownloadWindow.GetInstance().Show();
		});
		this.CreateProgress();
		this.unlockCondition.text = StaticData.textSettings.UNLOCK_REGION_TEXT;
		AnimationForCoroutine.GetPlusStringByTotal(this.unlockCondition, 500f);
		this.rewardText.GetComponent<NativeTextSprite>().text = StaticData.textSettings.REWARD_TEXT;
		this.unlockBossTips.text = StaticData.textSettings.UNLOCK_BOSS_TEXT;
		AnimationForCoroutine.GetPlusStringByTotal(this.unlockBossTips, 500f);
	}
	private void CreateProgress()
	{
		for (int i = 0; i < MissionData.COMBO_MISSION_COUNT; i++)
		{
			UnityEngine.GameObject bottom = UnityEngine.Object.Instantiate(this.proBottomPrefab) as UnityEngine.GameObject;
			bottom.transform.parent = this.progressWrapper;
			bottom.transform.localScale = UnityEngine.Vector3.one;
			// Background slots sit 23 units apart, and each bar is parented to its slot with a z
			// offset of -1.
			bottom.transform.localPosition = new UnityEngine.Vector3(23 * i, 0f, 0f);
			UnityEngine.GameObject bar = UnityEngine.Object.Instantiate(this.proPrefab) as UnityEngine.GameObject;
			bar.transform.parent = bottom.transform;
			bar.transform.localScale = UnityEngine.Vector3.one;
			bar.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -1f);
			this._bars[i] = bar;
		}
		this.progressWrapper.gameObject.SetActive(false);
	}
	public void Refresh()
	{
		// A region beyond the highest unlocked one shows only the lock UI and skips the power
		// check. The texts below are still filled.
		if (MissionData.unlockRegion < GameGlobal.currentRegion)
		{
			this.lockUI.SetActive(true);
			this.mainUI.SetActive(false);
		}
		else
		{
			this.lockUI.SetActive(false);
			this.mainUI.SetActive(true);
			base.GetComponent<PowerTipsUI>().CheckPower(GameGlobal.currentTaskID);
		}
		this.oilCount.text = string.Empty + GamingLevelData.currentLevelData.wpCost;
		this.rewardCoinsText.text = string.Empty + GamingLevelData.currentLevelData.reward;
		// Series values start at 1, hence the -1 when indexing the name and description arrays.
		this.title.text = StaticData.textSettings.TASK_NAME_ARRAY[(int)(GameGlobal.currentSeries - 1)];
		this.unlockNumber.text = string.Empty;
		// The colour is reset to white on each refresh because the raid case may have turned it
		// red.
		this.unlockNumber.textMesh.Color = UnityEngine.Color.white;
		if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
		{
			this.rewardDiamondText.gameObject.SetActive(true);
			this.rewardText.SetActive(false);
			// Combo missions show a diamond reward from a per-region table, indexed by region
			// minus 10, instead of the generic reward text.
			this.rewardDiamondText.text = MissionData.COMBO_MISSION_REWARD[GameGlobal.currentRegion - 10] + string.Empty;
		}
		else
		{
			this.rewardDiamondText.gameObject.SetActive(false);
			this.rewardText.SetActive(true);
		}
		this.description.text = StaticData.textSettings.MISSION_DESCRIPTION[(int)(GameGlobal.currentSeries - 1)];
		this.progressWrapper.gameObject.SetActive(false);
		switch (GameGlobal.currentSeries)
		{
		case MissionSeriesType.Key_Mission:
			this.unlockNumber.text = GameGlobal.currentTaskIndex + "/" + MissionData.KEY_MISSION_COUNT;
			break;
		case MissionSeriesType.Boss_Mission:
			this.unlockNumber.text = string.Empty;
			break;
		case MissionSeriesType.Reward_Mission:
			this.unlockNumber.text = StaticData.textSettings.TODAY + PlayerPrefControler.raidMissionCount + "/" + PlayerPrefControler.RaidMissionsPerDay;
			// A red count means no raids are left today. The go button also refuses reward
			// missions in that case.
			if (PlayerPrefControler.raidMissionCount <= 0)
			{
				this.unlockNumber.textMesh.Color = new UnityEngine.Color(0.8901961f, 0.26666668f, 0.21960784f, 1f);
			}
			break;
		case MissionSeriesType.Combo_Mission:
			this.progressWrapper.gameObject.SetActive(true);
			// Combo progress counts completed tasks as currentTaskIndex - 1. With index 3 the text
			// reads 2/COMBO_MISSION_COUNT and bars 0 and 1 are shown.
			this.unlockNumber.text = GameGlobal.currentTaskIndex - 1 + "/" + MissionData.COMBO_MISSION_COUNT;
			this.targetText.text = StaticData.textSettings.TARGET_TEXT + ": " + GamingLevelData.currentLevelData.needCombo;
			for (int i = 0; i < MissionData.COMBO_MISSION_COUNT; i++)
			{
				this._bars[i].SetActive(i < GameGlobal.currentTaskIndex - 1);
			}
			break;
		}
		// Runs last so it acts on the description text set above.
		AnimationForCoroutine.GetPlusStringByTotal(this.description, 500f);
	}
}
