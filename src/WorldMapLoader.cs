using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps a band of stage segments loaded around a target zone and tracks the lowest and highest
/// stage index created so far.
/// </summary>
public class WorldMapLoader : MonoBehaviour {
	/// <summary>
	/// Starts high so the first created stage always lowers it.
	/// </summary>
	public int CurrentMinStage = 1000;// 하단 맵의 최하위 스테이지
	public int CurrentMaxStage;		// 상단 맵의 최하위 스테이지
	private int minStage = 1;

	public GameObject Panel_Stage;	// 스테이지가 들어가는 부모

	public KeyBoxManager _keyBoxManager;
	public LockedManager _lockedManager;
	
	public bool isLoading;
	
	bool isFirst = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ForceStart(LoadMapCompleteDelegate __loadMapCompleteDelegate)
	{
		int tmpLevelZone = DorteRia.Global.GlobalVariable.c_gv.levelZone;
		
		if( tmpLevelZone > GAME_DEFINE.MaxStage)
			tmpLevelZone = GAME_DEFINE.MaxStage;
		
		// 패킷에 받은 최고 맵존과 리소스상 맵존(SELECT_LEVEL)이 동일한 경우
		if (GAME_DEFINE.SELECT_LEVEL == DorteRia.Global.GlobalVariable.c_gv.myInfo.game_level-1 )
		{
			LoadMap( tmpLevelZone, __loadMapCompleteDelegate);	// 패킷에 받은 라벨을 최하단에 생성
		}
		else if ( GAME_DEFINE.SELECT_LEVEL == 0)
		{
			LoadMap( tmpLevelZone, __loadMapCompleteDelegate);
		}
		else
		{
			int tmpLevelZone2 = 0;
			
			if( GAME_DEFINE.SELECT_LEVEL <= 10 )
			{
				tmpLevelZone2 = 1;
			}
			else
			{
				// Zone 1 covers levels 1 to 10 and each later zone covers 15 levels, e.g. level 11
				// gives (0/15)+2 = 2, level 25 gives 2, level 26 gives 3.
				tmpLevelZone2 = ((GAME_DEFINE.SELECT_LEVEL - 10 - 1)/15 + 2);
			}
			
			// Clamped like the first branch so no stage past GAME_DEFINE.MaxStage is requested.
			if( tmpLevelZone2 > GAME_DEFINE.MaxStage)
				tmpLevelZone2 = GAME_DEFINE.MaxStage;
			
			Debug.Log("tmpLevelZone : " + tmpLevelZone2);
			Debug.Log("GAME_DEFINE.SELECT_LEVEL : " + GAME_DEFINE.SELECT_LEVEL);
			
			LoadMap(tmpLevelZone2, __loadMapCompleteDelegate);
		}
		
		
		return;
	}

	public void LoadMap(int stageNum, LoadMapCompleteDelegate __loadMapCompleteDelegate)
	{
		// Zone numbers start at 1; anything lower loads nothing and leaves isLoading and the
		// delegate unchanged.
		if(stageNum < 1) return;

		_loadMapCompleteDelegate = __loadMapCompleteDelegate;
		isLoading = true;
		if(isFirst)
		{
			isFirst = false;
		}
		else
		{
		}
				
		
		// Started by name, so the coroutine can also be stopped by that name.
		StartCoroutine("LoadMapCourotine", stageNum);
	}

	// 현재 스테이지 값이 top 스테이지 넘버보다 크면 위쪽을 체크하고 밑에 스테이지 생성
	// 현재 스테이지 값이 bot 스테이지 넘버보다 작으면 명쪽을 체크하고 위에 스테이지 생성
	// 해당 방식으로 하면 제일 위에 스테이지, 제일 아래 스테이지가 어떤게 생성되도 목표지점과의 관계성은 유지됨.
	IEnumerator LoadMapCourotine(int stageNum)
	{
		// 햔제 SELECT_LEVEL 이 12인 상황에서 제일 밑에 12번이 있으면 밑에 11,10 을 검색, 생성을 해야함
		CheckFindInsert(stageNum-2);
		// Loads two zones on each side of the target; ones outside 1..MaxStage are skipped inside
		// CheckFindInsert.
		CheckFindInsert(stageNum-1);
		CheckFindInsert(stageNum);
		CheckFindInsert(stageNum+1);
		CheckFindInsert(stageNum+2);
		
		// Runs in the same frame as the inserts, because the coroutine does not yield until the
		// end.
		if(_loadMapCompleteDelegate != null)
			_loadMapCompleteDelegate();
		
		isLoading = false;
		
		yield return null;
		
	}



	void CheckFindInsert(int stageNum)
	{

		if(stageNum >= minStage && stageNum <= GAME_DEFINE.MaxStage)
		{
			// The lookup matches the "(Clone)" suffix Unity adds to instantiated objects, so a
			// renamed instance would be loaded again.
			GameObject go = GameObject.Find("Stage_" + stageNum + "(Clone)");
			// 아무것도 없으면 새로 생성한다.
			if(go == null)
			{
				
				if(CurrentMinStage > stageNum)
					CurrentMinStage = stageNum;
				if(CurrentMaxStage < stageNum)
					CurrentMaxStage = stageNum;
				
				// 스테이지가 없다면 새로 instance 시키고 부모를 Panel_Stage로 설정해줌.
				GameObject stageInstance= Resources.Load("Lobby/Stage_" + stageNum ) as GameObject;

				stageInstance = Instantiate( stageInstance) as GameObject;
				// The parent is set first so that the position below is local to Panel_Stage.
				stageInstance.transform.parent = Panel_Stage.transform;				// 부모 붙이기를 먼저
				// Each segment is 960 units tall, stacked upward by stage number, e.g. stage 3
				// sits at y 1920 and z -0.03.
				stageInstance.transform.localPosition = new Vector3(0, (stageNum - 1) * 960, -((float)stageNum/100));
			}
		}
	}


	public delegate void LoadMapCompleteDelegate();
	public LoadMapCompleteDelegate _loadMapCompleteDelegate;
}
