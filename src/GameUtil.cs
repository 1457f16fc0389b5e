/*
 * Static game-rule queries and item hooks: each query shown returns false, and the effect and
 * alarm methods change no state.
 */
using UnityEngine;

public class GameUtil:MonoBehaviour
{
 
	public static bool CheckMissonClear( )
	{
		bool wl_is_finale  =    false;
		if(wl_is_finale == false )
			return false;
		
		return false;
	}
	
	private static void finaleRun(){
		
	}

	
	private static bool finaleAble(){
		return false;
	}
	
	public static bool CheckItemUseing()
	{
		return false;
	}
	
	public static void ItemEffectRun(BlockData __block)
	{

		bool bItem = true;
	
	}

	public static void ItemEffectRun2(BlockData __block)
	{

	}


	public static void CheckAlarmExpose()
	{
		
		
	}
}
