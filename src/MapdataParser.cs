/*
 * Splits a map data string into sections on '/' and returns one section, chosen by type, split on
 * '^' into a list of strings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapdataParser : MonoBehaviour
{
	
	public static string BETWEEN_OBJECT_STR = "^";
	public static string BETWEEN_DATA_STR 	= "/";
	public static int TYPE_COLOR_DATA = 1;
	public static int TYPE_OBSTACLE_DATA = 2;
	/// <summary>
	/// Never assigned, so it is 0: tile data is section 0, color 1, obstacle 2.
	/// </summary>
	public static int TYPE_TILE_DATA;
	
	public static List<string> MapdataParsing(string __str , int __type)
	{
		// Types other than these three return null, and fewer sections than the index throws
		// IndexOutOfRangeException. "a^b/c/d^e" with TYPE_OBSTACLE_DATA gives ["d","e"].
		String[] tmp = __str.Split('/');
		
		
		if(__type == TYPE_TILE_DATA)
		{
			return strToList(tmp[TYPE_TILE_DATA]);
		}
		
		if(__type == TYPE_COLOR_DATA)
		{
			return strToList(tmp[TYPE_COLOR_DATA]);
		}
		
		if(__type == TYPE_OBSTACLE_DATA)
		{
			return strToList(tmp[TYPE_OBSTACLE_DATA]);
		}
		
		return null;
		
	}
	
	private static List<string> strToList(string str)
	{
		List<string> tmpList = new List<string>();
		string[] _tmpStr = str.Split('^');
		for(int i = 0 ; i < _tmpStr.Length ; i ++)
		{
			tmpList.Add(_tmpStr[i]);
		}
		
		return tmpList;
	}
	
}
