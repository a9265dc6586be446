/// <summary>
/// Static hub that resolves which mission series to select and broadcasts selection, power-check
/// and start-fight requests to subscribed views. SelectMissionBySeries sets the global task ID
/// before raising the event, so handlers see the updated task.
/// </summary>
public class MissionUIControler
{
	public static event System.Action<MissionSeriesType> delegateOnMissionSelected;
	public static event System.Action delegateOnStartFight;
	public static event System.Action delegateOnCheckPower;
	public static void SelectMissionBySeries(MissionSeriesType series)
	{
		// At tutorial step 3 the reward mission is forced, whatever series was requested.
		if (TutorialsControler.GetCurrentStep() == 3)
		{
			GameGlobal.currentTaskID = MissionData.GetMissionID(GameGlobal.currentRegion, (int)MissionSeriesType.Reward_Mission);
			series = MissionSeriesType.Reward_Mission;
		}
		else
		{
			GameGlobal.currentTaskID = MissionData.GetMissionID(GameGlobal.currentRegion, (byte)series);
			if (MissionUIControler.NeedChangeMission(series))
			{
				series = MissionSeriesType.Reward_Mission;
				GameGlobal.currentTaskID = MissionData.GetMissionID(GameGlobal.currentRegion, (int)MissionSeriesType.Reward_Mission);
			}
		}
		if (MissionUIControler.delegateOnMissionSelected != null)
		{
			MissionUIControler.delegateOnMissionSelected(series);
		}
	}
	public static void CheckPower()
	{
		if (MissionUIControler.delegateOnCheckPower != null)
		{
			MissionUIControler.delegateOnCheckPower();
		}
	}
	public static void StartFight()
	{
		if (MissionUIControler.delegateOnStartFight != null)
		{
			MissionUIControler.delegateOnStartFight();
		}
	}
	/// <summary>
	/// True when the requested series is already current and finished in the current region. The
	/// caller then switches to the reward mission.
	/// </summary>
	private static bool NeedChangeMission(MissionSeriesType series)
	{
		return MissionData.CheckMissionFinished(GameGlobal.currentRegion, (byte)series) && GameGlobal.currentSeries == series;
	}
}
