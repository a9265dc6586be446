/// <summary>
/// Compares the equipped gun with the current level's recommended gun stat by stat, marking each
/// power icon ok or warning. It stores in MissionUIView.checkType whether the player must buy,
/// equip or upgrade. Clicking an icon shows its recommendation tip, and the check button hides the
/// tip and raises MissionUIControler.CheckPower.
/// </summary>
public class PowerTipsUI : UnityEngine.MonoBehaviour
{
	public static string tipsString = string.Empty;
	public static int needUpgradePro = -1;
	public TextureRegion[] gunTypeTex;
	public TouchableObject[] powerIcons;
	public NativeTextSprite tips;
	public TouchableObject checkButton;
	public TouchableObject tipsWrapper;
	private NativeTextSprite _checkButtonText;
	/// <summary>
	/// Awake fills the sprite arrays from each icon's Warning and Ok children, so powerIcons needs
	/// at least GunPropertyCount entries.
	/// </summary>
	private float[] needPower = new float[UserInformation.GunPropertyCount];
	private UnityEngine.GameObject[] warningSprite = new UnityEngine.GameObject[UserInformation.GunPropertyCount];
	private UnityEngine.GameObject[] okSprite = new UnityEngine.GameObject[UserInformation.GunPropertyCount];
	private void Awake()
	{
		this._checkButtonText = this.checkButton.transform.FindChild("Text").GetComponent<NativeTextSprite>();
		this.tipsWrapper.SetDownEvent(delegate
		{
			this.tipsWrapper.gameObject.SetActive(false);
			return false;
		});
		this.checkButton.SetClickEvent(delegate
		{
			this.tipsWrapper.gameObject.SetActive(false);
			MissionUIControler.CheckPower();
		});
		for (int i = 0; i < UserInformation.GunPropertyCount; i++)
		{
			this.warningSprite[i] = this.powerIcons[i].transform.FindChild("Warning").gameObject;
			this.okSprite[i] = this.powerIcons[i].transform.FindChild("Ok").gameObject;
		}
	}
	public void CheckPower(int taskId)
	{
		// Both statics are reset first, so a check where every stat passes leaves Ok and -1.
		PowerTipsUI.needUpgradePro = -1;
		MissionUIView.checkType = NeedCheckType.Ok;
		LevelBaseData data = GamingLevelData.currentLevelData;
		GunBaseData needGun = GunDataSettings.GetGunData(data.gunType);
		int gunId;
		// Machine guns are compared against the main gun and show icon 3. Other categories use the
		// secondary gun and icon 4.
		if (needGun.category == GunCategory.Machine_Gun)
		{
			gunId = UserInformation.mainGunId;
			this.powerIcons[4].gameObject.SetActive(false);
			this.powerIcons[3].gameObject.SetActive(true);
		}
		else
		{
			gunId = UserInformation.secondaryGunId;
			this.powerIcons[3].gameObject.SetActive(false);
			this.powerIcons[4].gameObject.SetActive(true);
		}
		GunBaseData gunData = GunDataSettings.GetGunData(gunId);
		float[] gunPower = new float[UserInformation.GunPropertyCount];
		float[] needPowerList = new float[UserInformation.GunPropertyCount];
		int[] gunLevel = UserInformation.GetGunLevel(gunId);
		// The loop runs from stat 4 down to 0. When several stats fail, tipsString and checkType
		// end up describing the lowest failing index.
		for (int i = 4; i >= 0; i--)
		{
			needPowerList[i] = needGun.GetProValue((GunProperty)i, data.gunLevel);
			bool isPowerOk = true;
			string proName = ((GunProperty)i).ToString().Replace("_", " ");
			// With no data for the equipped gun, every stat fails. checkType becomes Equip if the
			// needed gun is owned, otherwise Buy.
			if (gunData == null)
			{
				isPowerOk = false;
				PowerTipsUI.tipsString = string.Concat(new object[]
				{
					"A ",
					needGun.category.ToString().Replace("_", " "),
					" with ",
					needPowerList[i],
					" ",
					proName,
					" is recommended!"
				});
				if (UserInformation.gunList.ContainsKey(data.gunType))
				{
					MissionUIView.checkType = NeedCheckType.Equip;
				}
				else
				{
					MissionUIView.checkType = NeedCheckType.Buy;
				}
			}
			else
			{
				gunPower[i] = gunData.GetProValue((GunProperty)i, gunLevel);
				// For machine guns, stat 2 passes when it is at or below the recommendation. Every
				// other stat must reach it: need 30 and have 25 fails.
				if (i == 2 && needGun.category == GunCategory.Machine_Gun)
				{
					isPowerOk = (needPowerList[i] >= gunPower[i]);
				}
				else
				{
					isPowerOk = (needPowerList[i] <= gunPower[i]);
				}
				if (!isPowerOk)
				{
					// An upgrade target is recorded only past tutorial step 4, and only when the
					// equipped gun is the needed gun itself.
					if (TutorialsControler.GetCurrentStep() > 4 && gunId == data.gunType)
					{
						PowerTipsUI.needUpgradePro = i;
					}
					PowerTipsUI.tipsString = string.Concat(new object[]
					{
						"A ",
						needGun.category.ToString().Replace("_", " "),
						" with ",
						needPowerList[i],
						" ",
						proName,
						" is recommended!"
					});
					if (UserInformation.gunList.ContainsKey(data.gunType))
					{
						if (data.gunType == gunId)
						{
							MissionUIView.checkType = NeedCheckType.Upgrade;
						}
						else
						{
							MissionUIView.checkType = NeedCheckType.Equip;
						}
					}
					else
					{
						MissionUIView.checkType = NeedCheckType.Buy;
					}
				}
			}
			this.warningSprite[i].SetActive(!isPowerOk);
			this.okSprite[i].SetActive(isPowerOk);
			TouchableObject icon = this.powerIcons[i];
			// Copies the loop index so each click handler keeps its own stat rather than the loop
			// variable's final value.
			int statIndex = i;
			icon.SetClickEvent(delegate
			{
				SoundManager.GetInstance().Play("select_task", 1f);
				this.checkButton.gameObject.SetActive(!isPowerOk);
				this.tips.text = string.Concat(new object[]
				{
					"A ",
					needGun.category.ToString().Replace("_", " "),
					" with ",
					needPowerList[statIndex],
					" ",
					proName,
					" is recommended!"
				});
				AnimationForCoroutine.GetPlusStringByTotal(this.tips, 430f);
				this.tipsWrapper.transform.parent = icon.transform;
				this.tipsWrapper.transform.localPosition = new UnityEngine.Vector3(0f, 350f, -5f);
				this.tipsWrapper.gameObject.SetActive(true);
				// Clicking a failing icon retargets needUpgradePro to that stat, under the same
				// conditions used during the check.
				if (!isPowerOk && TutorialsControler.GetCurrentStep() > 4 && gunId == data.gunType)
				{
					PowerTipsUI.needUpgradePro = statIndex;
				}
				base.StartCoroutine(this.ShowTutorial());
			});
		}
		// Category values start at 1, so category n uses gunTypeTex[n-1]. The button label is
		// indexed by checkType.
		this.powerIcons[0].sprite.SetImageRegion(this.gunTypeTex[(int)(needGun.category - 1)]);
		this._checkButtonText.text = StaticData.textSettings.CHECK_TYPE_ARRAT[(int)MissionUIView.checkType];
	}
	private System.Collections.IEnumerator ShowTutorial()
	{
		// When a fix is needed, waits one frame and then queues the check-button hints for
		// tutorial steps 2 and 4. When every stat is ok, step 4 advances instead.
		if (MissionUIView.checkType != NeedCheckType.Ok)
		{
			yield return 0;
			UnityEngine.Debug.Log("Show tutorial");
			TutorialsControler.ShowSmallTutorial(2, 2, PersonType.COMMANDER, this.checkButton.rectangle, delegate
			{
			}, false);
			TutorialsControler.ShowSmallTutorial(4, 2, PersonType.COMMANDER, this.checkButton.rectangle, delegate
			{
			}, false);
		}
		else if (TutorialsControler.GetCurrentStep() == 4)
		{
			TutorialsControler.NextStep();
		}
		yield break;
	}
}
