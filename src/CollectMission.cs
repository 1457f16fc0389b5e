/*
 * Tracks progress toward a collect mission, where each target key has a goal count and a running
 * count, both stored as strings and parsed again on every query. `init` must run before the other
 * methods, because it splits a '^'-separated list of "key:goal" entries into three parallel arrays
 * that they all read. For any mission type other than collect, it returns early and leaves those
 * arrays unset. `collectCheck` advances the running counts, and the clear, state and count queries
 * compare them against the goals index by index.
 */
using UnityEngine;
using System.Collections.Generic;
using DorteRia.Global;

public class CollectMission
{
	
	private int DATA_PUDDING_TYPE_INDEX,
				DATA_PUDDING_COUNT_INDEX = 1,
				DATA_PUDDING_CURRENT_COUNT_INDEX = 2;
	

	/// <summary>
	/// Holds 2D points as a list of Vector2.
	/// </summary>
	private List<Vector2>	_desPointArr = new List<Vector2>();
	
	private string[] key;
	private string[] GoalCount;
	private string[] currentCount;

	public static int MAX_COLLECT_COUNT = 6;
	private int mission_type;

    private uint CLEAR_FONT_COLOR = 0x66ff00;
    private uint NORMAL_FONT_COLOR = 0xffff00;


	public CollectMission(int __missionData)
	{
		mission_type = __missionData;
	}


	//수집데이터 문자열 파싱;
	public void init(string __collectData)
	{
		if(mission_type != GameDefine.MISSION_TYPE_COLLECT)
			return;

		// For example, "a:3^b:5" yields key [a,b], GoalCount ["3","5"] and currentCount ["0","0"].
		string[] rawData = __collectData.Split('^');
		int rawCount = rawData.Length;
		key = new string[rawCount];
		GoalCount = new string[rawCount];
		currentCount = new string[rawCount];

		for(int i = 0; i < rawCount; i++)
		{
			// Each entry is split on ':' into its key at index 0 and its goal count at index 1.
			string[] color = rawData[i].Split(':');
			if(rawData[0] != string.Empty)
			{
				key[i] = color[0];
				GoalCount[i] = color[1];
				currentCount[i] = "0";
			}
		}
	}

	public bool isMission()
	{
		return key.Length > 0;
	}
	//통과조건확인;
	public bool isMissionClear()
	{
		// The mission is clear only when every current count has reached or passed its goal, so an
		// empty key array returns true.
		for(int i = 0, max = key.Length; i < max; i++)
		{
			int totalCount = int.Parse(GoalCount[i]);
			int colorCount = int.Parse(currentCount[i]);
			if(totalCount - colorCount > 0)
			{
				return false;
			}
		}
		return true;
	}

	public List<bool> getMissionState()
	{
		// Returns one flag per key, in key order, which is true once that key's count has reached
		// its goal.
		List<bool> value = new List<bool>();
		for(int i = 0, max = key.Length; i < max; i++)
		{
			int totalCount = int.Parse(GoalCount[i]);
			int colorCount = int.Parse(currentCount[i]);
			if(totalCount - colorCount > 0)
			{
				value.Add(false);
				continue;
			}
			else
			{
				value.Add(true);
			}
		}
		return value;
	}


	//남은 푸딩 수;
	public string getMissionRemainCount()
	{
		string[] collectRemainPuddings = new string[]
		{
			string.Empty,string.Empty,string.Empty,
			string.Empty,string.Empty,string.Empty
		};
		
		string value = string.Empty;
		for(int i = 0, max = key.Length; i < max; i++)
		{
			int totalCount = int.Parse(GoalCount[i]);
			
			int colorCount = int.Parse(currentCount[i]);
			
			// A '^' separator is added only after value already holds text.
			if(value != string.Empty)
			{
				value += "^";
			}
			
			if(totalCount - colorCount > 0)
			{
				continue;
            }
		}

		// When the string is non-empty, its final character is dropped.
		if(value.Length > 0)
		{
			value = value.Substring(0, value.Length - 1);
		}
		return value;
	}
	
	public void collectCheck(string __colorType, int __x, int __y)
	{
		// Every index whose key matches is incremented, so duplicate keys all advance, and counts
		// can rise past the goal.
		for(int i = 0, max = key.Length; i < max; i++)
		{
			if(key[i] == __colorType)
			{
				int totalCount = int.Parse(GoalCount[i]);
				int colorCount = int.Parse(currentCount[i]) + 1;
				
				currentCount[i] = colorCount.ToString();

				if(totalCount - colorCount == 0)
				{
				}
			}
		}
	}

	public List<int> getCurCountArr()
	{
		// Lists the current counts as ints, in key order.
		List<int> value = new List<int>();

		for(int i = 0, max = key.Length; i < max; i++)
		{
			int colorCount = int.Parse(currentCount[i]);
			value.Add(colorCount);
		}
		return value;
	}
	
	public void imgSetting(GameObject __missionView)
	{
		return;

	
	}
}
