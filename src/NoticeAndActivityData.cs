using UnityEngine;
using com.lantevan.shop;
using System.Collections.Generic;
using com.lantevan.logon;
using LitJson;
using com.lantevan.autoupdate;
using System;

/// <summary>
/// Notice and activity data. This script is to stoge and refresh the notices,giftItems,activities,dailyTasks and something like that.   
/// </summary>
public class NoticeAndActivityData
{
	/// <summary>
	/// The gift list. the china web server written gift list ,call it.
	/// </summary>
	public static List<GiftItem> giftList = new List<GiftItem>();
	/// <summary>
	/// The activity list.the china web server written activity list ,call it.
	/// </summary>
	public static List<Activity> activityList = new List<Activity>();
	/// <summary>
	/// The daily task list.the china web server written daily tasklist, call it.
	/// </summary>
	public static List<DailyTask> dailyTaskList = new List<DailyTask>();

	/// <summary>
	/// The notices url file path in the server.(relative path)
	/// </summary>
	public static string noticesUrl = "/Notice.htm";
	/// <summary>
	/// The help url file path in the server.(relative path)
	/// </summary>
	public static string helpUrl = "/Cover.htm";
	/// <summary>
	/// The base url file root path in the web server.(absolute path)
	/// </summary>
	public static string baseUrl = "http://content.example/ZEO";
	/// <summary>
	/// The weapon url file path in the web server.(relative path)
	/// </summary>
	public static string weaponUrl = "/Weapons.htm";
	/// <summary>
	/// The device url file path in the web server.(relative path)
	/// </summary>
	public static string deviceUrl = "/Devices.htm";
	/// <summary>
	/// The shop url  file path in the web server.(relative path)
	/// </summary>
	public static string shopUrl = "/Shop.htm";
	/// <summary>
	/// The mission url file path in the web server.(relative path)
	/// </summary>
	public static string missionUrl = "/Levels.htm";
	/// <summary>
	/// The gacha url file path in the web server.(relative path)
	/// </summary>
	public static string gachaUrl = "/Casino.htm";
	/// <summary>
	/// The title url file path in the web server.(relative path)
	/// </summary>
	public static string titleUrl = "/Titles.htm";
	/// <summary>
	/// The kill zombie amount.
	/// </summary>
	public static int killZombieTotalAmount;
	/// <summary>
	/// The kill zombie amount by gun.store the killing amount with every kind of gun 
	/// </summary>
	public static int[] killZombieAmountByGun = new int[4];
	/// <summary>
	/// The kill zombie fly amount.
	/// </summary>
	public static int killZombieFlyAmount;
	/// <summary>
	/// free gacha chance update with write from server and special activities
	/// </summary>
	public static int freeGachaCount = 0;
	/// <summary>
	/// title exp percent update with write from server and special activities
	/// </summary>
	public static float titleExpAddPercent = 1;
	/// <summary>
	/// damage percent updating with write from server and special activities
	/// </summary>
	public static float damageAddPercent = 1;
	/// <summary>
	/// boss reward:coin and exp to boost percent updating with write from server and special activities
	/// </summary>
	public static float bossRateAddPercent = 1;
	/// <summary>
	/// Wps cost to boost percent updating with write from server and special activities
	/// </summary>
	public static float wpCostPercent = 1;
	/// <summary>
	/// coin to boost percent updating with write from server and special activities
	/// </summary>
	public static float coinsAddPercent = 1;
	/// <summary>
	/// exp to boost percent updating with write from server and special activities
	/// </summary>
	public static float expAddPercent = 1;
	/// <summary>
	/// real-money shop discount percent updating with write from server and special activities
	/// </summary>
	public static float shopDiscountPercent = 1;
	/// <summary>
	/// weapon upgrade add percent updating with write from server and special activities
	/// </summary>
	public static float weaponUpgradeStonePercent = 1;
	/// <summary>
	/// stone to boost percent updating with write from server and special activities
	/// </summary>
	public static float stoneRatePercent = 1;
	/// <summary>
	/// material to boost percent updating with write from server and special activities
	/// </summary>
	public static float materialRatePercent = 1;
	/// <summary>
	/// coin to boost percent updating with write from server and special activities
	/// </summary>
	public static float coinsRatePercent = 1;
	/// <summary>
	/// refulepoint to boost percent updating with write from server and special activities
	/// </summary>
	public static float refulePointPercent = 1;
	/// <summary>
	/// friendpoint to boost percent updating with write from server and special activities
	/// </summary>
	public static float friendPointPercent = 1;
	/// <summary>
	/// The put device amount.store the device amount existing in one game.
	/// </summary>
	public static int putDeviceAmount = 0;
	/// <summary>
	/// Resets the activity data.
	/// </summary>
	private static void ResetActivityData()
	{
		// Every rate is a multiplier, so 1 means no bonus or discount; the reset puts each one
		// back to neutral and leaves no free gacha.
		freeGachaCount = 0;
		titleExpAddPercent = 1;
		damageAddPercent = 1;
		bossRateAddPercent = 1;
		wpCostPercent = 1;
		coinsAddPercent = 1;
		expAddPercent = 1;
		shopDiscountPercent = 1;
		weaponUpgradeStonePercent = 1;
		stoneRatePercent = 1;
		materialRatePercent = 1;
		coinsRatePercent = 1;
		refulePointPercent = 1;
		friendPointPercent = 1;
	}
	/// <summary>
	/// Reset the task data.
	/// </summary>
	public static void ResetTaskData()
	{
		// A new array is allocated rather than cleared, so the length stays at four, one slot per
		// gun type 1 to 4.
		killZombieAmountByGun = new int[4];
		killZombieFlyAmount = 0;
		killZombieTotalAmount = 0;
		putDeviceAmount = 0;
	}
	/// <summary>
	/// Refresh the  task status according to the task id and current amount.write into daily task array.
	/// </summary>
	/// <param name='id'>
	/// Task ID.
	/// </param>
	/// <param name='amount'>
	/// Task's current amount.
	/// </param>
	public static void RefreshTaskByID(int id, int amount)
	{
		// Only the first task with a matching id is updated; if no task has this id the call does
		// nothing.
		for(int i=0;i<dailyTaskList.Count;i++)
		{
			if(dailyTaskList[i].TaskID == id)
			{
				dailyTaskList[i].CurrentValue = amount;
				return;
			}
		}
	}
	/// <summary>
	/// Refreshes the task by add one.
	/// </summary>
	/// <param name='type'>
	/// Task's type which you want to add.
	/// </param>
	public static void RefreshTaskByAddOne(TaskType type)
	{
		// Task types are assumed to map one to one onto list positions starting at 1, so type 1 is
		// index 0; a type past the list size throws.
		dailyTaskList[(int)type-1].CurrentValue++;
	}
	
	/// <summary>
	/// Checks the task finished whether or not.
	/// </summary>
	/// <returns>
	/// The task finished.
	/// </returns>
	public static bool CheckTaskFinished()
	{
		// Returns true if at least one task has reached its target and has not been claimed yet;
		// an empty list gives false.
		bool isTaskFinished = false;
		foreach(DailyTask task in dailyTaskList)
		{
			DailyTaskUnit taskData = DailyTaskData.GetDailyTaskData(task.TaskID);
			if(task.HasClaimed == false && task.CurrentValue >= taskData.TargetValue)
			{
				isTaskFinished = true;
			}
		}
		return isTaskFinished;
	}
	
	/// <summary>
	/// Updates the daily task kill zombie amount.
	/// </summary>
	public static void UpdateDailyTaskKill()
	{
		// The kill task is assumed to sit at index 0 of the list.
		DailyTask task = dailyTaskList[0];
		DailyTaskUnit taskData = DailyTaskData.GetDailyTaskData(task.TaskID);
		int amount = 0;
		amount = killZombieTotalAmount;
		// GunType 0 counts every kill; 1 to 4 picks the per-gun counter, so GunType 2 reads
		// killZombieAmountByGun[1].
		if(taskData.GunType == 0)
		{
			amount = killZombieTotalAmount;
		}
		else
		{
			amount = killZombieAmountByGun[taskData.GunType-1];
		}
		// The game's count is added to the stored progress, so calling this twice for the same
		// game counts those kills twice.
		task.CurrentValue += amount;
	}
	/// <summary>
	/// Updates the wp cost when player use wp in game.
	/// </summary>
	/// <param name='cost'>
	/// wp num.
	/// </param>
	public static void UpdateWpCost(int cost)
	{
		try{
			// The cost task is assumed to sit at index 1; Target 2 means energy use, and any
			// exception here is swallowed, so a short list leaves progress unchanged.
			DailyTask task = dailyTaskList[1];
			DailyTaskUnit taskData = DailyTaskData.GetDailyTaskData(task.TaskID);
			if(taskData.Target == 2)
			{
				task.CurrentValue += cost;
			}
		}
		catch(Exception e){}
	}
	
	/// <summary>
	/// Updates the device cost.
	/// </summary>
	public static void UpdateDeviceCost()
	{
		// The same slot as UpdateWpCost, but Target 1 counts devices placed; unlike UpdateWpCost,
		// a short list throws here.
		DailyTask task = dailyTaskList[1];
		DailyTaskUnit taskData = DailyTaskData.GetDailyTaskData(task.TaskID);
		if(taskData.Target == 1)
		{
			task.CurrentValue += putDeviceAmount;
		}
	}
	
	/// <summary>
	/// Updates the task according to the task's id by index.
	/// </summary>
	/// <param name='id'>
	/// task's id.
	/// </param>
	public static void UpdateTaskByIndex(int id)
	{
		// The id is 1-based, so id 3 reads index 2.
		DailyTask task = dailyTaskList[id-1];
		DailyTaskUnit taskData = DailyTaskData.GetDailyTaskData(task.TaskID);
		if(taskData.Target == 1)
		{
			task.CurrentValue +=1;
		}
	}
	
	/// <summary>
	/// Gets the string of task id according to the task data.
	/// </summary>
	/// <returns>
	/// The task des by identifier.
	/// </returns>
	/// <param name='taskData'>
	/// Task data.
	/// </param>
	public static string GetTaskDesById(DailyTaskUnit taskData)
	{
		// The default text covers unknown types; GunType 3 has no branch of its own and keeps the
		// generic kill text.
		string des = "Kill XX zombies";
		if(taskData.Type == TaskType.Kill)
		{
			if(taskData.GunType == 0)
			{
				des = "Kill XX zombies";
			}
			else if(taskData.GunType == 1)
			{
				des = "Kill XX zombies with a Machine Gun";
			}
			else if(taskData.GunType == 2)
			{
				des = "Kill XX zombies with a Flame Gun";
			}
			else if(taskData.GunType == 4)
			{
				des = "Kill XX zombies with a Laser Gun";
			}
		}
		else if(taskData.Type == TaskType.CostValue)
		{
			if(taskData.Target == 1)
			{
				des = "Use XX Devices";
			}
			else
			{
				des = "Consume XX Energy";
			}
		}
		else if(taskData.Type == TaskType.CompleteMission)
		{
			des = "Complete XX missions";
		}
		else if(taskData.Type == TaskType.Offerwall)
		{
			des = "Complete XX Free Gems missions!";
		}
		else if(taskData.Type == TaskType.WatchVideo)
		{
			des = "Watch XX video!";
		}
		// Every "XX" placeholder is replaced by the target, e.g. TargetValue 50 gives "Kill 50
		// zombies".
		return des.Replace("XX",taskData.TargetValue.ToString());
	}
	
	
	/// <summary>
	/// Sets the activity data.
	/// </summary>
	public static void SetActivityData()
	{
		// At present this only returns every rate to neutral.
		ResetActivityData();
	}
}
