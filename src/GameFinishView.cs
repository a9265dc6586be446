/*
 * Shows the end-of-battle result window, works out the coin and diamond rewards, credits them, and
 * animates the window in step by step. FinishBattle is the entry point. It stores the win flag,
 * computes the hit rate, builds the finish request, then calls InitialData to fill the labels and
 * credit rewards, then ShowUIAnimation to start the ShowReward coroutine, and only then sends the
 * request. ShowReward starts three CountText coroutines, which share the showTextEndCount counter;
 * the coin total appears only after all three have finished. ShowTutorial ends the sequence and
 * gives control back to the home, next and back buttons.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameFinishView : BaseMonoBehaviour
{
    /// <summary>
    /// Divisor in the combo reward: coins = ceil(maxCombo * 0.2 * missionReward / 200).
    /// </summary>
    const int ComboCoefficient = 200;
	public LevelUpUI levelUpUI;
    public GameObject winParticle;
	public GameObject winParticleSmall;
    public GameObject mainWrapper;
	
	public TouchableObject nextButton;
	public TouchableObject homeButton;
    public GameObject nextPress;
    public GameObject homePress;

    public GameObject windowBg;

    public NativeTextSprite taskCoins;
    /// <summary>
    /// The _…Value fields hold the final amounts that CountText counts the labels up to;
    /// InitialData sets them before ShowReward reads them.
    /// </summary>
    private int _taskCoinsValue = 0;
    public NativeTextSprite comboCoins;
    private int _comboCoinsValue = 0;
    public NativeTextSprite comboCount;
    public NativeTextSprite hitRate;
    public NativeTextSprite hitRateCoins;
    private int _hitRateCoinsValue = 0;
    public NativeTextSprite totalCoins;

    public Sprite titleIcon;
    public Sprite taskIcon;
    /// <summary>
    /// Index 0 is used on a win and index 1 on a loss; see titleIndex in FinishBattle.
    /// </summary>
    public TextureRegion[] titleTexs = new TextureRegion[2];
    public TextureRegion[] taskTexs = new TextureRegion[2];

    public GameObject hitRateWrapper;
    public GameObject comboWrapper;
    public GameObject taskWrapper;
	public GameObject coinsWrapper;

	public NativeTextSprite diamondsReward;

    private int _hitRate;
    private int _maxCombo;

    private bool _isWin = true;

    /// <summary>
    /// Overwritten in InitialData by the current level's reward, so this initial value only matters
    /// if InitialData is skipped.
    /// </summary>
    private int _missionReward = 1000;

    void Awake()
    {
        // Every press handler below shows the button's pressed overlay and dims its Icon and Text
        // children to 0.6 alpha. The matching up handler hides the overlay and restores alpha 1.
        transform.localScale = ConstantData.cameraScale;

        touchableObject.SetDownEvent(delegate
        {
            return true;
        });


        // Both buttons load the Home scene; they differ only in the homeState set beforehand,
        // Mission for next and Home for the home button.
        nextButton.SetClickEvent(delegate
        {
            SoundManager.GetInstance().Play("button", 1f);
             HomeUIController.homeState = UIViewState.Mission;
            LoadingView.LoadLevelAsync(SceneType.Home);
        });

        homeButton.SetClickEvent(delegate
        {
            SoundManager.GetInstance().Play("button", 1f);
            HomeUIController.homeState = UIViewState.Home;
            LoadingView.LoadLevelAsync(SceneType.Home);
        });

        homeButton.SetDownEvent(delegate(TouchWrapper obj)
        {
            homePress.SetActive(true);

            ColorChange.ChangeSpriteAlpha(homeButton.transform.Find("Icon").GetComponent<RectMesh>(), 0.6f);
            ColorChange.ChangeTextAlpha(homeButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 0.6f);
        });

        homeButton.SetUpEvent(delegate(TouchWrapper obj)
        {
            homePress.SetActive(false);

            ColorChange.ChangeSpriteAlpha(homeButton.transform.Find("Icon").GetComponent<RectMesh>(), 1f);
            ColorChange.ChangeTextAlpha(homeButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 1f);
        });

        nextButton.SetDownEvent(delegate(TouchWrapper obj)
        {
            nextPress.SetActive(true);

            ColorChange.ChangeSpriteAlpha(nextButton.transform.Find("Icon").GetComponent<RectMesh>(), 0.6f);
            ColorChange.ChangeTextAlpha(nextButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 0.6f);
        });

        nextButton.SetUpEvent(delegate(TouchWrapper obj)
        {
            nextPress.SetActive(false);

            ColorChange.ChangeSpriteAlpha(nextButton.transform.Find("Icon").GetComponent<RectMesh>(), 1f);
            ColorChange.ChangeTextAlpha(nextButton.transform.Find("Text").GetComponent<TextMeshWrapper>(), 1f);
        });
        homeButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.HOME_BUTTON;
        nextButton.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.NEXT_BUTTON;
        hitRateWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.HIT_RATE;
        taskWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.TASK_REWARD;
        comboWrapper.transform.Find("Text").GetComponent<NativeTextSprite>().text = StaticData.textSettings.COMBO_REWARD;
    }

    /// <summary>
    /// The back button is disabled here and re-enabled only in ShowTutorial, at the end of the
    /// reward animation. _isWin must be set before InitialData and ShowUIAnimation, because both
    /// read it.
    /// </summary>
    public void FinishBattle(bool isWin)
    {
        NoticeAndActivityData.UpdateDailyTaskKill();
        NoticeAndActivityData.UpdateDeviceCost();
        if (isWin)
        {
            NoticeAndActivityData.UpdateTaskByIndex((int)TaskType.CompleteMission);
        }
        
        SoundManager.GetInstance().StopLoop();
        TopBarView.instance.settingController.backButton.isTouchAble = false;
        HomeUIController.SetBackVisiable(true);
        _isWin = isWin;

        var titleIndex = _isWin ? 0 : 1;

        taskIcon.SetImageRegion(taskTexs[titleIndex]);
        titleIcon.SetImageRegion(titleTexs[titleIndex]);

        

        _maxCombo = ComboViewer.maxComboCnt;

        // Zero bullets fired gives 0% instead of dividing by zero. For example, 200 bullets with
        // 30 misses gives 100 - 15 = 85.
        if (GameGlobal.bulletAmount == 0)
        {
            _hitRate = 0;
        }
        else
        {
            _hitRate = (int)(100f - 100f * GameGlobal.missAmount / GameGlobal.bulletAmount);

        }

        var fReq = new com.lantevan.mission.FinishRequestData();
        fReq.ZombieKills = GameGlobal.killZombieAmount;
        fReq.ComboCount = _maxCombo;
        fReq.DeviceCostList = new System.Collections.Generic.Dictionary<int, int>();
        fReq.GainSpecialResource = 0;
        fReq.HitRate = (byte)_hitRate;
        fReq.UltraSkillCount = 0;
        // Checksum is the byte sum of kills, combo, hit rate and ultra skill count modulo 256.
        // Kills 300 plus combo 20 plus hit rate 85 gives 405 % 256 = 149.
        fReq.CheckSum = (byte)((fReq.ZombieKills + fReq.ComboCount + fReq.HitRate + fReq.UltraSkillCount) % 256);
        
        InitialData();

        ShowUIAnimation();

        NetworkCenter.RequestWinBattle(GameGlobal.currentTaskID, _isWin, fReq);
    }

    void InitialData()
    {
        // Rewards are credited to UserInformation here, before any animation plays. The labels
        // start at "0" and ShowReward counts them up later.
        _missionReward = GamingLevelData.currentLevelData.reward;
       

        if (_isWin)
        {
            if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
            {
                UserInformation.AddAchievement(AchievementType.FinishComboMission, 1);
            }
        }
        GamingUIControler.FinishGame();

        hitRate.text = _hitRate + "%";
        hitRateCoins.text = 0.ToString();

        var missionReward = _missionReward;

        // The Boss mission override to 500 feeds only the hit-rate coins; the combo and task coins
        // still use _missionReward.
        if (GameGlobal.currentSeries == MissionSeriesType.Boss_Mission)
        {
            missionReward = 500;
        }

        // Example: hit rate 85 falls in tier 3, and with reward 1000 this gives 3 / 5 * 0.05 *
        // 1000 = 30 coins.
        _hitRateCoinsValue = (int)(GetHitRateReward(_hitRate) / 5f * 0.05f * missionReward);

        comboCount.text = _maxCombo.ToString();
        comboCoins.text = 0.ToString();

        // Example: max combo 25 with reward 1000 gives ceil(25 * 0.2 * 1000 / 200) = 25 coins.
        _comboCoinsValue = (int)Mathf.Ceil(_maxCombo * 0.2f * _missionReward / ComboCoefficient);

        taskCoins.text = 0.ToString();

        if (_isWin)
        {
            // The diamond label is read from COMBO_MISSION_REWARD at currentRegion minus 10. It is
            // set on every win, but shown and credited only for Combo missions below.
            diamondsReward.text = MissionData.COMBO_MISSION_REWARD[GameGlobal.currentRegion - 10].ToString();
            _taskCoinsValue = _missionReward;
        }
        else
        {
            diamondsReward.text = "0";
            _taskCoinsValue = 0;
        }

        if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
        {
            if (_isWin)
            {
                // Diamonds are credited by parsing the label text just set above.
                UserInformation.diamond += int.Parse(diamondsReward.text);
            }
            
            diamondsReward.gameObject.SetActive(true);
            // Shifting the coin block left by 160 makes room for the diamond label. On a win,
            // ShowReward places the small particle at x 160 to match.
            coinsWrapper.transform.localPosition = new Vector3(-160, -111, -1);
        }
        else
        {
            diamondsReward.gameObject.SetActive(false);
			coinsWrapper.transform.localPosition = new Vector3(0, -111, -1);
        }


        var totalCoinsValue = _taskCoinsValue + _hitRateCoinsValue + _comboCoinsValue;
        totalCoins.text = totalCoinsValue.ToString();

        UserInformation.coins += totalCoinsValue;
    }

    void ShowUIAnimation()
    {
        gameObject.SetActive(true);
        // Alpha starts at 0 here so that the fade-in in ShowReward starts from transparent.
        gameObject.GetComponent<Mask>().ResetAlpha(0f);
        if (_isWin)
        {
            SoundManager.GetInstance().Play("success", 1f);
            // On every fifth task index in a Key mission win, needRated is set to 1.
            if(GameGlobal.currentTaskIndex % 5 == 0 && GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
            {
                PlayerPrefControler.needRated = 1;
            }
            MissionData.AddUnlockedAfterFinish();
        }
        else
        {
            SoundManager.GetInstance().Play("hero_dead", 1f);
            SoundManager.GetInstance().Play("fail", 1f);
        }

        StartCoroutine(ShowReward());
    }

    /// <summary>
    /// Timeline on a win: title flash, 0.5 s, win particle, 1 s. Then the mask fades, 0.5 s later
    /// the window and buttons slide in, and 0.5 s later each reward row slides in with a 0.25 s
    /// gap. On a loss the title fades in and the first 1.5 s of waits are skipped.
    /// </summary>
    IEnumerator ShowReward()
    {
        StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(mainWrapper.transform, 0.5f, 0.1f));
        if (_isWin)
        {
            StartCoroutine(AnimationForCoroutine.StarFlashIn(titleIcon.gameObject, 4, 0.5f));
			yield return new WaitForSeconds(0.5f);
            SoundManager.GetInstance().Play("mission_complete", 1f);
            winParticle.SetActive(true);
            yield return new WaitForSeconds(1f);
        }
        else
        {
            StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(titleIcon.transform, 0.5f, 0f));
        }

        gameObject.GetComponent<Mask>().FadeInAnimation(0.5f, 0f,0.7f);

        

        yield return new WaitForSeconds(0.5f);

        windowBg.SetActive(true);
        homeButton.gameObject.SetActive(true);
        nextButton.gameObject.SetActive(true);
        iTween.MoveFrom(windowBg,
            iTween.Hash("y", 300, "time", 0.5f, "ignoretimescale", true));
        // The buttons stay untouchable during the slide-in. ShowTutorial, or the loss branch
        // below, turns them back on.
        homeButton.isTouchAble = false;
        nextButton.isTouchAble = false;
        TopBarView.instance.Show();

        iTween.MoveFrom(homeButton.gameObject,
            iTween.Hash("y", -300, "time", 0.5f, "ignoretimescale", true));
        iTween.MoveFrom(nextButton.gameObject,
            iTween.Hash("y", -300, "time", 0.5f, "ignoretimescale", true));
        
        yield return new WaitForSeconds(0.5f);

        taskWrapper.SetActive(true);
        iTween.MoveFrom(taskWrapper,
            iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        // CountText is started without waiting, so the three counters overlap.
        StartCoroutine(CountText(taskCoins, _taskCoinsValue));


        comboWrapper.SetActive(true);
        iTween.MoveFrom(comboWrapper,
            iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(CountText(comboCoins, _comboCoinsValue));


        hitRateWrapper.SetActive(true);
        iTween.MoveFrom(hitRateWrapper,
            iTween.Hash("x", 300, "time", 0.25f, "ignoretimescale", true));
        yield return new WaitForSeconds(0.25f);
        StartCoroutine(CountText(hitRateCoins, _hitRateCoinsValue));

        // Waits one frame at a time until all three CountText coroutines have incremented
        // showTextEndCount.
        while (showTextEndCount != 3)
        {
            yield return true;
        }

		coinsWrapper.SetActive(true);

		if (_isWin)
		{
			iTween.ScaleFrom(coinsWrapper,
				         iTween.Hash("scale", new Vector3(3f, 3f, 3f), "easetype", iTween.EaseType.linear,"time", 0.1f, "ignoretimescale", true));
			yield return new WaitForSeconds(0.1f);
			// The small particle is parented to the coin block so it sits over the coin total; on
			// Combo missions that is x 160, past the diamond label.
			winParticleSmall.transform.parent = coinsWrapper.transform;
			if (GameGlobal.currentSeries == MissionSeriesType.Combo_Mission)
			{
				winParticleSmall.transform.localPosition = new Vector3(160, 0, 0f);
			}
			else
			{
				winParticleSmall.transform.localPosition = Vector3.zero;
			}
            winParticleSmall.SetActive(true);
			SoundManager.GetInstance().Play("level_up", 1f);
			// ShowExpAddAnimation returns whether the player levels up. If it returns false,
			// ShowTutorial is called directly below. Otherwise the callback passed in plays the
			// level-up animation with the reward of level minus 1 and then calls ShowTutorial.
			bool levelUp = TopBarView.instance.ShowExpAddAnimation(() =>
				{
					int currentReward = PlayerLevelData.GetUserLevelData(UserInformation.level - 1).reward;
					StartCoroutine(levelUpUI.LevelUpAnimation(currentReward, () =>
						{
							ShowTutorial();
						}));
				});
				if (!levelUp) 
				{
					ShowTutorial();
				}
		}
		else
		{
			// The loss branch re-enables the buttons itself, in addition to what ShowTutorial
			// does.
			StartCoroutine(AnimationForCoroutine.RectMeshFadeIn(coinsWrapper.transform, 0.5f, 0f));
			ShowTutorial();
			homeButton.isTouchAble = true;
			nextButton.isTouchAble = true;
		}
		
    }

    void ShowTutorial()
    {
       // The starter pack is offered only on Key missions, and only for a win with unlocked key
       // 100104 or a loss with 100103. It also needs fewer than 3 package purchases or no resource
       // package bought.
       if ((MissionData.GetUnlockedKeyID() == 100104 && _isWin) || (MissionData.GetUnlockedKeyID() == 100103 && !_isWin))
        {
            if (PlayerPrefControler.buyPackage < 3 || PlayerPrefControler.buyResourcePackage == 0)
            {
                if (GameGlobal.currentSeries == MissionSeriesType.Key_Mission)
                {
                    TopBarView.instance.starterPackButton.SetActive(true);
                    StarterPackControl.Show();
                }
            }
        }
        
		else if(TutorialsControler.GetCurrentStep() >= 6 && !_isWin && UnityEngine.Random.Range(0, 3) == 0)
        {
			StarterPackControl.Show();
        }
        TopBarView.instance.settingController.backButton.isTouchAble = true;
        homeButton.isTouchAble = true;
        nextButton.isTouchAble = true;



        // Tutorial prompts are requested here anchored on the next button, or on the home button
        // for task 100106. TutorialsControler decides which of them appear.
        TutorialsControler.ShowSmallTutorial(1, 2, PersonType.COMMANDER, nextButton.rectangle, delegate
        {
            TutorialsControler.NextStep();
        }, false);


        TutorialsControler.ShowSmallTutorial(5, 3, PersonType.COMMANDER, nextButton.rectangle, delegate
        {
            TutorialsControler.NextStep();
        }, false);

        if (GameGlobal.currentTaskID == 100106)
        {
            TutorialsControler.ShowSmallTutorial(6, 0, PersonType.COMMANDER, homeButton.rectangle, () =>
            {

            }, false);
        }

        if (GameGlobal.currentSeries == MissionSeriesType.Reward_Mission)
        {
            TutorialsControler.ShowSmallTutorial(3, 3, PersonType.COMMANDER, nextButton.rectangle, delegate
            {
                TutorialsControler.NextStep();
            }, false);
        }
    }

    void OnDestroy()
    {
        
    }
    int showTextEndCount = 0;
    /// <summary>
    /// Counts the label up in 50 steps, each followed by a 0.01 s wait, adding targetValue / 50
    /// each step using integer division. A target of 1000 rises by 20 per step. A target of 30 adds
    /// 0 each step, so the label shows 0 until the final assignment sets it to 30.
    /// </summary>
    IEnumerator CountText(NativeTextSprite textSprite, int targetValue)
    {
        var count = 0;
        var value = 0;
        SoundManager.GetInstance().PlayLoop("number_change", 1);
        while (count < 50)
        {
            count++;
            value += targetValue / 50;

            if (value >= targetValue)
            {
                value = targetValue;
            }

            textSprite.text = value.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        // After the loop the exact target is written, and the shared counter is incremented for
        // the wait in ShowReward.
        SoundManager.GetInstance().StopLoop();
        textSprite.text = targetValue.ToString();

        showTextEndCount++;
    }

    /// <summary>
    /// Maps a hit-rate percentage to a tier from 1 to 5: below 50 gives 1, 50–79 gives 2, 80–89
    /// gives 3, 90–94 gives 4, and 95 or more gives 5.
    /// </summary>
    float GetHitRateReward(float rate)
    {
        if (rate < 50)
        {
            return 1;
        }
        else if (rate < 80)
        {
            return 2;
        }
        else if (rate < 90)
        {
            return 3;
        }
        else if (rate < 95)
        {
            return 4;
        }
        else
        {
            return 5;
        }

    }
}
