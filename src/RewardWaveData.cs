/*
 * Parses a tab-separated text asset into a map from an id to a list of wave numbers and exposes it
 * through a read-only property. The property returns null until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardWaveData
{
	private static Dictionary<int,List<int>> _rewardWaveDictionary;
	public static void Init()
	{
		_rewardWaveDictionary = new Dictionary<int, List<int>>();
		TextAsset dataFile = DataAssetManager.Load("Data/RewardWaveData/RewardWavePoint", typeof(TextAsset)) as TextAsset;
		if(dataFile != null)
		{
			string[] lines = dataFile.ToString().Split('\n');
			for (int i = 1; i < lines.Length; i ++) 
			{
				if(lines[i].Contains("end"))
				{	break;	}
				
				string[] columns = lines[i].Split('\t');
				int id = int.Parse(columns[0]);
                // The second column holds colon-separated waves, so the row "7\t5:10:15" maps id 7
                // to [5, 10, 15].
                string[] waveTexts = columns[1].Split(':');
                List<int> waves = new List<int>();
                for (int n = 0; n < waveTexts.Length; n++)
                {
                    waves.Add(int.Parse(waveTexts[n]));
                }
				_rewardWaveDictionary.Add(id,waves);
			}
		}
	}
	
	public static Dictionary<int,List<int>> rewardWaveDictionnary
	{
		get
		{
			return _rewardWaveDictionary;
		}
	}
	

}
