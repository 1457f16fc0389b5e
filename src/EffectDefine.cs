/*
 * Holds names of visual effects as readonly strings, plus two timing floats that are static but
 * not readonly, so any code can change them for every later reader.
 */
using UnityEngine;

public class EffectDefine
{
	
	public readonly static string EFFECT_NAME_SCORE						= "e_score";
	
	public readonly static string EFFECT_MAGIC_BLOCK_FIRST_NAME			= "";
	
	
	public readonly static string EFFECT_SHUFFLE_NAME					= "effect_ingame_shuffle";
	public readonly static string BRINGDOWN_ABLEZONE_NAME				= "mc_bringdown_ablezone";
	
	public readonly static string MAGIC_BLOCK_V_EFFECT_NAME				= "EF_Linebomb_V";
	public readonly static string MAGIC_BLOCK_H_EFFECT_NAME				= "EF_Linebomb_H";
	public readonly static string MAGIC_BLOCK_L_EFFECT_NAME				= "EF_Linebomb_L";
	public readonly static string MAGIC_BLOCK_R_EFFECT_NAME				= "EF_Linebomb_R";
	public readonly static string MAGIC_BLOCK_WILD_CROSS_NAME			= "EF_Wildcross";
	public static float BLOCK_CAHGNE_TIME = 0.3f;
	public static float BLOCK_DROP_TIME = 0.1f;

}
