/// <summary>
/// Drives one region's map page. Initial sets the map image, then either unlocks the mission icons
/// or hides them behind a lock background. For an unlocked region it hides series whose unlock
/// threshold isn't reached and greys out finished missions. It listens to the static
/// mission-selected event, enlarges the chosen icon and, on the current region's page only, parents
/// the shared selection animation to that icon. The subscription made in Awake is removed in
/// OnDestroy.
/// </summary>
public class MissionPointManager : UnityEngine.MonoBehaviour
{
	public TextureRegion[] maps;
	public UnityEngine.GameObject selectedAnimation;
	public MissionIcon[] missions;
	public Sprite map;
	public UnityEngine.GameObject keyZombieImage;
	public UnityEngine.GameObject lockBg;
	/// <summary>
	/// These thresholds are compared with the last two digits of the region's unlocked key ID. An
	/// icon shows only when that value is strictly greater.
	/// </summary>
	private int ComboUnlockIndex = 3;
	private int RewardUnlockIndex = 1;
	private int BossUnlockIndex = 15;
	private int _regionIndex;
	private void Awake()
	{
		MissionUIControler.delegateOnMissionSelected += new System.Action<MissionSeriesType>(this.SelectMission);
		this.SelectMission(GameGlobal.currentSeries);
	}
	public void Initial(int region)
	{
		this._regionIndex = region;
		// Region numbers start at 10 here, so region 12 picks maps[2].
		this.map.SetImageRegion(this.maps[region - 10]);
		this.missions[0].GetComponent<KeyMissionIconView>().SetRegion(region);
		if (MissionData.unlockRegion >= this._regionIndex)
		{
			this.lockBg.SetActive(false);
			foreach (MissionIcon m in this.missions)
			{
				m.touchableObject.isTouchAble = true;
			}
			this.CheckMissionState();
		}
		else
		{
			this.lockBg.SetActive(true);
			foreach (MissionIcon m in this.missions)
			{
				m.gameObject.SetActive(false);
			}
		}
	}
	private void CheckMissionOpen()
	{
		// Example: key ID 1205 gives 5, which hides the boss icon (5 <= 15) but shows the combo
		// (3) and reward (1) icons.
		int keyIndex = MissionData.GetUnlockedKeyIDByRegion(this._regionIndex) % 100;
		if (keyIndex <= this.BossUnlockIndex)
		{
			this.missions[1].gameObject.SetActive(false);
		}
		else
		{
			this.missions[1].gameObject.SetActive(true);
		}
		if (keyIndex <= this.ComboUnlockIndex)
		{
			this.missions[2].gameObject.SetActive(false);
		}
		else
		{
			this.missions[2].gameObject.SetActive(true);
		}
		if (keyIndex <= this.RewardUnlockIndex)
		{
			this.missions[3].gameObject.SetActive(false);
		}
		else
		{
			this.missions[3].gameObject.SetActive(true);
		}
	}
	private void CheckMissionState()
	{
		this.CheckMissionOpen();
		// Icon i maps to mission series byte i+1, so missions[0] is series 1.
		for (int i = 0; i < 4; i++)
		{
			if (MissionData.CheckMissionFinished(this._regionIndex, (byte)(i + 1)))
			{
				this.missions[i].finishIcon.SetActive(true);
				this.missions[i].touchableObject.isTouchAble = false;
				if (this.missions[i].icon != null)
				{
					ShaderAssetManager.ChangeSpriteShader(this.missions[i].icon, ShaderName.GreyScale);
				}
			}
		}
	}
	private void SelectMission(MissionSeriesType type)
	{
		for (int i = 0; i < 4; i++)
		{
			this.missions[i].transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
		// Series values start at 1, so series value n highlights missions[n-1].
		this.missions[(int)(type - 1)].transform.localScale = new UnityEngine.Vector3(1.1f, 1.1f, 1f);
		if (type == MissionSeriesType.Key_Mission)
		{
			this.missions[0].GetComponent<KeyMissionIconView>().SetState(true);
		}
		else
		{
			this.missions[0].GetComponent<KeyMissionIconView>().SetState(false);
			this.keyZombieImage.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
		if (this._regionIndex == GameGlobal.currentRegion)
		{
			this.selectedAnimation.transform.parent = this.missions[(int)(type - 1)].transform;
			this.selectedAnimation.transform.localPosition = new UnityEngine.Vector3(0f, 0f, -0.5f);
			this.selectedAnimation.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
		}
	}
	private void OnDestroy()
	{
		MissionUIControler.delegateOnMissionSelected -= new System.Action<MissionSeriesType>(this.SelectMission);
	}
}
