/*
 * Runs the stage's top HUD by reading the mission type, mission count, star thresholds and collect
 * data from GameModel. It shows only the panel for that mission, then updates counters, check
 * icons, the star gauge and GameManager progress fields each time its public methods are called.
 * The constructor looks up every scene object by name before init and settingStarPosition hide any
 * of them, because GameObject.Find returns only active objects; hidden check icons and stars are
 * later shown again through the stored references. Score progress enters through rotateScoreBar,
 * tile and bringdown progress through MissionTextCheck, and block, obstacle and combine hits
 * through CollectMissionCheck. CollectMissionCheck counts down either the per-entry GoalCount
 * array (collect mode) or the single _missionCount (boss mode). Feedback runs through HOTween
 * tweens whose OnComplete callbacks destroy temporary objects and reveal stars or icons.
 */
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;

public class TopUI {

	/// <summary>
	/// Mission kind copied from GameModel.mission; init, rotateScoreBar, MissionTextCheck and
	/// CollectMissionCheck all branch by comparing it with the GameDefine.MISSION_TYPE_* constants.
	/// </summary>
	private int _missionType;
	/// <summary>
	/// Remaining target count. Tile and bringdown missions count it down in MissionTextCheck and
	/// boss missions in CollectMissionCheck; checkMission reports the mission done once it is zero
	/// or below.
	/// </summary>
	private int _missionCount;
	/// <summary>
	/// Score thresholds for one, two and three stars. rotateScoreBar maps the score onto the gauge
	/// between them, and the score mission label shows the first one as its target.
	/// </summary>
	private int _star_point_1;
	private int _star_point_2;
	private int _star_point_3;

	/// <summary>
	/// Read by the constructor and by init for the stage settings; MissionTextCheck reaches the
	/// original mission_count through _gameManager._gameModel instead.
	/// </summary>
	private GameModel _gameModel;

	/// <summary>
	/// Used only by bossTargetAnimation, where Next(0, 2) yields 0 or 1 to choose between two hit
	/// sounds.
	/// </summary>
	private System.Random rNum = new System.Random();

	// 미션용 오브젝트들 가져오기
	private GameObject ScoreMissionObj;
	/// <summary>
	/// All six mission panels are found here while still active; init then deactivates every panel
	/// except the one for the current mission type.
	/// </summary>
	private GameObject TileMissionObj;
	private GameObject BingDownMissionObj;
	private GameObject CollectMissionObj;
	private GameObject SplashMissionObj;
    private GameObject BossMissionObj;
    /// <summary>
    /// Two boss images that take turns: bossTargetAnimation shows BossMissionImgObj_1 during a hit,
    /// and BossEnd switches back while the boss count is above zero.
    /// </summary>
    private GameObject BossMissionImgObj;
    private GameObject BossMissionImgObj_1;
    /// <summary>
    /// Boss health gauge, a UI Image whose fillAmount starts at 0.75 and falls toward 0 as the boss
    /// count drops.
    /// </summary>
    private GameObject BossGuage;

    /// <summary>
    /// Counter labels. Score, tile, bringdown, splash and boss modes use only missionCountObj,
    /// while collect mode uses one label per goal entry, in the same order as GoalCount.
    /// </summary>
    private GameObject missionCountObj;
    private GameObject missionCountObj1;
    private GameObject missionCountObj2;
    private GameObject missionCountObj3;
    
    /// <summary>
    /// Block icon for each goal entry; addFlyCollectBlock also uses these as the world positions
    /// its flying sprites move to.
    /// </summary>
    private GameObject missionImgObj;
    private GameObject missionImgObj1;
    private GameObject missionImgObj2;
    private GameObject missionImgObj3;

    /// <summary>
    /// Frame_Object1 to Frame_Object4. Collect mode spreads out the frames it keeps, and boss mode
    /// keeps only the frame whose number equals the entry count.
    /// </summary>
    private GameObject missionObj;
    private GameObject missionObj1;
    private GameObject missionObj2;
    private GameObject missionObj3;

	/// <summary>
	/// Star icons, hidden by settingStarPosition right after construction and shown one by one by
	/// star1Complete, star2Complete and star3Complete.
	/// </summary>
	private GameObject star_1;
	private GameObject star_2;
	private GameObject star_3;

	/// <summary>
	/// Parallel arrays built from collect_data: key holds each entry's block code and GoalCount its
	/// remaining count, while collectLen is the number of entries. GoalCount is created only in
	/// collect mode, so it stays null for every other mission type.
	/// </summary>
	private string[] key;
	private int[] GoalCount;
	private int collectLen;


	//스코어바 기울일 스코어바 오브젝트
	private GameObject scoreBarObj;

	// 게임 매니져
	private GameManager _gameManager;

	// 미션 확인용 [V]
	private GameObject CheckMissionObj1;
	/// <summary>
	/// Each check icon is found and then hidden in init, so the later SetActive(true) calls must go
	/// through these fields; a second Find would no longer see the inactive object.
	/// </summary>
	private GameObject CheckMissionObj2;
	private GameObject CheckMissionObj3;
	private GameObject CheckMissionObj4;

	//별 꽃히는 이펙트 한번만 나오게 하기위한 bool 변수
	private bool isStar1 = false;
	/// <summary>
	/// Set in rotateScoreBar before the effect tween starts, so a later call during the 0.767
	/// second tween cannot start a second effect or sound for the same star; init resets them.
	/// </summary>
	private bool isStar2 = false;
	private bool isStar3 = false;

	/// <summary>
	/// totalCollect is the sum of every GoalCount parsed in init. nowCollect counts the hits
	/// CollectMissionCheck recorded while their entry still had count left, and their ratio feeds
	/// collectGoalCount and goal_rate.
	/// </summary>
	private int totalCollect;
	private int nowCollect;

    /// <summary>
    /// Boss count at the start; CollectMissionCheck divides the current count by it for both the
    /// gauge fill and goal_rate.
    /// </summary>
    private int totalBossCont;

	/// <summary>
	/// The order matters here. Panels and the score bar are found first, then the model values are
	/// copied and the stars found, and only then do init and settingStarPosition deactivate
	/// objects. Every named object must exist and be active at this point: Find returns null
	/// otherwise, and the later SetActive or GetComponent call throws NullReferenceException.
	/// </summary>
	public TopUI(GameModel __gameModel, GameManager __gameManager){

        ScoreMissionObj = GameObject.Find("Stage_Object_Score");
        TileMissionObj = GameObject.Find("Stage_Object_Tile");
        BingDownMissionObj = GameObject.Find("Stage_Object_BringDown");
        CollectMissionObj = GameObject.Find("Stage_Object_Block");
        SplashMissionObj = GameObject.Find("Stage_Object_Splash");
        BossMissionObj = GameObject.Find("Stage_Object_Boss");
        
        BossMissionImgObj = GameObject.Find("Bg_Boss");
        BossMissionImgObj_1 = GameObject.Find("Bg_Boss_2");

		//스코어바 오브젝트 가져오기
		scoreBarObj = GameObject.Find ("Gauge_Star");
        
        _gameManager = __gameManager;
        _gameModel = __gameModel;

        
		this._missionType = _gameModel.mission;
		this._missionCount = _gameModel.mission_count;
		this._star_point_1 = _gameModel.star_point_1;
		this._star_point_2 = _gameModel.star_point_2;
		this._star_point_3 = _gameModel.star_point_3;

		//별 가져오기.
		star_1 = GameObject.Find ("Icon_Star_tp1");
		star_2 = GameObject.Find ("Icon_Star_tp2");
		star_3 = GameObject.Find ("Icon_Star_tp3");

		init ();
		settingStarPosition ();
	}

	// 필요한 미션들만 보이게.
	private void init(){

		// Clears counters and star flags, then runs the block whose constant equals _missionType.
		// Each block hides the other panels first and only then looks up labels and icons, so
		// those lookups search the one panel that is still active.
		totalCollect = 0;
		nowCollect = 0;

		isStar1 = false;
		isStar2 = false;
		isStar3 = false;

		scoreBarObj.transform.Rotate (0f, 0f, 0f);

		//score Mission
		if (_missionType == GameDefine.MISSION_TYPE_SCORE) {
			TileMissionObj.SetActive (false);
            BingDownMissionObj.SetActive (false);
            CollectMissionObj.SetActive (false);
            SplashMissionObj.SetActive (false);
            BossMissionObj.SetActive (false);
            
            // The label starts as "0 / " plus the first star threshold passed through
            // c_util.SetCommaText; rotateScoreBar later replaces the 0 with the live score.
            missionCountObj = GameObject.Find("Num_Score_s");

			// Looked up before being hidden, because GameObject.Find cannot find it after
			// SetActive(false); checkMission-driven code reveals it later through this field.
			CheckMissionObj1 = GameObject.Find ("Icon_Complete_score");
			CheckMissionObj1.SetActive (false);

			missionCountObj.GetComponent <tk2dTextMesh>().text =  "0 / " +DorteRia.Util.c_util.SetCommaText(_star_point_1);
		}

		//tile Mission
		if (_missionType == GameDefine.MISSION_TYPE_TILE) {
			ScoreMissionObj.SetActive (false);
            BingDownMissionObj.SetActive (false);
            CollectMissionObj.SetActive (false);
            SplashMissionObj.SetActive (false);
            BossMissionObj.SetActive (false);
            
            missionCountObj = GameObject.Find("Num_Bringdown");

			CheckMissionObj1 = GameObject.Find ("Icon_Complete_tile");
			CheckMissionObj1.SetActive (false);

			// The label shows the remaining count after "X ", for example "X 12" when
			// mission_count is 12; MissionTextCheck rewrites it in the same format.
			missionCountObj.GetComponent <tk2dTextMesh>().text = "X " +_missionCount.ToString ();
		}

		//Bringdown Mission
		if (_missionType == GameDefine.MISSION_TYPE_BRINGDOWN) {
			ScoreMissionObj.SetActive (false);
            TileMissionObj.SetActive (false);
            CollectMissionObj.SetActive (false);
            SplashMissionObj.SetActive (false);
            BossMissionObj.SetActive (false);
            
            missionCountObj = GameObject.Find("Num_Bringdown");

			GameObject ImgObj = GameObject.Find ("Icon_Bringdown_br");
            // The bringdown icon gets sprite "B08" here; duckComplete later finds this same object
            // by name to place its light effect.
            ImgObj.GetComponent <tk2dSprite>().SetSprite("B08");

			CheckMissionObj1 = GameObject.Find ("Icon_Complete_bringdown");
			CheckMissionObj1.SetActive (false);

			// Same "X n" format as the tile mission, but in this mode MissionTextCheck updates the
			// label only after a 1.5 second delay.
			missionCountObj.GetComponent <tk2dTextMesh>().text = "X " +_missionCount.ToString ();
		}

		//Splash Mission
		if (_missionType == GameDefine.MISSION_TYPE_SPLASH) {
			ScoreMissionObj.SetActive (false);
            TileMissionObj.SetActive (false);
            CollectMissionObj.SetActive (false);
            BingDownMissionObj.SetActive (false);
            BossMissionObj.SetActive (false);
            
            missionCountObj = GameObject.Find("Num_Splash");

			CheckMissionObj1 = GameObject.Find ("Icon_Complete_Splash");
			CheckMissionObj1.SetActive (false);

			// The splash label also uses the "X n" format; the later countdown goes through the
			// shared non-bringdown branch of MissionTextCheck.
			missionCountObj.GetComponent <tk2dTextMesh>().text = "X " +_missionCount.ToString ();
		}

        //Boss Mission
        if (_missionType == GameDefine.MISSION_TYPE_BOSS)
        {
            ScoreMissionObj.SetActive(false);
            TileMissionObj.SetActive(false);
            CollectMissionObj.SetActive(false);
            BingDownMissionObj.SetActive(false);
            SplashMissionObj.SetActive(false);

            // Starts on the normal boss image; bossTargetAnimation and BossEnd swap between the
            // two images on each hit.
            BossMissionImgObj.SetActive(true);
            BossMissionImgObj_1.SetActive(false);

            missionObj = GameObject.Find("Frame_Object1");
            missionObj1 = GameObject.Find("Frame_Object2");
            missionObj2 = GameObject.Find("Frame_Object3");
            missionObj3 = GameObject.Find("Frame_Object4");

            BossGuage = GameObject.Find("Gauge_Boss");
            // A full gauge is 0.75, not 1. The starting colour is (25, 173, 0)/255, while
            // CollectMissionCheck's formula at a full count gives a green channel of 1.0 instead
            // of 173/255.
            BossGuage.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.75f;
            BossGuage.GetComponent<UnityEngine.UI.Image>().color = new Color((float)25/255, 173f/255, (float)0/255);

            missionCountObj = GameObject.Find("Boss_Number");

            missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

            //미션타입 스트링값 예)r07:50^b07:50 형태 or 미션타입이 트리플이 아닐경우 r07:50
            string[] misson = _gameModel.collect_data.Split('^');
            collectLen = misson.Length;
            key = new string[collectLen];
            // The starting count is saved so CollectMissionCheck can turn the current count into a
            // fraction for the gauge and goal_rate.
            totalBossCont = _missionCount;
            
                        
            for (int i = 0; i < collectLen; i++)
            {
                string[] store = misson[i].Split(':');
                if (misson[0] != string.Empty)
                {
                    //각각 블럭의 타입이 들어감. ex) r07
                    key[i] = store[0];
                }
            }
            
            //미션블럭이 하나인경우 어떤 미션블럭인지
            if (collectLen == 1)
            {
                // One entry keeps Frame_Object1. Likewise two entries keep only Frame_Object2,
                // three only Frame_Object3 and four only Frame_Object4, and the icons are always
                // Object1_Block1 to Object1_Block4 in entry order.
                missionObj1.SetActive(false);
                missionObj2.SetActive(false);
                missionObj3.SetActive(false);
                Debug.Log("key[i] : "+ key[0]);
                missionImgObj = GameObject.Find("Object1_Block1");
                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
            }
            else if (collectLen == 2)
            {
                // Two entries: Frame_Object2 stays visible, and icons 1 and 2 get the first two
                // block codes.
                missionObj.SetActive(false);
                missionObj2.SetActive(false);
                missionObj3.SetActive(false);

                missionImgObj = GameObject.Find("Object1_Block1");
                missionImgObj1 = GameObject.Find("Object1_Block2");

                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);

            }
            else if (collectLen == 3)
            {
                // Three entries: Frame_Object3 stays visible.
                missionObj1.SetActive(false);
                missionObj.SetActive(false);
                missionObj3.SetActive(false);

                missionImgObj = GameObject.Find("Object1_Block1");
                missionImgObj1 = GameObject.Find("Object1_Block2");
                missionImgObj2 = GameObject.Find("Object1_Block3");

                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);
                missionImgObj2.GetComponent<tk2dSprite>().SetSprite(key[2]);

            }
            else if (collectLen == 4)
            {
                // Four entries: Frame_Object4 stays visible; a collectLen above 4 matches no
                // branch and leaves every frame as it was.
                missionObj1.SetActive(false);
                missionObj2.SetActive(false);
                missionObj.SetActive(false);

                missionImgObj = GameObject.Find("Object1_Block1");
                missionImgObj1 = GameObject.Find("Object1_Block2");
                missionImgObj2 = GameObject.Find("Object1_Block3");
                missionImgObj3 = GameObject.Find("Object1_Block4");

                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);
                missionImgObj2.GetComponent<tk2dSprite>().SetSprite(key[2]);
                missionImgObj3.GetComponent<tk2dSprite>().SetSprite(key[3]);
            }

        }

        //collect Mission elSE
        if (_missionType == GameDefine.MISSION_TYPE_COLLECT)
        {
            ScoreMissionObj.SetActive(false);
            TileMissionObj.SetActive(false);
            BingDownMissionObj.SetActive(false);
            SplashMissionObj.SetActive(false);
            BossMissionObj.SetActive(false);

            // In collect mode the four frames, icons and count labels are all found before any of
            // them is hidden, so every entry slot has a reference.
            missionObj = GameObject.Find("Frame_Object1");
            missionObj1 = GameObject.Find("Frame_Object2");
            missionObj2 = GameObject.Find("Frame_Object3");
            missionObj3 = GameObject.Find("Frame_Object4");

            missionImgObj = GameObject.Find("Object1_Block");
            missionImgObj1 = GameObject.Find("Object2_Block");
            missionImgObj2 = GameObject.Find("Object3_Block");
            missionImgObj3 = GameObject.Find("Object4_Block");

            missionCountObj = GameObject.Find("Object1_Block_Num");
            missionCountObj1 = GameObject.Find("Object2_Block_Num");
            missionCountObj2 = GameObject.Find("Object3_Block_Num");
            missionCountObj3 = GameObject.Find("Object4_Block_Num");


            //미션타입 스트링값 예)r07:50^b07:50 형태 or 미션타입이 트리플이 아닐경우 r07:50
            string[] misson = _gameModel.collect_data.Split('^');
            collectLen = misson.Length;
            key = new string[collectLen];
            GoalCount = new int[collectLen];

            for (int i = 0; i < collectLen; i++)
            {
                // Split(':') turns "r07:50" into ["r07", "50"]. An entry without ':' yields a
                // single element, so store[1] throws IndexOutOfRangeException, and int.Parse
                // throws FormatException on a count that is not numeric.
                string[] store = misson[i].Split(':');
                if (misson[0] != string.Empty)
                {
                    //각각 블럭의 타입이 들어감. ex) r07
                    key[i] = store[0];
                    //각각의 블락의 카운터 수 ex) 50
                    GoalCount[i] = int.Parse(store[1]);
                    // Running total of all goals; in the example above it reaches 50 + 50 = 100,
                    // the denominator for collect progress.
                    totalCollect += GoalCount[i];
                }
            }

            //미션블럭이 하나인경우 어떤 미션블럭인지
            if (collectLen == 1)
            {
                missionObj1.SetActive(false);
                missionObj2.SetActive(false);
                missionObj3.SetActive(false);
                // Kept frames are placed 80 units apart with their midpoint at x = 60: one frame
                // at 60, two at 20 and 100, three at -20, 60 and 140, four at -60, 20, 100 and
                // 180. Only x changes; y and z are kept.
                missionObj.transform.localPosition = new Vector3(60f, missionObj.transform.localPosition.y, missionObj.transform.localPosition.z);
                CheckMissionObj1 = GameObject.Find("Icon_Complete_block1");
                CheckMissionObj1.SetActive(false);


                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                // The count label starts at the full goal for the entry, and CollectMissionCheck
                // rewrites it after every hit.
                missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
            }
            else if (collectLen == 2)
            {
                missionObj2.SetActive(false);
                missionObj3.SetActive(false);
                // Two frames at 20 and 100, with check icons 1 and 2 found and hidden so they can
                // be revealed per entry.
                missionObj.transform.localPosition = new Vector3(20f, missionObj.transform.localPosition.y, missionObj.transform.localPosition.z);
                missionObj1.transform.localPosition = new Vector3(100f, missionObj1.transform.localPosition.y, missionObj1.transform.localPosition.z);
                CheckMissionObj1 = GameObject.Find("Icon_Complete_block1");
                CheckMissionObj1.SetActive(false);
                CheckMissionObj2 = GameObject.Find("Icon_Complete_block2");
                CheckMissionObj2.SetActive(false);


                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);
                missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();
            }
            else if (collectLen == 3)
            {
                missionObj3.SetActive(false);
                // Three frames at -20, 60 and 140; the fourth frame is hidden.
                missionObj.transform.localPosition = new Vector3(-20f, missionObj.transform.localPosition.y, missionObj.transform.localPosition.z);
                missionObj1.transform.localPosition = new Vector3(60f, missionObj1.transform.localPosition.y, missionObj1.transform.localPosition.z);
                missionObj2.transform.localPosition = new Vector3(140f, missionObj2.transform.localPosition.y, missionObj2.transform.localPosition.z);
                CheckMissionObj1 = GameObject.Find("Icon_Complete_block1");
                CheckMissionObj1.SetActive(false);
                CheckMissionObj2 = GameObject.Find("Icon_Complete_block2");
                CheckMissionObj2.SetActive(false);
                CheckMissionObj3 = GameObject.Find("Icon_Complete_block3");
                CheckMissionObj3.SetActive(false);

                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);
                missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();
                missionImgObj2.GetComponent<tk2dSprite>().SetSprite(key[2]);
                missionCountObj2.GetComponent<tk2dTextMesh>().text = GoalCount[2].ToString();
            }
            else if (collectLen == 4)
            {
                // Four frames at -60, 20, 100 and 180, all kept visible.
                missionObj.transform.localPosition = new Vector3(-60f, missionObj.transform.localPosition.y, missionObj.transform.localPosition.z);
                missionObj1.transform.localPosition = new Vector3(20f, missionObj1.transform.localPosition.y, missionObj1.transform.localPosition.z);
                missionObj2.transform.localPosition = new Vector3(100f, missionObj2.transform.localPosition.y, missionObj2.transform.localPosition.z);
                missionObj3.transform.localPosition = new Vector3(180f, missionObj3.transform.localPosition.y, missionObj3.transform.localPosition.z);
                CheckMissionObj1 = GameObject.Find("Icon_Complete_block1");
                CheckMissionObj1.SetActive(false);
                CheckMissionObj2 = GameObject.Find("Icon_Complete_block2");
                CheckMissionObj2.SetActive(false);
                CheckMissionObj3 = GameObject.Find("Icon_Complete_block3");
                CheckMissionObj3.SetActive(false);
                CheckMissionObj4 = GameObject.Find("Icon_Complete_block4");
                CheckMissionObj4.SetActive(false);

                missionImgObj.GetComponent<tk2dSprite>().SetSprite(key[0]);
                missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
                missionImgObj1.GetComponent<tk2dSprite>().SetSprite(key[1]);
                missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();
                missionImgObj2.GetComponent<tk2dSprite>().SetSprite(key[2]);
                missionCountObj2.GetComponent<tk2dTextMesh>().text = GoalCount[2].ToString();
                missionImgObj3.GetComponent<tk2dSprite>().SetSprite(key[3]);
                missionCountObj3.GetComponent<tk2dTextMesh>().text = GoalCount[3].ToString();
            }

        }

    }

	/// <summary>
	/// Hides all three stars. This must come after the constructor's Find calls, because the hidden
	/// stars can be shown again only through star_1 to star_3.
	/// </summary>
	private void settingStarPosition(){
		star_1.SetActive (false);
		star_2.SetActive (false);
		star_3.SetActive (false);
	}
	//스코어 바 움직이기.[V]
	public void rotateScoreBar(int __score){
	
		// Turns the star gauge to a Z angle built from three 48 degree bands, one per star
		// threshold, plus 36 degrees beyond the third, capped at 180. It also starts a one-time
		// effect and sound for each threshold the score reaches.
		float __rotZ = 0;

		// When GAME_DEFINE.SELECT_LEVEL is 1, fixed thresholds of 100, 200 and 300 replace the
		// stage's star points; only the other branch writes goal_rate.
		if (GAME_DEFINE.SELECT_LEVEL == 1) {
			if(_missionType == GameDefine.MISSION_TYPE_SCORE){
				missionCountObj.GetComponent <tk2dTextMesh>().text =  DorteRia.Util.c_util.SetCommaText(__score) + " / " + DorteRia.Util.c_util.SetCommaText(_star_point_1);
			}

			int pPoint1 = 100;
			int pPoint2 = 200;
			int pPoint3 = 300;

			if (__score <= pPoint1) {
				// For example, a score of 150 falls in the second band: (150 - 100) / (200 - 100)
				// * 48 + 48 = 72 degrees.
				__rotZ = (float)__score / pPoint1 * 48;
            } else if (__score > pPoint1 && __score <= pPoint2) {
				__rotZ = ((float)__score - pPoint1) / (pPoint2 - pPoint1) * 48 + 48;
            } else if (__score > pPoint2 && __score <= pPoint3) {
				__rotZ = ((float)__score - pPoint2) / (pPoint3 - pPoint2) * 48 + 96;
            } else if (__score > pPoint3) {
				// Above the third threshold the scale is 36 degrees per (third minus second)
				// points. A score of 350 gives 50 / 100 * 36 + 144 = 162, and 400 reaches 180.
				__rotZ = ((float)__score - pPoint3) / (pPoint3 - pPoint2) * 36 + 144;
            }

			// Stars use >= while the bands use <=, so a score of exactly 100 turns the gauge to 48
			// and also earns star 1. A single large jump can start two or three star effects in
			// the same call.
			if (__score >= pPoint1 && isStar1 == false) {			
				isStar1 = true;
                // The effect is tweened to the position it already has, so the 0.767 second tween
                // only delays star1Complete, which then destroys the effect and shows the star.
                // The sound plays only when bEff_on is set.
                GameObject star_eff1 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff1.transform.position = star_1.transform.position;
                HOTween.To (star_eff1.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff1.transform.position)
					.OnComplete(star1Complete, new object[]{star_eff1})
				);			
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR1);
				}
			}

			if (__score >= pPoint2 && isStar2 == false) {
				isStar2 = true;
                GameObject star_eff2 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff2.transform.position = star_2.transform.position;
                HOTween.To (star_eff2.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff2.transform.position)
					.OnComplete(star2Complete, new object[]{star_eff2})
				);
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR2);
				}
			}

			if (__score >= pPoint3 && isStar3 == false) {
				isStar3 = true;
                GameObject star_eff3 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff3.transform.position = star_3.transform.position;
                HOTween.To (star_eff3.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff3.transform.position)
					.OnComplete(star3Complete, new object[]{star_eff3})
				);
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR3);
				}
			}		
			
			// Clamps the angle to 180, the highest value the bands can produce.
			if (__rotZ >= 180) {
				__rotZ = 180;
			}
			
			// Tweens to an absolute angle over 0.2 seconds, so each call moves the bar toward the
			// latest score wherever the previous tween had left it.
			HOTween.To (scoreBarObj.transform, 0.2f, new TweenParms ()
                .Prop ("rotation", new Vector3 (0, 0, __rotZ))
				.Ease(EaseType.Linear)
			);

		}else{
			if(_missionType == GameDefine.MISSION_TYPE_SCORE){
				missionCountObj.GetComponent <tk2dTextMesh>().text =  DorteRia.Util.c_util.SetCommaText(__score) + " / " + DorteRia.Util.c_util.SetCommaText(_star_point_1);
				
				// goal_rate is the score as a percentage of the first star point; 1500 out of 3000
				// gives 50, and it keeps growing past 100.
				_gameManager.goal_rate = (float)__score / (float)_star_point_1 * 100;
			}
			
			if (__score <= _star_point_1) {
				// The same band mapping with the stage's star points; with 1000, 2000 and 3000 a
				// score of 2500 gives (2500 - 2000) / 1000 * 48 + 96 = 120 degrees.
				__rotZ = (float)__score / _star_point_1 * 48;
            } else if (__score > _star_point_1 && __score <= _star_point_2) {
				__rotZ = ((float)__score - _star_point_1) / (_star_point_2 - _star_point_1) * 48 + 48;
            } else if (__score > _star_point_2 && __score <= _star_point_3) {
				__rotZ = ((float)__score - _star_point_2) / (_star_point_3 - _star_point_2) * 48 + 96;
            } else if (__score > _star_point_3) {
				// With 1000, 2000 and 3000, a score of 3500 gives 500 / 1000 * 36 + 144 = 162, and
				// 180 is reached at 4000.
				__rotZ = ((float)__score - _star_point_3) / (_star_point_3 - _star_point_2) * 36 + 144;
            }

			// Same one-time star logic as the fixed-threshold branch, now checked against the
			// stage's thresholds.
			if (__score >= _star_point_1 && isStar1 == false) {			
				isStar1 = true;
                GameObject star_eff1 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff1.transform.position = star_1.transform.position;
                HOTween.To (star_eff1.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff1.transform.position)
					.OnComplete(star1Complete, new object[]{star_eff1})
				);			
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR1);
				}
			}

			if (__score >= _star_point_2 && isStar2 == false) {
				isStar2 = true;
                GameObject star_eff2 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff2.transform.position = star_2.transform.position;
                HOTween.To (star_eff2.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff2.transform.position)
					.OnComplete(star2Complete, new object[]{star_eff2})
				);
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR2);
				}
			}

			if (__score >= _star_point_3 && isStar3 == false) {
				isStar3 = true;
                GameObject star_eff3 = s_util.setUnity2DAnimation("light_effect_2", -1f);
				star_eff3.transform.position = star_3.transform.position;
                HOTween.To (star_eff3.transform, 0.767f, new TweenParms ()
                    .Prop ("position", star_eff3.transform.position)
					.OnComplete(star3Complete, new object[]{star_eff3})
				);
				if(GlobalVariable.c_gv.bEff_on){
					AudioController.Play(SoundCommon.LEVELCOMPLETEGETSTAR3);
				}
			}		
			
			if (__rotZ >= 180) {
				__rotZ = 180;
			}
			
			// Same 0.2 second linear rotation tween as the other branch.
			HOTween.To (scoreBarObj.transform, 0.2f, new TweenParms ()
                .Prop ("rotation", new Vector3 (0, 0, __rotZ))
				.Ease(EaseType.Linear)
			);
		}
	}



	/// <summary>
	/// parms[0] is the effect object handed to OnComplete in rotateScoreBar; it is destroyed before
	/// the first star becomes visible.
	/// </summary>
	private void star1Complete(TweenEvent __data){
		GameObject __note_eff = __data.parms[0] as GameObject;
		s_util.destroyGameObject (__note_eff);

		star_1.SetActive (true);
	}
	/// <summary>
	/// Second star; the same pattern as star1Complete.
	/// </summary>
	private void star2Complete(TweenEvent __data){
		GameObject __note_eff = __data.parms[0] as GameObject;
		s_util.destroyGameObject (__note_eff);
		
		star_2.SetActive (true);
	}
	/// <summary>
	/// Third star; the same pattern as star1Complete.
	/// </summary>
	private void star3Complete(TweenEvent __data){
		GameObject __note_eff = __data.parms[0] as GameObject;
		s_util.destroyGameObject (__note_eff);
		
		star_3.SetActive (true);
	}

	/// <summary>
	/// Takes one unit off _missionCount per call. In bringdown mode the label and check icon update
	/// after a 1.5 second delay in duckComplete; in every other mode they update at once through
	/// the else branch.
	/// </summary>
	public void MissionTextCheck(){

		_missionCount--;
		
		
		if(_missionType == GameDefine.MISSION_TYPE_BRINGDOWN){

			// A new empty GameObject sits at the origin and is tweened to the origin, so the tween
			// works only as a 1.5 second timer before duckComplete runs.
			GameObject ImgObj = new GameObject();
			HOTween.To (ImgObj.transform, 1.5f, new TweenParms ().Prop ("position", new Vector3(0, 0, 0))
			           .OnComplete(duckComplete, new object[]{ImgObj})
			           );
			//bringdown프로그레스 바
			_gameManager.bringdownGoalCount = _missionCount;
			// goal_rate is the remaining share of the original count; mission_count 10 with 7 left
			// gives 70. The model value is read because _missionCount has already been reduced.
			_gameManager.goal_rate = (float)_missionCount / _gameManager._gameModel.mission_count * 100;
		}else{
			
			//tile프로그레스 바
			_gameManager.tileGoalCount = _missionCount;
			//미션 블락이 비워진 갯수에 차감.
			missionCountObj.GetComponent<tk2dTextMesh>().text = "X " + _missionCount.ToString ();
			
			// Same remaining-percentage formula as bringdown, written after the label has been
			// updated.
			_gameManager.goal_rate = (float)_missionCount / _gameManager._gameModel.mission_count * 100;
			// The check icon appears once the count reaches zero; it was hidden in init and is
			// revealed through the stored reference.
			if(_missionCount <= 0){
				CheckMissionObj1.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Runs when the 1.5 second timer ends. It destroys the timer object, shows the check icon if
	/// the count is at or below zero, and writes the current count to the label. Because the count
	/// is read at that moment, overlapping calls all show the latest value.
	/// </summary>
	private void duckComplete(TweenEvent __data){
        
		GameObject __note_eff = __data.parms[0] as GameObject;
		s_util.destroyGameObject (__note_eff);
		
		if(_missionCount <= 0){
			CheckMissionObj1.SetActive(true);
		}
		missionCountObj.GetComponent<tk2dTextMesh>().text = "X " + _missionCount.ToString ();
		GameObject light_eff = s_util.setUnity2DAnimation ("light_effect_1",-1f);
		// The bringdown panel is the one init left active in this mode, so Find can still locate
		// the icon here.
		light_eff.transform.position = GameObject.Find("Icon_Bringdown_br").transform.position;
		// Another tween to the same position, used only to keep the light effect for 0.267 seconds
		// before duckLightComplete destroys it.
		HOTween.To (light_eff.transform, 0.267f, new TweenParms ().Prop ("position", light_eff.transform.position)
			.OnComplete(duckLightComplete, new object[]{light_eff})
			);

	}
	/// <summary>
	/// Destroys the light effect created in duckComplete; it has no other effect.
	/// </summary>
	private void duckLightComplete(TweenEvent __data){
        
		GameObject __note_eff = __data.parms[0] as GameObject;
		s_util.destroyGameObject (__note_eff);

	}

    /// <summary>
    /// Shows the hit image, plays one of two hit sounds when bEff_on is set, and after a 0.7 second
    /// timer lets BossEnd decide which image remains.
    /// </summary>
    private void bossTargetAnimation()
    {
        BossMissionImgObj.SetActive(false);
        BossMissionImgObj_1.SetActive(true);

        GameObject ImgObj = new GameObject();

        // Next(0, 2) returns 0 or 1, so each sound is picked for about half of the hits.
        if (rNum.Next(0,2) == 1) {
			if (GlobalVariable.c_gv.bEff_on) {
				AudioController.Play (SoundCommon.BOSS_HIT);
			}
		} else {
			if (GlobalVariable.c_gv.bEff_on) {
                AudioController.Play (SoundCommon.BOSS_HIT2);
			}
		}
        
        // The target is the object's own position, so this tween only waits 0.7 seconds before
        // BossEnd.
        HOTween.To(ImgObj.transform, 0.7f, new TweenParms().Prop("position", new Vector3(ImgObj.transform.position.x, ImgObj.transform.position.y, ImgObj.transform.position.z))
		           .OnComplete(BossEnd, new object[]{ImgObj})
		           );
        
    }

    /// <summary>
    /// Destroys the timer object, then keeps the hit image if the boss count is at or below zero,
    /// or restores the normal image otherwise.
    /// </summary>
    private void BossEnd(TweenEvent __data)
    {
        
        GameObject __note_eff = __data.parms[0] as GameObject;
        s_util.destroyGameObject(__note_eff);

        if(_missionCount <= 0)
        {
            BossMissionImgObj.SetActive(false);
            BossMissionImgObj_1.SetActive(true);
        }else { 
            BossMissionImgObj.SetActive(true);
            BossMissionImgObj_1.SetActive(false);
        }
        
    }

    /// <summary>
    /// Records one cleared block at board cell (__x, __y). A boss mission takes one off the shared
    /// _missionCount for each matching test, while a collect mission takes one off each matching
    /// GoalCount entry. __colorType is checked against three code rules unless __isObstacle is set;
    /// __obstacleStr and __combineStr must equal a key exactly.
    /// </summary>
    public void CollectMissionCheck(string __colorType, int __x, int __y, bool __isObstacle = false, string __obstacleStr = "", bool __isCombile = false, string __combineStr = "")
    {

        // Set by any boss-mode match that does not end the method early; in collect mode it is
        // never read.
        bool isCorrect = false;//흔들기 애니메이션 플레이를 위한 플래그 변수

        //보스미션일 경우
        if (_missionType == GameDefine.MISSION_TYPE_BOSS)
        {
            // Each key goes through three rules. In rule 1, a key whose third character is '0'
            // matches any type sharing its first two characters, so "ab0" matches "ab3". Rule 2
            // requires an exact match when the key's second character is not '0'. Rule 3 applies
            // when the key's second character is '0' and matches on the third character, so "r07"
            // also counts "b07". A type passing several rules is counted once per rule.
            for (int i = 0; i < collectLen; i++)
            {
                //3글자 이하는 색맥스
                //블럭 타입 3글자에서 3번째 글자가 0일때 블럭의 첫번째 두번째 글자만 비교. 보스미션 블럭이 b07 or b09 일 경우 (b07, b09일 경우) 폭탄색이랑 일치하냐
                if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(2, 1) == "0" && __colorType.Substring(0, 2) == key[i].Substring(0, 2) && __isObstacle == false)
                {
                    // If the count is already zero, the label is fixed at 0 and the method returns
                    // before the gauge, goal_rate and hit animation are updated.
                    if(_missionCount <= 0)
                    {
                        _missionCount = 0;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString ();
                        return;
                    }
                    isCorrect = true;
                    if (i == 0)
                    {
                        _missionCount--;
                        
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        // The block flies to the icon of the matched entry, but the boss mode has
                        // a single label, so missionCountObj is pulsed whichever entry matched.
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        _missionCount--;

                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj);
                    }
                    else if (i == 2)
                    {
                        _missionCount--;

                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj);
                    }
                    else if (i == 3)
                    {
                        _missionCount--;

                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj);
                    }
                }

                //블럭의 타입이 그대로 일치할 경우 예) r07
                if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(1, 1) != "0" && key[i] == __colorType && __isObstacle == false)
                {
                    if(_missionCount <= 0)
                    {
                        _missionCount = 0;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString ();
                        return;
                    }
                    isCorrect = true;
                    if (i == 0)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj);
                    }
                    else if (i == 2)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj);
                    }
                    else if (i == 3)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj);
                    }
                }

                //보스 미션블럭이 qj07인데 폭탄 cs07 or ts07 일경우
                if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(1, 1) == "0" && key[i].Substring(2, 1) == __colorType.Substring(2, 1) && __isObstacle == false)
                {
                    if(_missionCount <= 0)
                    {
                        _missionCount = 0;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString ();
                        return;
                    }
                    isCorrect = true;
                    if (i == 0)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj);
                    }
                    else if (i == 2)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj);
                    }
                    else if (i == 3)
                    {
                        _missionCount--;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj);
                    }
                }
            }

            //__isObstacle : 장애물인지
            if (__isObstacle)
            {
                // Obstacles subtract before checking. The hit that brings the count to zero
                // therefore sets the label to 0 and returns without a flying block, gauge update
                // or animation.
                for (int i = 0; i < collectLen; i++)
                {
                    if (key[i] == __obstacleStr)
                    {
                        _missionCount--;
                        
                        if(_missionCount <= 0)
                        {
                            _missionCount = 0;
                            missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString ();
                            return;
                        }
                        isCorrect = true;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();
                        
                        if (i == 0)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj, missionCountObj);
                        }
                        else if (i == 1)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj1, missionCountObj);
                        }
                        else if (i == 2)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj2, missionCountObj);
                        }
                        else if (i == 3)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj3, missionCountObj);
                        }
                    }
                }
            }

            //스페셜 아이템 미션이 나왔는지. 예를들어 __combineStr = "joker"  joker아이템 스넥이 나왔을경우
            if (__isCombile)
            {
                // Combine items follow the same subtract-then-check order as obstacles, comparing
                // __combineStr with each key exactly.
                for (int i = 0; i < collectLen; i++)
                {
                    if (key[i] == __combineStr)
                    {
                        _missionCount--;
                        
                        if(_missionCount <= 0)
                        {
                            _missionCount = 0;
                            missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString ();
                            return;
                        }
                        isCorrect = true;
                        missionCountObj.GetComponent<tk2dTextMesh>().text = _missionCount.ToString();

                        if (i == 0)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj, missionCountObj);
                        }
                        else if (i == 1)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj1, missionCountObj);
                        }
                        else if (i == 2)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj2, missionCountObj);
                        }
                        else if (i == 3)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj3, missionCountObj);
                        }
                    }
                }
            }

            //보스 가이지 감소시키는 부분
            float per =(float) _missionCount /(float) totalBossCont;
            // per is the remaining fraction. With a start of 40 and 10 left, per is 0.25, fill is
            // 0.1875, red is (25 + 173 * 0.75) / 255 ≈ 0.61 and green is 0.25, since 173f * per /
            // 173f reduces to per.
            float resultPer = per * 0.75f;

            BossGuage.GetComponent<UnityEngine.UI.Image>().fillAmount = resultPer;
            BossGuage.GetComponent<UnityEngine.UI.Image>().color = new Color((25 + (173 * (1 - per)))/255, ((173f * per)/173f), 0f);

            // goal_rate here is the remaining percentage, 25 in the example above.
            _gameManager.goal_rate = (float)_missionCount / (float)totalBossCont * 100;

            
            if (isCorrect)
            {
                // The animation runs once per call, however many entries matched.
                bossTargetAnimation();
            }
            
            return;
        }
        // Collect mode starts here; it is reached only when the mission type is not boss.
        float resultPercent = 0;

        // The same three code rules as in boss mode, plus obstacle and combine checks. Each rule
        // takes one from GoalCount[i] on its own, so one call can lower several entries, or one
        // entry more than once.
        for (int i = 0; i < collectLen; i++)
        {
            //3글자 이하는 색맥스
            //블럭 타입 3글자에서 3번째 글자가 0일때 블럭의 첫번째 두번째 글자만 비교
            if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(2, 1) == "0" && __colorType.Substring(0, 2) == key[i].Substring(0, 2) && __isObstacle == false)
            {
                // When the entry reaches zero, its check icon is shown, the count is clamped to 0
                // and continue skips the remaining tests for this entry. This hit adds nothing to
                // nowCollect and sends no flying block; an entry already at 0 drops to -1 and is
                // clamped back.
                GoalCount[i] -= 1;
                if (GoalCount[i] <= 0)
                {
                    if(i == 0){
                        CheckMissionObj1.SetActive(true);
                    }else if(i == 1){
                        CheckMissionObj2.SetActive(true);
                    }else if(i == 2){
                        CheckMissionObj3.SetActive(true);
                    }else if(i == 3){
                        CheckMissionObj4.SetActive(true);
                    }

                    GoalCount[i] = 0;
                    continue;
                }
                else
                {
                    // Only hits that leave count remaining raise nowCollect, and the block flies
                    // toward this entry's own icon and label.
                    nowCollect++;
                    if (i == 0)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj1);
                    }
                    else if (i == 2)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj2);
                    }
                    else if (i == 3)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj3);
                    }
                }
            }

            //블럭의 타입이 그대로 일치할 경우 예) r07
            if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(1, 1) != "0" && key[i] == __colorType && __isObstacle == false)
            {
                GoalCount[i] -= 1;
                if (GoalCount[i] <= 0)
                {
                    if(i == 0){
                        CheckMissionObj1.SetActive(true);
                    }else if(i == 1){
                        CheckMissionObj2.SetActive(true);
                    }else if(i == 2){
                        CheckMissionObj3.SetActive(true);
                    }else if(i == 3){
                        CheckMissionObj4.SetActive(true);
                    }

                    GoalCount[i] = 0;
                    continue;
                }
                else
                {
                    nowCollect++;
                    if (i == 0)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj1);
                    }
                    else if (i == 2)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj2);
                    }
                    else if (i == 3)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj3);
                    }
                }
            }

            //qj07인데 cs07 or ts07 일경우
            if (key[i].Length == 3 && __colorType.Length == 3 && key[i].Substring(1, 1) == "0" && key[i].Substring(2, 1) == __colorType.Substring(2, 1) && __isObstacle == false)
            {
                GoalCount[i] -= 1;
                if (GoalCount[i] <= 0)
                {
                    if(i == 0){
                        CheckMissionObj1.SetActive(true);
                    }else if(i == 1){
                        CheckMissionObj2.SetActive(true);
                    }else if(i == 2){
                        CheckMissionObj3.SetActive(true);
                    }else if(i == 3){
                        CheckMissionObj4.SetActive(true);
                    }

                    GoalCount[i] = 0;
                    continue;
                }
                else
                {
                    nowCollect++;
                    if (i == 0)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj, missionCountObj);
                    }
                    else if (i == 1)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj1, missionCountObj1);
                    }
                    else if (i == 2)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj2, missionCountObj2);
                    }
                    else if (i == 3)
                    {
                        addFlyCollectBlock(__colorType, __x, __y, missionImgObj3, missionCountObj3);
                    }
                }
            }

            //__isObstacle : 장애물인지
            if (__isObstacle)
            {
                // An obstacle counts only for an entry whose key equals __obstacleStr, with the
                // same zero handling as the colour rules.
                if (key[i] == __obstacleStr)
                {
                    GoalCount[i]--;
                    if (GoalCount[i] <= 0)
                    {
                        if(i == 0){
                            CheckMissionObj1.SetActive(true);
                        }else if(i == 1){
                            CheckMissionObj2.SetActive(true);
                        }else if(i == 2){
                            CheckMissionObj3.SetActive(true);
                        }else if(i == 3){
                            CheckMissionObj4.SetActive(true);
                        }

                        GoalCount[i] = 0;
                        continue;
                    }
                    else
                    {
                        nowCollect++;
                        if (i == 0)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj, missionCountObj);
                        }
                        else if (i == 1)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj1, missionCountObj1);
                        }
                        else if (i == 2)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj2, missionCountObj2);
                        }
                        else if (i == 3)
                        {
                            addFlyCollectBlock(__obstacleStr, __x, __y, missionImgObj3, missionCountObj3);
                        }
                    }
                }
            }


            //스페셜 아이템 미션이 나왔는지. 예를들어 __combineStr = "joker"  joker아이템 스넥이 나왔을경우
            if (__isCombile)
            {
                // Combine items match a key exactly; this is the last test, so the zero case needs
                // no continue.
                if (key[i] == __combineStr)
                {
                    GoalCount[i]--;
                    if (GoalCount[i] <= 0)
                    {
                        if(i == 0){
                            CheckMissionObj1.SetActive(true);
                        }else if(i == 1){
                            CheckMissionObj2.SetActive(true);
                        }else if(i == 2){
                            CheckMissionObj3.SetActive(true);
                        }else if(i == 3){
                            CheckMissionObj4.SetActive(true);
                        }

                        GoalCount[i] = 0;
                    }
                    else
                    {
                        nowCollect++;
                        if (i == 0)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj, missionCountObj);
                        }
                        else if (i == 1)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj1, missionCountObj1);
                        }
                        else if (i == 2)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj2, missionCountObj2);
                        }
                        else if (i == 3)
                        {
                            addFlyCollectBlock(__combineStr, __x, __y, missionImgObj3, missionCountObj3);
                        }
                    }
                }
            }
        }

        // collectGoalCount holds the share still to collect; with nowCollect 30 of totalCollect
        // 100 it becomes 0.7, while goal_rate on the next lines becomes 30.
        _gameManager.collectGoalCount = (float)nowCollect / (float)totalCollect;
        _gameManager.collectGoalCount = 1f - _gameManager.collectGoalCount;

        resultPercent = (float)nowCollect / (float)totalCollect * 100;

        _gameManager.goal_rate = resultPercent;

        // Rewrites every visible count label from GoalCount, including entries that were just
        // clamped to zero.
        if (collectLen == 1)
        {
            missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
        }
        else if (collectLen == 2)
        {
            missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
            missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();

        }
        else if (collectLen == 3)
        {
            missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
            missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();
            missionCountObj2.GetComponent<tk2dTextMesh>().text = GoalCount[2].ToString();

        }
        else if (collectLen == 4)
        {
            missionCountObj.GetComponent<tk2dTextMesh>().text = GoalCount[0].ToString();
            missionCountObj1.GetComponent<tk2dTextMesh>().text = GoalCount[1].ToString();
            missionCountObj2.GetComponent<tk2dTextMesh>().text = GoalCount[2].ToString();
            missionCountObj3.GetComponent<tk2dTextMesh>().text = GoalCount[3].ToString();
        }

    }

    /// <summary>
    /// Converts the board cell to sprite coordinates; x = 2 gives 2 * 80 + 40 = 200, and y = 5
    /// gives (5 - 3) * 80 - 40 = 120. It spawns a half-size sprite of the block type there and
    /// flies it to the target icon.
    /// </summary>
    private void addFlyCollectBlock(string __type, int __X, int __y, GameObject _targetObj, GameObject _txtObj)
    {
        int x = __X * 80 + 40;
        int y = (__y - 3) * 80 - 40;

        GameObject ImgObj = s_util.LoadSprite(0, __type);
        s_util.setSpritePosition(ImgObj, x, y, 1500);
        ImgObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        // Moves to the icon's world position over 0.5 seconds with ease-out, then completeFly
        // destroys the sprite.
        HOTween.To(ImgObj.transform, 0.5f, new TweenParms().Prop("position", new Vector3(_targetObj.transform.position.x, _targetObj.transform.position.y, _targetObj.transform.position.z)).Ease(EaseType.EaseOutQuad)
                   .OnComplete(completeFly, new object[] { ImgObj })
                   );

        // Pulses the label up to scale 1.1 over 0.3 seconds; completeText then shrinks it to 0.4,
        // so it always ends at 0.4 whatever its scale before.
        HOTween.To(_txtObj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1.1f, 1.1f, 1.1f))
                   .OnComplete(completeText, new object[] { _txtObj })
                   );

    }

    /// <summary>
    /// Destroys the flying sprite created by addFlyCollectBlock once it reaches its icon.
    /// </summary>
    private void completeFly(TweenEvent __data)
    {
        GameObject __note_eff = __data.parms[0] as GameObject;
        s_util.destroyGameObject(__note_eff);
    }

    /// <summary>
    /// Second half of the label pulse, scaling back to 0.4 over 0.3 seconds.
    /// </summary>
    private void completeText(TweenEvent __data)
    {
        GameObject __note_eff = __data.parms[0] as GameObject;
        HOTween.To(__note_eff.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0.4f, 0.4f, 0.4f))
                   );
    }

    /// <summary>
    /// Returns true only when every entry for collectLen 1 to 4 is at zero or below. Any other
    /// collectLen, including 0 in non-collect, non-boss modes, returns false.
    /// </summary>
    public bool checkCollectMode()
    {
		if (collectLen == 1) {
			if (GoalCount [0] <= 0) {
				return true;
			}
		} else if (collectLen == 2) {
			if (GoalCount [0] <= 0 && GoalCount [1] <= 0) {
				return true;
			}
		} else if (collectLen == 3) {
			if (GoalCount [0] <= 0 && GoalCount [1] <= 0 && GoalCount [2] <= 0) {
				return true;
			}
		} else if (collectLen == 4) {
            if (GoalCount [0] <= 0 && GoalCount [1] <= 0 && GoalCount [2] <= 0 && GoalCount [3] <= 0) {
				return true;
            }
		}
		
		return false;
    }

	/// <summary>
	/// True once _missionCount is zero or below, for the tile, bringdown, splash and boss
	/// countdowns.
	/// </summary>
	public bool checkMission(){
		if(_missionCount <= 0){
			return true;
		}else{
			return false;
		}
	}

	/// <summary>
	/// Returns the live count, which MissionTextCheck or CollectMissionCheck may have lowered, not
	/// the original mission_count.
	/// </summary>
	public int getMissionCount(){
		return _missionCount;
	}

	/// <summary>
	/// Returns the GoalCount array itself rather than a copy, so a caller's changes affect this
	/// HUD's checks. Outside collect mode it is null.
	/// </summary>
	public int[] getCollectMissionCount(){
		return GoalCount;
	}

	void Start () {

	}

	void Update () {
		
	}
}
