/*
 * Connects Unity script calls to Java objects on Android. Awake reads the hosting activity from
 * UnityPlayer, takes a game-service manager object from a field of that activity, loads a static
 * utility class, and builds the stage achievement table. All of these are static fields shared by
 * every instance, so the static Google Play methods work only after some instance's Awake has run.
 * IsGooglePlayLogin is set by the login callback or by a connection check, and it decides whether
 * scores are submitted.
 */
using UnityEngine;

public class DorteRiaAndroidManager : MonoBehaviour {
	/*
	 * Google Game Service Manager
	 */
	static AndroidJavaObject mGoogleGameServiceManager;
	
	// Create DorteRia Android facade class.
	static AndroidJavaClass  mDorteRiaAndroidUtils;
	
	// Create android activity class.
	static AndroidJavaObject curActivity;

	// GooglePlay login has complete.
	public static bool IsGooglePlayLogin;
	/// <summary>
	/// Stage achievement IDs for stages 1 to 45. Awake copies them in order into ACH_STAGE_CLEAR,
	/// so stage N sits at index N-1.
	/// </summary>
	public readonly static string ACH_STAGE_1_CLEAR = "YOUR_ACH_STAGE_1_CLEAR_ID";
	public readonly static string ACH_STAGE_2_CLEAR = "YOUR_ACH_STAGE_2_CLEAR_ID";
	public readonly static string ACH_STAGE_3_CLEAR = "YOUR_ACH_STAGE_3_CLEAR_ID";
	public readonly static string ACH_STAGE_4_CLEAR = "YOUR_ACH_STAGE_4_CLEAR_ID";
	public readonly static string ACH_STAGE_5_CLEAR = "YOUR_ACH_STAGE_5_CLEAR_ID";
	public readonly static string ACH_STAGE_6_CLEAR = "YOUR_ACH_STAGE_6_CLEAR_ID";
	public readonly static string ACH_STAGE_7_CLEAR = "YOUR_ACH_STAGE_7_CLEAR_ID";
	public readonly static string ACH_STAGE_8_CLEAR = "YOUR_ACH_STAGE_8_CLEAR_ID";
	public readonly static string ACH_STAGE_9_CLEAR = "YOUR_ACH_STAGE_9_CLEAR_ID";
	public readonly static string ACH_STAGE_10_CLEAR = "YOUR_ACH_STAGE_10_CLEAR_ID";
	public readonly static string ACH_STAGE_11_CLEAR = "YOUR_ACH_STAGE_11_CLEAR_ID";
	public readonly static string ACH_STAGE_12_CLEAR = "YOUR_ACH_STAGE_12_CLEAR_ID";
	public readonly static string ACH_STAGE_13_CLEAR = "YOUR_ACH_STAGE_13_CLEAR_ID";
	public readonly static string ACH_STAGE_14_CLEAR = "YOUR_ACH_STAGE_14_CLEAR_ID";
	public readonly static string ACH_STAGE_15_CLEAR = "YOUR_ACH_STAGE_15_CLEAR_ID";
	public readonly static string ACH_STAGE_16_CLEAR = "YOUR_ACH_STAGE_16_CLEAR_ID";
	public readonly static string ACH_STAGE_17_CLEAR = "YOUR_ACH_STAGE_17_CLEAR_ID";
	public readonly static string ACH_STAGE_18_CLEAR = "YOUR_ACH_STAGE_18_CLEAR_ID";
	public readonly static string ACH_STAGE_19_CLEAR = "YOUR_ACH_STAGE_19_CLEAR_ID";
	public readonly static string ACH_STAGE_20_CLEAR = "YOUR_ACH_STAGE_20_CLEAR_ID";
	public readonly static string ACH_STAGE_21_CLEAR = "YOUR_ACH_STAGE_21_CLEAR_ID";
	public readonly static string ACH_STAGE_22_CLEAR = "YOUR_ACH_STAGE_22_CLEAR_ID";
	public readonly static string ACH_STAGE_23_CLEAR = "YOUR_ACH_STAGE_23_CLEAR_ID";
	public readonly static string ACH_STAGE_24_CLEAR = "YOUR_ACH_STAGE_24_CLEAR_ID";
	public readonly static string ACH_STAGE_25_CLEAR = "YOUR_ACH_STAGE_25_CLEAR_ID";
	public readonly static string ACH_STAGE_26_CLEAR = "YOUR_ACH_STAGE_26_CLEAR_ID";
	public readonly static string ACH_STAGE_27_CLEAR = "YOUR_ACH_STAGE_27_CLEAR_ID";
	public readonly static string ACH_STAGE_28_CLEAR = "YOUR_ACH_STAGE_28_CLEAR_ID";
	public readonly static string ACH_STAGE_29_CLEAR = "YOUR_ACH_STAGE_29_CLEAR_ID";
	public readonly static string ACH_STAGE_30_CLEAR = "YOUR_ACH_STAGE_30_CLEAR_ID";
	public readonly static string ACH_STAGE_31_CLEAR = "YOUR_ACH_STAGE_31_CLEAR_ID";
	public readonly static string ACH_STAGE_32_CLEAR = "YOUR_ACH_STAGE_32_CLEAR_ID";
	public readonly static string ACH_STAGE_33_CLEAR = "YOUR_ACH_STAGE_33_CLEAR_ID";
	public readonly static string ACH_STAGE_34_CLEAR = "YOUR_ACH_STAGE_34_CLEAR_ID";
	public readonly static string ACH_STAGE_35_CLEAR = "YOUR_ACH_STAGE_35_CLEAR_ID";
	public readonly static string ACH_STAGE_36_CLEAR = "YOUR_ACH_STAGE_36_CLEAR_ID";
	public readonly static string ACH_STAGE_37_CLEAR = "YOUR_ACH_STAGE_37_CLEAR_ID";
	public readonly static string ACH_STAGE_38_CLEAR = "YOUR_ACH_STAGE_38_CLEAR_ID";
	public readonly static string ACH_STAGE_39_CLEAR = "YOUR_ACH_STAGE_39_CLEAR_ID";
	public readonly static string ACH_STAGE_40_CLEAR = "YOUR_ACH_STAGE_40_CLEAR_ID";
	public readonly static string ACH_STAGE_41_CLEAR = "YOUR_ACH_STAGE_41_CLEAR_ID";
	public readonly static string ACH_STAGE_42_CLEAR = "YOUR_ACH_STAGE_42_CLEAR_ID";
	public readonly static string ACH_STAGE_43_CLEAR = "YOUR_ACH_STAGE_43_CLEAR_ID";
	public readonly static string ACH_STAGE_44_CLEAR = "YOUR_ACH_STAGE_44_CLEAR_ID";
	public readonly static string ACH_STAGE_45_CLEAR = "YOUR_ACH_STAGE_45_CLEAR_ID";
	/// <summary>
	/// Leaderboard ID passed to the connection check, the leaderboard display and score submission.
	/// </summary>
	public readonly static string LEAD_STARS = "YOUR_LEADERBOARD_STARS_ID";
	/// <summary>
	/// Null until Awake fills it, so achievement unlocks must wait for Awake.
	/// </summary>
	private static string[] ACH_STAGE_CLEAR;
	void Awake(){
		// currentActivity is the Android activity hosting the player. The manager is read from one
		// of its fields, so that activity must declare a field with this exact name.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		mGoogleGameServiceManager = curActivity.Get<AndroidJavaObject>("mGoogleGameServiceManager");
		mDorteRiaAndroidUtils = new AndroidJavaClass("com.dorteria.common.DorteRiaAndroidUtils");
		ACH_STAGE_CLEAR = new string[]{ACH_STAGE_1_CLEAR, ACH_STAGE_2_CLEAR, ACH_STAGE_3_CLEAR, ACH_STAGE_4_CLEAR, ACH_STAGE_5_CLEAR, ACH_STAGE_6_CLEAR, ACH_STAGE_7_CLEAR, ACH_STAGE_8_CLEAR, ACH_STAGE_9_CLEAR, ACH_STAGE_10_CLEAR,
			ACH_STAGE_11_CLEAR, ACH_STAGE_12_CLEAR, ACH_STAGE_13_CLEAR, ACH_STAGE_14_CLEAR, ACH_STAGE_15_CLEAR, ACH_STAGE_16_CLEAR, ACH_STAGE_17_CLEAR, ACH_STAGE_18_CLEAR, ACH_STAGE_19_CLEAR, ACH_STAGE_20_CLEAR,
			ACH_STAGE_21_CLEAR, ACH_STAGE_22_CLEAR, ACH_STAGE_23_CLEAR, ACH_STAGE_24_CLEAR, ACH_STAGE_25_CLEAR, ACH_STAGE_26_CLEAR, ACH_STAGE_27_CLEAR, ACH_STAGE_28_CLEAR, ACH_STAGE_29_CLEAR, ACH_STAGE_30_CLEAR,
				ACH_STAGE_31_CLEAR, ACH_STAGE_32_CLEAR, ACH_STAGE_33_CLEAR, ACH_STAGE_34_CLEAR, ACH_STAGE_35_CLEAR, ACH_STAGE_36_CLEAR, ACH_STAGE_37_CLEAR, ACH_STAGE_38_CLEAR, ACH_STAGE_39_CLEAR, ACH_STAGE_40_CLEAR,
				ACH_STAGE_41_CLEAR, ACH_STAGE_42_CLEAR, ACH_STAGE_43_CLEAR, ACH_STAGE_44_CLEAR, ACH_STAGE_45_CLEAR};
		
		// Resets to false on every Awake. Only OnLoginComplete or a true result from
		// CheckIsConnect sets it back to true.
		IsGooglePlayLogin = false;

	}
	
	void Start () {
	
	}
	
	void Update () {
	}
	
	public long GetFreeDiskspace(){
		// Off Android the method returns long.MaxValue, so any check of a required size against
		// the result passes there.
		long freeDiskspace = long.MaxValue;

		if(Application.platform == RuntimePlatform.Android){
			freeDiskspace = mDorteRiaAndroidUtils.CallStatic<long>("GetFreeDiskspace");
		}

		return	freeDiskspace;
	}
	
	#region GooglePlay
	
	public static void GooglePlay_Connect(){
		// Connecting does not touch the login flag. A successful login is reported later through
		// OnLoginComplete or a CheckIsConnect call.
		mGoogleGameServiceManager.Call("Connect");
	}
	
	public static bool GooglePlay_CheckIsConnect(){
		bool result = false;
		
		// The Java reply overwrites IsGooglePlayLogin, so a false reply also clears a login that
		// the callback set earlier.
		result = mGoogleGameServiceManager.Call<bool>("CheckIsConnect", LEAD_STARS);
		
		IsGooglePlayLogin = result;

		return result;
	}
	
	public static void GooglePlay_ReConnect()
	{
		mGoogleGameServiceManager.Call("ReConnect");
	}
	
	public static void GooglePlay_Disconnect()
	{
		// The flag is cleared before the Java call, so SumitScore stops submitting from this point
		// on.
		IsGooglePlayLogin = false;
		
		mGoogleGameServiceManager.Call("Disconnect");
	}
	
	public static void GooglePlay_ShowLeaderboard(){
		mGoogleGameServiceManager.Call("ShowLeaderboard",LEAD_STARS);
		
	}
			
	public static void GooglePlay_SumitScore(long score){

		// While the flag is false, scores are dropped without error and not kept for later.
		if (IsGooglePlayLogin){
			mGoogleGameServiceManager.Call("SumitScore", LEAD_STARS, score);
		}
	}
	
	public static void GooglePlay_AchievementsUnlock(int AchievementID){
		// IDs are 1-based: ID 1 reads index 0 and ID 45 reads index 44. IDs above 45 return
		// quietly. Nothing checks the lower bound, so 0 would index -1 and throw
		// IndexOutOfRangeException; callers must pass 1 or more.
		if(AchievementID > 45) return;
		mGoogleGameServiceManager.Call("AchievementsUnlock", ACH_STAGE_CLEAR[AchievementID-1]);
	}
	
	public static void GooglePlay_ShowAchievements(){
		mGoogleGameServiceManager.Call("ShowAchievements");
	}
	
	/// <summary>
	/// Instance method taking one string. It marks the player as logged in, logs the account name
	/// and stores a preference flag.
	/// </summary>
	public void GooglePlay_OnLoginComplete(string accountName){
		IsGooglePlayLogin = true;
		Debug.Log("GooglePlay_OnLoginComplete : " + accountName);
		
		// Convert.ToInt32(true) is 1, so "GooglePlayAlwaysLogin" is stored as 1; this class never
		// reads it back.
		PlayerPrefs.SetInt("GooglePlayAlwaysLogin", System.Convert.ToInt32(true));
	}
	
	#endregion	
}
