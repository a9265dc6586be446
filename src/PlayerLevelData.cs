/*
 * Lazily builds a table of starting-player level settings from a tab-separated text asset and
 * answers lookups by level number. The private property is the only path that triggers loading, so
 * the first read parses the file and later reads reuse the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

//
//这个脚本是存储新手玩家的Level 数据. 出现在第一个level或者第一次 free Play Again 时 数据出现 

public class PlayerLevelData  {
	
	//用户新手Level的集合
	private static Dictionary<int,UserLevelDataItem> _userLevelData;
    private static Dictionary<int, UserLevelDataItem> userLevelData
    {
        get
        {
            if (_userLevelData == null)
            {
                InitialData();
            }
            return _userLevelData;
        }
    }
	
	/// <summary>
	/// 根据需求玩家的Level数据 
	/// </summary>
	/// <returns>The user level data.</returns>
	/// <param name="level">Level.</param>
	public static UserLevelDataItem GetUserLevelData(int level)
	{
		
        if (userLevelData.ContainsKey(level))
		{
			return userLevelData[level];
		}
		else
		{
			Debug.LogError("No User level Config:" + level);
			// The property read above has already loaded the data, so the field is used directly.
			// A missing level falls back to the level 1 entry, and if the file failed to load or
			// had no level 1 row, this lookup throws KeyNotFoundException.
			return _userLevelData[1];
		}
	}
	
	/// <summary>
	/// 初始化 list 
	/// </summary>
	private static void InitialData()
	{
		_userLevelData = new Dictionary<int,UserLevelDataItem>();
		
		TextAsset dataFile = DataAssetManager.Load("Data/DataSettings/ZeoConfig",typeof(TextAsset)) as TextAsset;
		
		if(dataFile != null)
		{
			//按照回车符分开string
			string[] lines = dataFile.ToString().Split('\n');
			
			// Row 0 is a header and is skipped. Parsing stops at the first row whose text contains
			// "end" anywhere.
			for (int i=1;i<lines.Length;i++)
		    {
				if(lines[i].Contains("end")){break;}
				//按照table鍵分開數據
				string[] datas = lines[i].Split('\t');
				// Columns are level, exp, reward and life, so the row "3\t120\t50\t5" becomes
				// level 3, exp 120, reward 50, life 5; a row with fewer than four columns or a
				// non-numeric field throws.
				int exp = int.Parse(datas[1]);
				int reward = int.Parse(datas[2]);
				int life = int.Parse(datas[3]);
				//根据level,exp,reward,data构造 用户级数据.
				UserLevelDataItem levelItem;
            	levelItem.level = int.Parse(datas[0]);
				levelItem.exp = exp;
				levelItem.reward = reward;
				levelItem.life = life;
				// A repeated level number makes Add throw.
				_userLevelData.Add(levelItem.level,levelItem);
			}
		}
		else
		{
			Debug.LogError("File not find: ZeoConfig");
		}
	}	
	
}

public struct UserLevelDataItem{
    public int level;
    public int exp;
    public int reward;
    public int life;
    public UserLevelDataItem(int level,int exp,int reward,int life)
    {
        this.level = level;
        this.exp = exp;
        this.reward = reward;
        this.life = life;
    }
}
