/*
 * Runs the heart timer as the PresentHeartTime coroutine, which Init seeds from stored timestamps
 * and which then polls every 0.3 seconds. In normal mode it grants one heart per feedHeartTimeSec
 * elapsed since lastFeedTime, up to maxHeartCount, saves count and time through c_data, and shows
 * an MM:SS countdown; it ends once hearts are full or while unLimitedTime lies ahead. In unlimited
 * mode it counts down a day from lastFeedUnlimitTime, then turns the mode off and continues in
 * normal mode. OnEnable, OnDisable, setUnlimitHrart and UseHeart stop or restart the coroutine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeartManager : MonoBehaviour {
	
	
	
	/// <summary>
	/// Refill stops at this cap. Init sets it back to 5 each time the coroutine starts, so
	/// SetMaxHeartCount only lasts until then.
	/// </summary>
	int maxHeartCount = 5;
	/// <summary>
	/// Seconds of waiting per refilled heart (1200 = 20 minutes).
	/// </summary>
	int feedHeartTimeSec = 1200;
	/// <summary>
	/// Length of unlimited mode in seconds (86400 = 24 hours), counted from lastFeedUnlimitTime.
	/// </summary>
	int feedHeartUnlimiteTimeSec = 86400;
	
	
	/// <summary>
	/// Loop guard for PresentHeartTime; cleared before every StopCoroutine and set again before a
	/// restart.
	/// </summary>
	bool isLoop =true;

	public GameObject Label_HeartTime;
	public tk2dTextMesh Label_HeartCount;
	
	
	/// <summary>
	/// Seconds left until the next heart, recomputed on each normal-mode pass.
	/// </summary>
	public int RestTime;
	
	public GameObject ultimateLife;
	
	/// <summary>
	/// Start of the current refill period; the loop moves it forward by whole periods so partial
	/// progress is kept.
	/// </summary>
	DateTime lastFeedTime;
	
	DateTime lastFeedUnlimitTime;
	
	/// <summary>
	/// Compared with DateTime.UtcNow.Ticks, so it holds a UTC time in 100-nanosecond ticks. While
	/// now is before it, the display shows X and Unlimited and the loop ends.
	/// </summary>
	public long unLimitedTime;
	
	public bool isUnlimeted = false;

	public WSLobby _WSLobby;

	public void Start () {
	}
	
	/// <summary>
	/// Stops any running instance before starting, so only one loop runs per component; stopping by
	/// name matches the string-based StartCoroutine.
	/// </summary>
	public void OnEnable () {
		isLoop = false;
		StopCoroutine("PresentHeartTime");
		isLoop = true;
		StartCoroutine("PresentHeartTime");
	}
	
	public void OnDisable () {
		isLoop = false;
		StopCoroutine("PresentHeartTime");
	}
	
	/// <summary>
	/// Alternate label used instead of Label_HeartTime when APP_COUNTY is Kr, for the full-hearts
	/// and unlimited-ended message. It carries an EasyFontTextMesh rather than a tk2dTextMesh.
	/// </summary>
	public GameObject label_heatTime_kr;

	public void Update () {
		
	}
	
	/// <summary>
	/// Starts unlimited mode now: stores the UTC start time and the flag 1 through c_data, then
	/// restarts the coroutine so Init reloads both. Does nothing when Label_HeartTime is
	/// unassigned.
	/// </summary>
	public void setUnlimitHrart () {	
		
		if(Label_HeartTime != null){
			ultimateLife.SetActive (true);
			DorteRia.Global.GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART = true; 
			DateTime currentDate = DateTime.UtcNow;
			DorteRia.Data.c_data.SetLastUnlimitHeartTime(currentDate);
			DorteRia.Data.c_data.setUnlimited (1);
			isLoop = false;
			StopCoroutine("PresentHeartTime");
			isLoop = true;
			StartCoroutine("PresentHeartTime");
		}
		
	}
	
	/// <summary>
	/// Formats the remaining unlimited seconds: HH:MM when an hour or more is left, MM:SS
	/// otherwise. Example: 5025 gives 1 h 23 min 45 s, shown as 01:23; 754 gives 0 h 12 min 34 s,
	/// shown as 12:34.
	/// </summary>
	void unlimtTime (int time) {
		
		int tempHourse = time/60 / 60;
		int tempMinute = time/60 % 60;
		int tempSec = time % 60;
		
		string presentHours = string.Empty;
		string presentMinutes = string.Empty;
		
		
		if(tempHourse > 0)
		{
			
			if (tempHourse < 10) 
			{
				presentHours = "0" + tempHourse.ToString ();
			}
			else 
			{
				presentHours = tempHourse.ToString ();
			}
			if (tempMinute < 10) 
			{
				presentMinutes = "0" + tempMinute.ToString ();
			}
			else 
			{
				presentMinutes = tempMinute.ToString ();
			}
			
			if(Label_HeartTime != null){
				Label_HeartTime.GetComponent<tk2dTextMesh>().text = presentHours + ":" + presentMinutes;
			}
		}
		else
		{
			// In this branch presentHours holds minutes and presentMinutes holds seconds.
			if (tempMinute < 10) 
			{
				presentHours = "0" + tempMinute.ToString ();
			}
			else 
			{
				presentHours = tempMinute.ToString ();
			}
			if (tempSec < 10) 
			{
				presentMinutes = "0" + tempSec.ToString ();
			}
			else 
			{
				presentMinutes = tempSec.ToString ();
			}
			
			
			if(Label_HeartTime != null){
				
				if(Label_HeartTime.activeSelf == false){
					
					Label_HeartTime.SetActive(true);
					label_heatTime_kr.SetActive(false);
					
					
				}
				
				Label_HeartTime.GetComponent<tk2dTextMesh>().text = presentHours + ":" + presentMinutes;
			}
		}
	}
	
	IEnumerator PresentHeartTime () {
		Init ();
		if (Label_HeartCount !=  null)
		{
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString ();
		}

		while(isLoop)
		{
			
			if(isUnlimeted == true)	// 무제한
			{
				
				DateTime currentDate = DateTime.UtcNow;
				
				// Whole seconds since unlimited mode began. Dividing by 86400 gives 1 or more once
				// a full day has passed, and that ends the mode.
				int diffTimeSecond = (int)((currentDate.Ticks - lastFeedUnlimitTime.Ticks)/TimeSpan.TicksPerSecond);
				int UnlimiteLastTime = feedHeartUnlimiteTimeSec - diffTimeSecond;
				
				int addHeartCount = diffTimeSecond/feedHeartUnlimiteTimeSec;	
				
				// Runs before the end check, so on the pass that ends the mode the negative
				// remainder is written here and then overwritten in the same pass by the message
				// below.
				unlimtTime(UnlimiteLastTime);
				
				if(addHeartCount > 0)
				{
					isUnlimeted = false;
					DorteRia.Global.GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART = false;
					ultimateLife.SetActive (false);
					DorteRia.Data.c_data.setUnlimited (0);
					
					int insertCount = DorteRia.Data.c_data.GetHeartCount ();
					
					// Tops up the global count to 5 when the stored count is lower; a higher
					// stored count is left as is.
					if (insertCount < 5)
					{
						DorteRia.Global.GlobalVariable.c_gv.iLifeCnt = 5;
					}
					
					Label_HeartCount.text = DorteRia.Data.c_data.GetHeartCount ().ToString ();
					
					if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
					{
						
						Label_HeartTime.SetActive(false);

						label_heatTime_kr.SetActive(true);
						
						label_heatTime_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[1]["text"];
						
					}
					else if(Label_HeartTime != null){
						
						Label_HeartTime.SetActive(true);

						label_heatTime_kr.SetActive(false);

						Label_HeartTime.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[1]["text"];
					}
					
				}
			}
			else // 유제한
			{
				// Hearts already full: show the message text and end the coroutine, so no
				// countdown runs until it is started again.
				if (GetCurrentHeartCount() >= maxHeartCount)
				{
					if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
					{
						
						Label_HeartTime.SetActive(false);
						label_heatTime_kr.SetActive(true);
						
						label_heatTime_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[1]["text"];
						
					}
					else if(Label_HeartTime != null){
						
						Label_HeartTime.SetActive(true);

						label_heatTime_kr.SetActive(false);

						Label_HeartTime.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[1]["text"];
					}
					break;
				}
			
				DateTime currentDate = DateTime.UtcNow;
				
				if(currentDate.Ticks < unLimitedTime)
				{
					if(Label_HeartCount != null){
						Label_HeartCount.text = "X";
					}
						
					if(Label_HeartTime != null)
					{
						ultimateLife.SetActive (true);
						Label_HeartTime.GetComponent<tk2dTextMesh>().text = "Unlimited";
					}	
					break;
				}
				
				// Example: 2500 seconds since lastFeedTime at 1200 per heart gives 2 hearts and
				// RestTime 1200 - 100 = 1100.
				int diffTimeSecond = (int)((currentDate.Ticks - lastFeedTime.Ticks)/TimeSpan.TicksPerSecond);
				
				int addHeartCount = diffTimeSecond/feedHeartTimeSec;
				
				RestTime = feedHeartTimeSec - diffTimeSecond % feedHeartTimeSec;
				
				if(addHeartCount > 0)
				{
				
					// Moves the period start to now minus the time already spent in the current
					// period (100 seconds in the example), so that partial time is not lost.
					lastFeedTime = currentDate.AddSeconds ((double)(-(feedHeartTimeSec - RestTime)));
					
					DorteRia.Data.c_data.SetLastHeartTime (lastFeedTime);
					
					int insertCount = DorteRia.Data.c_data.GetHeartCount () + addHeartCount; 
					
					// Clamps the refilled total to maxHeartCount and swaps the countdown for the
					// full message.
					if(insertCount >= maxHeartCount)
					{
						if(DorteRia.Data.c_data.GetHeartCount ()<= maxHeartCount)
						{
							insertCount = maxHeartCount;
						}
						
						if(Label_HeartTime != null)
						{
							if(DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
							{
								
								Label_HeartTime.SetActive(false);
								label_heatTime_kr.SetActive(true);
								
								label_heatTime_kr.GetComponent<EasyFontTextMesh>().Text = s_XMLData.gameTextObj[1]["text"];
								
							}
							else if(Label_HeartTime != null){

								
								Label_HeartTime.SetActive(true);
								label_heatTime_kr.SetActive(false);
								
								Label_HeartTime.GetComponent<tk2dTextMesh>().text = s_XMLData.gameTextObj[1]["text"];
							}
						}
					}
					
					DorteRia.Data.c_data.saveLifeData (insertCount);
					
					if(Label_HeartCount != null){
						Label_HeartCount.text = DorteRia.Data.c_data.GetHeartCount().ToString ();
					}
				}
				
				// Also runs on the pass that reaches full; the next pass, 0.3 seconds later, hits
				// the full check and ends the loop.
				PresentTime(RestTime);
			}
			
			yield return new WaitForSeconds (0.3f);
		}
		
	}


	
	
	/// <summary>
	/// Shows restTime as MM:SS with minutes not wrapped at 60 (1100 gives 18:20). Publishes it to
	/// heartRestFullTime, and to heartRestOneTime only while iLifeCnt is 0, and forces the normal
	/// label visible and the Kr label hidden.
	/// </summary>
	void PresentTime (int restTime) {

		if(DorteRia.Global.GlobalVariable.c_gv.iLifeCnt == 0)
		{
			DorteRia.Global.GlobalVariable.c_gv.heartRestOneTime = restTime;
		}

		DorteRia.Global.GlobalVariable.c_gv.heartRestFullTime = restTime;
		
		int tempMinute = restTime/60;
		int tempSec = restTime%60;
		
		string presentMinutes = string.Empty;
		string presentSec = string.Empty;
		
		if (tempMinute < 10) {
			presentMinutes = "0" + tempMinute.ToString ();
		} else {
			presentMinutes = tempMinute.ToString ();
		}
		if (tempSec < 10) {
			presentSec = "0" + tempSec.ToString ();
		} else {
			presentSec = tempSec.ToString ();
		}


		if(Label_HeartTime != null){
			
			if(Label_HeartTime.activeSelf == false){
				
				Label_HeartTime.SetActive(true);
				label_heatTime_kr.SetActive(false);
				
				
			}
			
			if(label_heatTime_kr.activeSelf == true)
			{
				label_heatTime_kr.SetActive(false);
			}
			
			Label_HeartTime.GetComponent<tk2dTextMesh>().text = presentMinutes + ":" + presentSec;
		}

	}
	
	public void SetMaxHeartCount (int count) {
		maxHeartCount = count;
	}
	/// <summary>
	/// sec should be positive, since it is the divisor in the refill arithmetic; the new value
	/// applies from the next loop pass.
	/// </summary>
	public void SetFeedHeartTime (int sec) {
		feedHeartTimeSec = sec;
	}
	
	public void ViewHeartCount () {
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Data.c_data.GetHeartCount().ToString ();
		}
        
	}
	
	/// <summary>
	/// Adds a fixed number of hearts with no cap at maxHeartCount, like the other AddHeart methods,
	/// and leaves the coroutine alone; the label then shows c_gv.iLifeCnt.
	/// </summary>
	public void AddHeart_1 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 1;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null)
		{
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_5 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 5;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_10 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 10;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_20 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 20;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_7 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 7;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_13 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 13;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_25 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 25;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	public void AddHeart_3 () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount += 3;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	
	/// <summary>
	/// Raises the count to maxHeartCount only when below it; a larger count is saved unchanged.
	/// </summary>
	public void AddHeart_Full () {
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();

		if (currentHeartCount < maxHeartCount) {
			currentHeartCount = maxHeartCount;
		}

		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
		
	public void AddHeart () 
	{
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		currentHeartCount++;
		DorteRia.Data.c_data.saveLifeData (currentHeartCount);
		
		if(Label_HeartCount != null){
			Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
		}
	}
	
	/// <summary>
	/// Returns false and changes nothing when no hearts are left; otherwise it spends one and
	/// saves.
	/// </summary>
	public bool UseHeart () 
	{
		bool isSuccess = false;
		int currentHeartCount = DorteRia.Data.c_data.GetHeartCount();
		if (currentHeartCount <= 0) 
		{
			isSuccess = false;
		} 
		else 
		{
			currentHeartCount--;
			DorteRia.Data.c_data.saveLifeData (currentHeartCount);
			isSuccess = true;
			
			// Leaving full (5 to 4 with the default cap) starts a fresh refill period now, because
			// the loop ends while hearts are full and does not advance lastFeedTime then. The loop
			// is stopped here and not restarted, so the countdown resumes only when
			// PresentHeartTime starts again, as in OnEnable or setUnlimitHrart.
			if(currentHeartCount == (maxHeartCount - 1))
			{
				isLoop = false;
				StopCoroutine("PresentHeartTime");
				
				lastFeedTime = DateTime.UtcNow;
				DorteRia.Data.c_data.SetLastHeartTime(lastFeedTime);
			}
			
			if(Label_HeartCount != null){
				Label_HeartCount.text = DorteRia.Global.GlobalVariable.c_gv.iLifeCnt.ToString();
			}
		}
		return isSuccess;
	}
	
	public int GetCurrentHeartCount () {
		return DorteRia.Data.c_data.GetHeartCount();
	}
	
	public void CheckAndFeedHeartCount () {
		
	}
	
	/// <summary>
	/// Resets maxHeartCount, loads both timestamps and picks the mode from the stored flag. In
	/// unlimited mode the Unlimited text is replaced by the countdown on the first loop pass, which
	/// runs before the coroutine's first yield.
	/// </summary>
	void Init () {

		maxHeartCount = 5;
		lastFeedTime = DorteRia.Data.c_data.GetLastHeartTime();
		lastFeedUnlimitTime = DorteRia.Data.c_data.GetLastUnlimitHeartTime();
		if(DorteRia.Data.c_data.isUnlimited() == 0)
		{
			isUnlimeted = false;
			ultimateLife.SetActive (false);
			DorteRia.Global.GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART = false; 
		}
		else
		{
			isUnlimeted = true;
			ultimateLife.SetActive (true);

			if(Label_HeartTime.activeSelf == false){
			
				Label_HeartTime.SetActive(true);
				label_heatTime_kr.SetActive(false);
			
			
			}

			Label_HeartTime.GetComponent<tk2dTextMesh>().text = "Unlimited";
			DorteRia.Global.GlobalVariable.c_gv.ONEDAY_UNLIMITE_HEART = true; 
		}
	}
}
