/*
 * Holds the state of one board cell's block and builds the sprite objects that display it.
 * setObject stores the grid cell, parses the obstacle code, creates a root object at the matching
 * pixel position and runs colour, magic-block and obstacle setup in that order; init then stores
 * the capability flags. The root has child sprites for the block's normal, drop, down and idle
 * looks, plus a parallel obstacle set, and each state change works by choosing which children are
 * active. Many transitions tween a throwaway GameObject to its own position as a timer, and the
 * OnComplete callback destroys it and restores the resting look. deinit plays removal effects,
 * reports collection progress to the game manager and destroys the root.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using DorteRia.Global;
using DorteRia;

// 실제 게임 내에서 각각의 블록 데이터
public class BlockData{
	public delegate void DropEvent(BlockData _b);
	/// <summary>
	/// Grid column and row. Every placement method turns them into pixels as x = _posX*80+40 and y
	/// = (_posY-3)*80-40, so (2,5) becomes (200,120) and row 0 becomes y = -280.
	/// </summary>
	public int _posX;
	public int _posY;
	/// <summary>
	/// Sprite prefix for the block, such as "B0" followed by a colour digit. It stays empty until
	/// colorSetting resolves it. getColor reads its last character, and deinit and BlockDownEffect
	/// test its third character, so those paths need at least three characters.
	/// </summary>
	public string _colorType=string.Empty;
	/// <summary>
	/// Raw block type passed to setObject. It may be one of the random-colour sentinels, which
	/// colorSetting replaces with a concrete _colorType.
	/// </summary>
	public string _blockType;
	/// <summary>
	/// Obstacle code. Its first two characters pick the obstacle kind and any further characters
	/// are parsed into _obstacleValue. _obstacleOriginValue keeps that parsed value after the
	/// factory adjustment.
	/// </summary>
	public string _obstacletype;
	public int _obstacleValue;
	public int _obstacleOriginValue;
	/// <summary>
	/// Name of the removal effect that deinit spawns. deinit compares it against fixed names to
	/// choose sound, lifetime and mission reporting.
	/// </summary>
	public string _effectName=string.Empty;
	public string _ObstacleEffectName=string.Empty;
	/// <summary>
	/// Root object that every block, obstacle and duck sprite is parented to, so moving or
	/// destroying it carries all of them.
	/// </summary>
	public GameObject _MainObj;
	/// <summary>
	/// Four block-state children built together by colorSetting. The methods below normally leave
	/// exactly one of them active.
	/// </summary>
	public GameObject _blockDisobj;
	public GameObject _blockDropDisobj;
	public GameObject _downEffect;
	public GameObject _IdleEffect;
	public GameObject _candyEffect;
	/// <summary>
	/// Obstacle counterparts of the four block children, kept at local z -10 while block children
	/// sit at -5.
	/// </summary>
	GameObject _obstacleDisobj;
	GameObject _obstacleDropDisobj;
	GameObject _obstacledownEffect;
	GameObject _obstacleIdleEffect;

	/// <summary>
	/// Duck damage sprites. hitAction and removeDuckDeleget switch between them as _life falls from
	/// 4 to 0.
	/// </summary>
	GameObject _duckobj1;
	GameObject _duckobj2;
	GameObject _duckobj2_action;
	GameObject _duckobj3;
	GameObject _duckobj3_action;
	GameObject _duckobj4;
	GameObject _duckobj4_action;
	GameObject _duckobj5_action;
	GameObject _duckobjAction;

	/// <summary>
	/// Text child created only for the bomb obstacle. txtSetting writes _obstacleValue into it.
	/// </summary>
	public GameObject _obstacleBombText;

	/// <summary>
	/// Most recent removal effect spawned by deinit. The tween callbacks destroy it when its timer
	/// ends.
	/// </summary>
	GameObject _removeEffect;
	/// <summary>
	/// Magic-block kind. magicblockSetting derives it from the first two characters of _blockType
	/// only while it is still NONE; magicBlockType overwrites it directly.
	/// </summary>
	public	int _magicBlockType;
	/// <summary>
	/// Capability flags filled by init. removeAbleCheck reads _isRemoveAble and
	/// _isAroundRemoveAble.
	/// </summary>
	public	bool _isSwapAble;
	public	bool _isDropAble;
	public	bool _isRemoveAble;
	public	bool _isShuffleAble;
	public	bool _isAroundRemoveAble;
	public	bool _isMagicBlockAble;
	public	bool _isremoveTile;
	public	bool _isMagicblockStop;
	public	bool _isEffectNameFixed;
	public bool _normalBlock =true;

	public int _dropCount;
	/// <summary>
	/// Clamp range for the random bomb count that txtSetting picks.
	/// </summary>
	int MIN_COUNT=5;
	int MAX_COUNT=30;
	public int _fauy;
	public bool _isrubberConeNew;
	/// <summary>
	/// Per-instance generator used only by txtSetting.
	/// </summary>
	System.Random rNum = new System.Random();
	
	private Tweener mTweener;
	
	public GameObject _obstacleRemoveEffect;
	/// <summary>
	/// Set at the end of deinit, and earlier for the random and bomb obstacle kinds.
	/// </summary>
	public bool _isremoved;

	/// <summary>
	/// Cached pixel position derived from _posX/_posY. SetChangedPosition and tweenChange do not
	/// update it.
	/// </summary>
	public int x;
	public int y;

	/// <summary>
	/// When set, deinit reactivates the normal block sprite before running the removal effects.
	/// </summary>
	public bool isDonwAni;

	public int _freezer_type;	// 얼음 방향.
	public int FREEZER_TYPE_RIGHT = 1;
	public int FREEZER_TYPE_LEFT = 2;
	public int FREEZER_TYPE_DOWN = 3;
	public int FREEZER_TYPE_UP = 4;

	/// <summary>
	/// Which part of a multi-cell duck this cell is. Only the centre part builds duck sprites and
	/// takes damage directly; the other parts forward hits to a neighbouring cell.
	/// </summary>
	public readonly string DIRECTION_CENTER = "center";
	public readonly string DIRECTION_RIGHT = "right";
	public readonly string DIRECTION_DOWN = "down";
	public readonly string DIRECTION_DOWN_RIGHT = "downright";

	public string _direction;

	public int _life;	// 오리 체력.
	/// <summary>
	/// hitAction clears this flag, so another hit registers only after something sets it true
	/// again.
	/// </summary>
	public bool _attactAble;
	
	/// <summary>
	/// Prepares the block for cell (__posX, __posY). _colorType is reset to empty so that
	/// colorSetting takes its resolve-from-_blockType branch. A fresh root is created on every
	/// call. obstacleSetting runs after the colour steps because its sponge branch overrides the
	/// magic type and block type those steps used.
	/// </summary>
	public virtual void setObject(int __posX, int __posY, string __colorType, string __obstacleType, bool __isfixedcolor = false){
		_posX = __posX;
		_posY = __posY;
		_colorType = string.Empty;
		_blockType = __colorType;
		_obstacletype = __obstacleType;
		// Codes of two characters or fewer leave _obstacleValue and _obstacleOriginValue as they
		// were.
		if (_obstacletype != null) {
			if (_obstacletype.Length > 2) {
				int __strcount = __obstacleType.Length-2;
				// Everything after the first two characters must be a number, or int.Parse throws.
				// A made-up code "AB12" gives 12.
				_obstacleValue = int.Parse (_obstacletype.Substring (2, __strcount));
				if (_obstacleValue == 0) {
					// Factory obstacles never start at zero: a parsed 0 becomes 1 for these
					// subclasses.
					if(this is Obstacle_BalloonFactory || this is Obstacle_BalloonFactory2 || this is Obstacle_BalloonFactory3 || this is Obstacle_BalloonFactory4 || this is Obstacle_TubeFactory || this is Obstacle_TubeFactory2 || this is Obstacle_TubeFactory3 || this is Obstacle_TubeFactory4){
						_obstacleValue = 1;
					}
				}
				
				_obstacleOriginValue = _obstacleValue;
				
			}
		}
		
		_MainObj = new GameObject ();
		// With _posX = 0 and _posY = 3 the root lands at (40, -40).
		x = (_posX * 80)+40;
		y = ((_posY-3) * 80) -40;
		s_util.setSpritePosition (_MainObj, x, y, 40);
		// && binds tighter than ||, so the chain of random-type checks is one operand.
		// __isfixedcolor alone forces colour setup. Random-colour blocks otherwise get no block
		// sprites here.
		if (_blockType != BlockDefine.DB_BLOCK_COLOR_RANDOM && _blockType != BlockDefine.DB_BLOCK_HORIZONTAL_COLOR_RANDOM && _blockType != BlockDefine.DB_BLOCK_VERTICAL_COLOR_RANDOM && _blockType != BlockDefine.DB_BLOCK_CROSS_COLOR_RANDOM || __isfixedcolor) {
			colorSetting ();
		}
		
		// When colour setup was skipped, this call is the first to classify the magic type.
		magicblockSetting ();
		obstacleSetting();
		posSetting (false);
	}
	
	/// <summary>
	/// Stores the capability flags after setObject and resets the drop counter. It then runs
	/// effectnameSetting, which depends on _obstacletype and _blockDisobj from setObject, so init
	/// must come second.
	/// </summary>
	public virtual void init(bool __isSwapAble, bool __isDropAble,bool __isRemoveAble,bool __isShuffleAble,bool __isAroundRemoveAble, bool __isMagicBlockAble = true, bool __isremoveTile = true, bool __magicblockStop=false){
		_isSwapAble = __isSwapAble;
		_isDropAble = __isDropAble;
		_isRemoveAble = __isRemoveAble;
		_isShuffleAble = __isShuffleAble;
		_isAroundRemoveAble = __isAroundRemoveAble;
		_isMagicBlockAble = __isMagicBlockAble;
		_isremoveTile = __isremoveTile;
		_isMagicblockStop = __magicblockStop;

		_dropCount= 0;
		effectnameSetting ();
	}
	
	/// <summary>
	/// Frame codes for frameSetting. IDLE and DROP_COMPELTE both trigger the hint; DROP changes
	/// nothing.
	/// </summary>
	public static int FRAME_IDLE = 1;
	public static int FRAME_DROP = 2;
	public static int FRAME_DROP_COMPELTE = 3;

	// 함께 붙어 있어야 하는 오브젝트들 변경
	public void changeDropSprite(){
		if (_MainObj != null) {
			if (_blockDisobj != null) {
				_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_downEffect.transform.localPosition = new Vector3 (0,0,-5);
				_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);


				_blockDisobj.SetActive(false);
				_blockDropDisobj.SetActive(true);
				_downEffect.SetActive(false);
				_IdleEffect.SetActive(false);
			}

			if (_obstacleDisobj != null) {
				_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);


				_obstacleDisobj.SetActive(false);
				_obstacleDropDisobj.SetActive(true);
				_obstacledownEffect.SetActive(false);
				_obstacleIdleEffect.SetActive(false);
			}
		}
	}
	
	// 함께 붙어 있어야 하는 오브젝트들 변경
	public void changeDIdleSprite(){
		if (_MainObj != null) {
			if(_blockDisobj != null){
				_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_downEffect.transform.localPosition = new Vector3 (0,0,-5);
				_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);


				_blockDisobj.SetActive(true);
				_blockDropDisobj.SetActive(false);
				_downEffect.SetActive(false);
				_IdleEffect.SetActive(false);
			}
			
			if (_obstacleDisobj != null) {
				_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);

				_obstacleDisobj.SetActive(true);
				_obstacleDropDisobj.SetActive(false);
				_obstacledownEffect.SetActive(false);
				_obstacleIdleEffect.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the down child on both layers. Unlike BlockDownEffect, it starts no timer to switch
	/// back.
	/// </summary>
	public void changeDIdleSprite2(){
		if (_MainObj != null) {
			if(_blockDisobj != null){
				_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
				_downEffect.transform.localPosition = new Vector3 (0,0,-5);
				_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);
				
				
				_blockDisobj.SetActive(false);
				_blockDropDisobj.SetActive(false);
				_downEffect.SetActive(true);
				_IdleEffect.SetActive(false);
			}
			
			if (_obstacleDisobj != null) {
				_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
				_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
				_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);
				
				_obstacleDisobj.SetActive(false);
				_obstacleDropDisobj.SetActive(false);
				_obstacledownEffect.SetActive(true);
				_obstacleIdleEffect.SetActive(false);
			}
		}
	}


	// 새로운 색으로 셋팅
	public void colorSetting(){
		// The magic type is refreshed first so the prefix choice below sees the current
		// _blockType.
		magicblockSetting ();
		if(_colorType != string.Empty) {
			
			if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL){
				_colorType = BlockDefine.DB_BLOCK_HORIZONTAL_FIRST_NAME+getColor().ToString();
			} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_VERTICAL){
				_colorType = BlockDefine.DB_BLOCK_VERTICAL_FIRST_NAME+getColor().ToString();
			} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_CROSS){
				_colorType = BlockDefine.DB_BLOCK_CROSS_FIRST_NAME+getColor().ToString();
			} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_WILD){
				_colorType = BlockDefine.DB_BLOCK_COLOR_WILD;
			} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
			}
		} else {
		
			string _color;
			
			// A block under an obstacle whose code does not start with DB_OBSTACLE_C_FIRST_NAME
			// gets no colour. _colorType stays empty and no block sprites are built further down.
			if(_obstacletype != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE && _obstacletype.Substring(0,1) != BlockDefine.DB_OBSTACLE_C_FIRST_NAME){
			} else {
				if (_blockType == BlockDefine.DB_BLOCK_COLOR_RANDOM) {
					// Whatever colour type string the drop manager returns, only its final
					// character is kept as the colour digit.
					_color = GameObject.Find("GameManager").GetComponent<GameManager>()._blockDropManager._newblockDropManager.getRanDomColorType();
					_color = _color.Substring(_color.Length-1,1);
					// Plain random blocks use the literal "B0" prefix, the same one magicBlockType
					// uses for the NONE type.
					_colorType = "B0"+_color;
				} else if (_blockType == BlockDefine.DB_BLOCK_HORIZONTAL_COLOR_RANDOM) {
					_color = GameObject.Find("GameManager").GetComponent<GameManager>()._blockDropManager._newblockDropManager.getRanDomColorType();
					_color = _color.Substring(_color.Length-1,1);
					_colorType = BlockDefine.DB_BLOCK_HORIZONTAL_FIRST_NAME+_color;
				} else if (_blockType == BlockDefine.DB_BLOCK_VERTICAL_COLOR_RANDOM) {
					_color = GameObject.Find("GameManager").GetComponent<GameManager>()._blockDropManager._newblockDropManager.getRanDomColorType();
					_color = _color.Substring(_color.Length-1,1);
					_colorType = BlockDefine.DB_BLOCK_VERTICAL_FIRST_NAME+_color;
				} else if (_blockType == BlockDefine.DB_BLOCK_CROSS_COLOR_RANDOM) {
					_color = GameObject.Find("GameManager").GetComponent<GameManager>()._blockDropManager._newblockDropManager.getRanDomColorType();
					_color = _color.Substring(_color.Length-1,1);
					_colorType = BlockDefine.DB_BLOCK_CROSS_FIRST_NAME+_color;
				}	else {
					_colorType = _blockType;
				}
			}
		}
		
		x = (_posX * 80)+40;
		y = ((_posY-3) * 80) -40;
		
		if(_blockDisobj != null){
			s_util.destroyGameObject(_blockDisobj);
		}

		if(_blockDropDisobj != null){
			s_util.destroyGameObject(_blockDropDisobj);
		}

		if(_downEffect != null){
			s_util.destroyGameObject(_downEffect);
		}

		if(_IdleEffect != null){
			s_util.destroyGameObject(_IdleEffect);
		}

		if(_colorType != string.Empty){
			// An EMPTY colour returns after the old children were destroyed, leaving the cell
			// without block visuals and skipping effectnameSetting.
			if(_colorType == BlockDefine.DB_BLOCK_COLOR_EMPTY){
				return;
			}
			// The four looks are loaded by suffix on the colour name, so every colour name needs
			// _normal, _drop, _down and _idle animations.
			_blockDisobj = s_util.setUnity2DAnimation(_colorType+"_normal");
			_blockDropDisobj = s_util.setUnity2DAnimation(_colorType+"_drop");
			_downEffect = s_util.setUnity2DAnimation(_colorType+"_down");
			_IdleEffect = s_util.setUnity2DAnimation(_colorType+"_idle");
			// Candy blocks without a magic type also get a "_new" child that plays first.
			if(this is NormalCandyBlock && _magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
				_candyEffect = s_util.setUnity2DAnimation(_colorType+"_new");
				_candyEffect.transform.parent = _MainObj.transform;
				
				_candyEffect.transform.localPosition = new Vector3 (0,0,-5);
			}
			_blockDisobj.transform.parent = _MainObj.transform;
			_blockDropDisobj.transform.parent = _MainObj.transform;
			_downEffect.transform.parent = _MainObj.transform;
			_IdleEffect.transform.parent = _MainObj.transform;
			
			_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_downEffect.transform.localPosition = new Vector3 (0,0,-5);
			_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);

			if(this is NormalCandyBlock && _magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
				_blockDisobj.SetActive(false);
				_blockDropDisobj.SetActive(false);
				_downEffect.SetActive(false);
				_IdleEffect.SetActive(false);
				_candyEffect.SetActive(true);
				
				// The tween moves the object to its current position, so nothing moves. It only
				// delays candyCompleteSet by 0.583 s, which receives the object as parms[0].
				GameObject a = new GameObject();
				HOTween.To(a.transform,0.583f,new TweenParms().Prop("position",a.transform.position)
					.OnComplete(candyCompleteSet,a));
			}else{
				_blockDisobj.SetActive(true);
				_blockDropDisobj.SetActive(false);
				_downEffect.SetActive(false);
				_IdleEffect.SetActive(false);
			}



			// Runs again because the block sprite was just rebuilt and may need removing under an
			// obstacle.
			effectnameSetting ();
		}
	}
	
	/// <summary>
	/// Ends the candy intro by destroying the timer object and showing the normal sprite. It
	/// returns early if any child is gone, for example after the block was rebuilt or removed
	/// during the delay.
	/// </summary>
	void candyCompleteSet(TweenEvent __data){
		GameObject a = __data.parms[0] as GameObject;
		s_util.destroyGameObject(a);

		if(_blockDisobj == null || _blockDropDisobj == null || _downEffect == null || _IdleEffect == null || _candyEffect == null){return;}
		_blockDisobj.SetActive(true);
		_blockDropDisobj.SetActive(false);
		_downEffect.SetActive(false);
		_IdleEffect.SetActive(false);
		_candyEffect.SetActive(false);
	}
	// 매직블럭 타입 체크
	void magicblockSetting(){
		if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
			if(_blockType == BlockDefine.DB_BLOCK_COLOR_WILD || _colorType == BlockDefine.DB_BLOCK_COLOR_WILD){
				_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_WILD;
			} else if(_blockType == string.Empty){
				return;
			} else if(_blockType.Substring(0, 2) == BlockDefine.DB_BLOCK_HORIZONTAL_FIRST_NAME){
				_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL;
			} else if(_blockType.Substring(0, 2) == BlockDefine.DB_BLOCK_VERTICAL_FIRST_NAME){
				_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_VERTICAL;
			} else if(_blockType.Substring(0, 2) == BlockDefine.DB_BLOCK_CROSS_FIRST_NAME){
				_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_CROSS;
			} else {
				_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
			}
		}
	}
	// 장애블록 타입 체크
	void obstacleSetting(){
		if (_obstacletype != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE && (_obstacletype.Substring(0, 2) != BlockDefine.DB_BLOCK_OBSTACLE_DUCK || _direction == "center")) {
			
			if(_obstacletype != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE && _obstacletype != string.Empty && _obstacletype != null){
				// Obstacles whose code starts with DB_OBSTACLE_C_FIRST_NAME keep the block sprite
				// underneath. All other obstacles remove it.
				if(_obstacletype.Substring(0,1) == BlockDefine.DB_OBSTACLE_C_FIRST_NAME){
					
				} else if(_blockDisobj != null){
					s_util.destroyGameObject(_blockDisobj);
					_blockDisobj = null;
				}
			}	else {
				return;
			}
			// The two-character kind is taken before padding. Sprite names below are that kind
			// followed by "0_" and a suffix.
			string _obstacletypename = _obstacletype.Substring(0, 2);
			
			if(_obstacletype.Length == 2){
				// A bare kind such as "AB" becomes "AB0", so later code always sees a value digit.
				_obstacletype = _obstacletype + "0";
			}
			if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_down");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_drop");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_down");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_drop");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_down");
				// A sponge forces no magic type and a random block type. This affects later colour
				// resolution and magicblockSetting, not sprites that are already built.
				if(_magicBlockType != BlockDefine.MAGICBLOCK_TYPE_NONE){
					_magicBlockType = BlockDefine.MAGICBLOCK_TYPE_NONE;
				}
				if(_blockType != BlockDefine.DB_BLOCK_COLOR_RANDOM){
					_blockType = BlockDefine.DB_BLOCK_COLOR_RANDOM;
						
				}
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_multy");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_RUBBER_CONE_FACTORY) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_action");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_ROTATER) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB) {
				// The bomb uses fixed sprite names whatever its code says, plus a text child 9
				// units below centre and in front of the obstacle layer.
				_obstacleDisobj = s_util.setUnity2DAnimation ("C50_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation ("C50_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("C50_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("C50_normal");
				_obstacleBombText = s_util.setUnity2DAnimation("Bomb_text");
				_obstacleBombText.transform.parent = _MainObj.transform;
				_obstacleBombText.transform.localPosition = new Vector3 (0,-9,-12);
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_OBSTRUCT) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ICE) {
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_1) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("OF");
				_obstacledownEffect = s_util.setUnity2DAnimation ("OF");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("OF");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("OF_Idle");
				
				// Freezer 1 reuses freezer 2's sprites with the normal and idle children rotated
				// 180 degrees on Z. The drop and down children stay unrotated.
				s_util.setSprRotateZ(_obstacleDisobj,180);
				s_util.setSprRotateZ(_obstacleIdleEffect,180);
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_2) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("OF");
				_obstacledownEffect = s_util.setUnity2DAnimation ("OF");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("OF");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("OF_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_3) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("OFD");
				_obstacledownEffect = s_util.setUnity2DAnimation ("OFD");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("OFD");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("OFD_Idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_4) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("OFU");
				_obstacledownEffect = s_util.setUnity2DAnimation ("OFU");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("OFU");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("OFU_Idle");

			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("Oq");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Oq");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Oq");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Oq_action");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY2) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("Ow");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Ow");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Ow");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Ow_action");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY3) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("Oe");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Oe");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Oe");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Oe_action");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_BALLOON_FACTORY4) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("Or");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Or");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Or");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Or_action");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY
				|| _obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY2
				|| _obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY3
				|| _obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TUBE_FACTORY4) {
				_obstacleDisobj = s_util.setUnity2DAnimation ("Oa_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Oa_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Oa_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Oa_idle");
			} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_DUCK) {	// 방해블록 오리.
				_obstacleDisobj = s_util.setUnity2DAnimation ("Eff_Ducktube_step01");
				_obstacledownEffect = s_util.setUnity2DAnimation ("Eff_Ducktube_step01");
				_obstacleDropDisobj = s_util.setUnity2DAnimation ("Eff_Ducktube_step01");
				_obstacleIdleEffect = s_util.setUnity2DAnimation ("Eff_Ducktube_step01");

				// The duck's four obstacle children exist only so the shared null checks see an
				// obstacle. They stay hidden and unparented because this branch returns before the
				// parenting step.
				_obstacleDisobj.SetActive(false);
				_obstacledownEffect.SetActive(false);
				_obstacleDropDisobj.SetActive(false);
				_obstacleIdleEffect.SetActive(false);


				_duckobj1 = s_util.setUnity2DAnimation ("Eff_Ducktube_step01");
				_duckobj2 = s_util.setUnity2DAnimation ("Eff_Ducktube_step02_normal");
				_duckobj2_action = s_util.setUnity2DAnimation ("Eff_Ducktube_step02");
				_duckobj3 = s_util.setUnity2DAnimation ("Eff_Ducktube_step03_normal");
				_duckobj3_action = s_util.setUnity2DAnimation ("Eff_Ducktube_step03");
				_duckobj4 = s_util.setUnity2DAnimation ("Eff_Ducktube_step04_normal");
				_duckobj4_action = s_util.setUnity2DAnimation ("Eff_Ducktube_step04");
				_duckobj5_action = s_util.setUnity2DAnimation ("Eff_Ducktube_step05");
				_duckobjAction = s_util.setUnity2DAnimation ("Eff_Ducktube_action");

				_duckobj1.transform.parent = _MainObj.transform;
				_duckobj2.transform.parent = _MainObj.transform;
				_duckobj2_action.transform.parent = _MainObj.transform;
				_duckobj3.transform.parent = _MainObj.transform;
				_duckobj3_action.transform.parent = _MainObj.transform;
				_duckobj4.transform.parent = _MainObj.transform;
				_duckobj4_action.transform.parent = _MainObj.transform;
				_duckobj5_action.transform.parent = _MainObj.transform;
				_duckobjAction.transform.parent = _MainObj.transform;

				// Every duck sprite is offset by (40,-40), half of the 80-pixel cell on each axis.
				_duckobj1.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj2.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj2_action.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj3.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj3_action.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj4.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj4_action.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobj5_action.transform.localPosition = new Vector3 (40,-40,-10);
				_duckobjAction.transform.localPosition = new Vector3 (40,-40,-10);

				_duckobj1.SetActive(true);	// 체력 넉넉.
				_duckobj2.SetActive(false);
				_duckobj2_action.SetActive(false);
				_duckobj3.SetActive(false);
				_duckobj3_action.SetActive(false);
				_duckobj4.SetActive(false);
				_duckobj4_action.SetActive(false);
				_duckobj5_action.SetActive(false);
				_duckobjAction.SetActive(false);
				// Skips the shared parenting, the random-obstacle offset and the rubber-cone
				// intro.
				return;

			} else {
				// Unlisted kinds use their "_normal" sprite for all four states.
				_obstacleDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacledownEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleDropDisobj = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
				_obstacleIdleEffect = s_util.setUnity2DAnimation (_obstacletypename+"0_normal");
			}
			
			_obstacleDisobj.transform.parent = _MainObj.transform;
			_obstacledownEffect.transform.parent = _MainObj.transform;
			_obstacleDropDisobj.transform.parent = _MainObj.transform;
			_obstacleIdleEffect.transform.parent = _MainObj.transform;
			
			_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);

			if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {
				// The random-colour obstacle sits 10 units lower, except for its idle child.
				_obstacleDisobj.transform.localPosition = new Vector3 (0,-10,-10);
				_obstacleDropDisobj.transform.localPosition = new Vector3 (0,-10,-10);
				_obstacledownEffect.transform.localPosition = new Vector3 (0,-10,-10);
			}

			// A newly spawned rubber cone plays its idle animation for 0.7 s (1.4*0.5).
			// removeDownDeleget then restores the normal look and clears the flag.
			if(_isrubberConeNew){
				_obstacleDisobj.SetActive(false);
				_obstacledownEffect.SetActive(false);
				_obstacleDropDisobj.SetActive(false);
				_obstacleIdleEffect.SetActive(true);
				
				GameObject a = new GameObject();
				HOTween.To(a.transform,1.4f*0.5f,new TweenParms().Prop("position",new Vector3(a.transform.position.x,a.transform.position.y,a.transform.position.z))
					.OnComplete(removeDownDeleget,a));
				
			}else{
				_obstacleDisobj.SetActive(true);
				_obstacledownEffect.SetActive(false);
				_obstacleDropDisobj.SetActive(false);
				_obstacleIdleEffect.SetActive(false);
			}
			
		}
	}

	/// <summary>
	/// Runs when the posSetting tween ends. It destroys the marker object and snaps the root
	/// exactly onto x, y as they are at completion.
	/// </summary>
	void changeComplete(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
		s_util.setSpritePosition (_MainObj, x, y, 40);

	}
	// 포지션 셋팅
	protected void posSetting(bool __isTween = false){
		x = (_posX * 80)+40;
		y = ((_posY-3) * 80) -40;
		if(__isTween){

			GameObject _temp = new GameObject();
			s_util.setSpritePosition (_temp, x, y, 40);
			HOTween.To(_MainObj.transform,0.25f,new TweenParms().Prop("position",new Vector3(_temp.transform.position.x,_temp.transform.position.y,_MainObj.transform.position.z))
				.OnComplete(changeComplete,_temp));
		} else {
			s_util.setSpritePosition (_MainObj, x, y, 40);
		}
	}
	// 포지션 변경
	public void posChange(int __posX, int __posY, bool __isdataonly = true, bool __istween = false){
		_posX = __posX;
		_posY = __posY;
		if(!__isdataonly){
			posSetting(__istween);
		}
	}

	// 좌표데이터로 위치 조정
	public void SetChangedPosition(int __x, int __y){
		s_util.setSpritePosition (_MainObj, __x, __y, 40);
	}
	// 포지션 변경
	public void tweenChange(int __posX, int __posY){
		_posX = __posX;
		_posY = __posY;
		
		int X = (__posX * 80)+40;
		int Y = ((__posY-3) * 80) -40;
		HOTween.To(_MainObj.transform,0.3f,new TweenParms().Prop("position",new Vector3(X,Y,_MainObj.transform.position.z)));
	}

	/// <summary>
	/// Plays the obstacle idle animation for a caller-chosen delay, then removeDownDeleget restores
	/// the normal look. The four obstacle children must exist.
	/// </summary>
	public void RubberCornNew(float _idleDelay){
		_obstacleDisobj.SetActive(false);
		_obstacledownEffect.SetActive(false);
		_obstacleDropDisobj.SetActive(false);
		_obstacleIdleEffect.SetActive(true);
		
		GameObject a = new GameObject();
		HOTween.To(a.transform,_idleDelay,new TweenParms().Prop("position",new Vector3(a.transform.position.x,a.transform.position.y,a.transform.position.z))
			.OnComplete(removeDownDeleget,a));
	}

	/// <summary>
	/// Snaps the root to its grid cell, shows the down child on both layers, then restores the
	/// normal look after 0.933 s through removeDownDeleget. The position is set before the _MainObj
	/// null check.
	/// </summary>
	public void BlockDownEffect(){
		x = (_posX * 80)+40;
		y = ((_posY-3) * 80) -40;

		s_util.setSpritePosition (_MainObj, x, y, 40);

		if (_MainObj == null) {
			return;	
		}

		if (_blockDisobj != null) {
			if(_blockDisobj == null || _blockDropDisobj == null || _downEffect == null || _IdleEffect == null){return;}
			_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_downEffect.transform.localPosition = new Vector3 (0,0,-5);
			_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);

			// The landing sound plays only when the third character of _colorType is "8" and
			// effects are enabled.
			if(_colorType.Substring(2, 1) == "8"&& GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.BRINGDOWN_ONLAND);
			_blockDisobj.SetActive(false);
			_blockDropDisobj.SetActive(false);
			_downEffect.SetActive(true);
			_IdleEffect.SetActive(false);
		}
		
		if (_obstacleDisobj != null) {
			if(_obstacleDisobj == null || _obstacleDropDisobj == null || _obstacledownEffect == null || _obstacleIdleEffect == null){return;}
			_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);
			
			_obstacleDisobj.SetActive(false);
			_obstacleDropDisobj.SetActive(false);
			_obstacledownEffect.SetActive(true);
			_obstacleIdleEffect.SetActive(false);
		}
		
		GameObject a = new GameObject();
		HOTween.To(a.transform,0.933f ,new TweenParms().Prop("position",new Vector3(a.transform.position.x,a.transform.position.y,a.transform.position.z))
			.OnComplete(removeDownDeleget,a));
	}

	
	/// <summary>
	/// Shared end-of-timer callback for landing, rubber-cone and spawn timers. It destroys the
	/// timer object, shows the normal child on each layer that exists and clears the new-cone flag.
	/// </summary>
	void removeDownDeleget(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
		if (_blockDisobj != null) {
			_blockDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_blockDropDisobj.transform.localPosition = new Vector3 (0,0,-5);
			_downEffect.transform.localPosition = new Vector3 (0,0,-5);
			_IdleEffect.transform.localPosition = new Vector3 (0,0,-5);
			_blockDisobj.SetActive(true);
			_blockDropDisobj.SetActive(false);
			_downEffect.SetActive(false);
			_IdleEffect.SetActive(false);
		}
		if (_obstacleDisobj != null) {
			_obstacleDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleDropDisobj.transform.localPosition = new Vector3 (0,0,-10);
			_obstacledownEffect.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleIdleEffect.transform.localPosition = new Vector3 (0,0,-10);
			_obstacleDisobj.SetActive(true);
			_obstacleDropDisobj.SetActive(false);
			_obstacledownEffect.SetActive(false);
			_obstacleIdleEffect.SetActive(false);
		}

		_isrubberConeNew = false;
	}


	
	/// <summary>
	/// Runs when the flying candy reaches the target icon. It spawns the "EB1"+digit burst at the
	/// arrival point at z -100, keeps it 0.817 s through CandyComplete1, plays the collect sound
	/// and asks the Game component to check the candy gauge.
	/// </summary>
	void CandyComplete(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
		GameObject a = null;
		a = s_util.setUnity2DAnimation("EB1"+_colorType.Substring(2, 1));
		a.transform.position = new Vector3(_temp.transform.position.x,_temp.transform.position.y,-100);

		HOTween.To(a.transform,0.817f,new TweenParms().Prop("position",a.transform.position)
			.Ease(EaseType.EaseInBack)	
			.OnComplete(CandyComplete1,a));
		if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.CANDY_COLLECT);
		
		GameObject.Find("MainGame").GetComponent<Game>().checkCandyGauge();
	}	
	void CandyComplete1(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
	}
	


	
	/// <summary>
	/// Removes the block in two independent parts. The block part runs only if the root and block
	/// sprite exist, and it destroys the root. The obstacle part runs only if obstacle sprites
	/// exist. __isObsticle suppresses the block's burst and candy effects and the EC6 obstacle
	/// effect.
	/// </summary>
	public void deinit(bool __isObsticle = false){
		if (_MainObj != null && _blockDisobj != null) {
			if(isDonwAni){
				_blockDisobj.SetActive(true);
			}

			// A block whose third character is "8" with no obstacle flies a "duck_out" sprite to
			// the "Icon_Bringdown_br" object over 1.5 s. Its colour is set to DB_BLOCK_COLOR_1
			// first. With an obstacle present, neither branch runs and the children are left as
			// they are.
			if(_colorType.Substring(2, 1) == "8" && _obstacletype == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE){

				_colorType = BlockDefine.DB_BLOCK_COLOR_1;
				GameObject a = null;
				a= s_util.setUnity2DAnimation("duck_out");
				
				if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.BRINGDOWN_ONCOMPLETE);
				a.transform.position = new Vector3(_blockDisobj.transform.position.x,_blockDisobj.transform.position.y,-100);
				HOTween.To(a.transform,1.5f,new TweenParms().Prop("position",GameObject.Find("Icon_Bringdown_br").transform.position)
					.Ease(EaseType.EaseInBack)	
					.OnComplete(duckComplete,a));
			} else if(_colorType.Substring(2, 1) != "8"){
				_blockDisobj.SetActive(false);
				_blockDropDisobj.SetActive(false);
				if(_downEffect != null){
					_downEffect.SetActive(false);
				}
				_IdleEffect.SetActive(false);

			

				// Digit "0" is remapped to DB_BLOCK_COLOR_1 before the effect names are built from
				// the third character.
				if(_colorType.Substring(2, 1) == "0"){
					_colorType = BlockDefine.DB_BLOCK_COLOR_1;
				}

				if(!__isObsticle){
					if(this is NormalCandyBlock && _magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
						// Digit "9" maps to the same burst as digit 1; every other digit d uses
						// "EB1"+d.
						string _candyname = "EB1"+_colorType.Substring(2,1);
						if(_colorType.Substring(2, 1) == "9" ){
							_candyname = "EB11";
						}
						// The candy counter rises as soon as removal starts. CandyComplete checks
						// the gauge only after the 1.2 s flight to 30 pixels right of the candy
						// target icon.
						GlobalVariable.c_gv.myCandyCount++;
						if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.CANDY_GET);
						_removeEffect =	s_util.setUnity2DAnimation(_candyname);
						_removeEffect.transform.position = _MainObj.transform.position;
						HOTween.To(_removeEffect.transform,0.6f,new TweenParms().Prop("position",_removeEffect.transform.position)
							.OnComplete(duckComplete,_removeEffect));
						GameObject a = null;
						a= s_util.setUnity2DAnimation(_colorType+"_out");
						a.transform.position = new Vector3(_blockDisobj.transform.position.x,_blockDisobj.transform.position.y,-100);
						HOTween.To(a.transform,1.2f,new TweenParms().Prop("position",new Vector3(GameObject.Find("target_icon_candy").transform.position.x+30 , GameObject.Find("target_icon_candy").transform.position.y, GameObject.Find("target_icon_candy").transform.position.z))
							.Ease(EaseType.EaseInBack)	
							.OnComplete(CandyComplete,a));
					} else {

						// Non-candy blocks use the "EB0" burst family for 0.533 s, again with
						// digit 9 mapped to 1.
						string _candyname = "EB0"+_colorType.Substring(2,1);
						if(_colorType.Substring(2, 1) == "9" ){
							_candyname = "EB01";
						}
						_removeEffect =	s_util.setUnity2DAnimation(_candyname);
						_removeEffect.transform.position = _MainObj.transform.position;
						HOTween.To(_removeEffect.transform,0.533f,new TweenParms().Prop("position",_removeEffect.transform.position)
							.OnComplete(duckComplete,_removeEffect));
					}
				}

			}

			if(_downEffect != null){
				s_util.destroyGameObject(_downEffect);
				_downEffect = null;
			}
			s_util.destroyGameObject(_MainObj);
		}

		if (_obstacleDisobj != null) {
			_obstacleDisobj.SetActive(false);
			_obstacleDropDisobj.SetActive(false);
			_obstacledownEffect.SetActive(false);
			_obstacleIdleEffect.SetActive(false);
			// Random and bomb obstacles spawn no removal effect here and only mark the block
			// removed.
			if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {
				_isremoved = true;
			}else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB) {
				_isremoved = true;
			}else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_DUCK) {
				// A duck returns at once, so _isremoved is not set at the end.
				return;
			}else {
				_removeEffect =	s_util.setUnity2DAnimation(_effectName);
				// Lifetime of the removal effect. Names that match none of the cases below keep 0
				// and are destroyed when a zero-length tween ends.
				float _livetime=0;
				// For EO1, EO4 and EO5 the mission is reported only when getNextObstacleDataStr is
				// empty; the base version always returns empty. EC10, EC20 and EC7 always report.
				if(_effectName == "EO1"){
					if(getNextObstacleDataStr() == string.Empty){
						GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"O1");
					}
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.STONE_DESTROY);
					_livetime = 0.5f;
				}
				if(_effectName == "EC10"){
					GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"C1");
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_ROPE);
					_livetime = 1.583f;
				}

				if(_effectName == "EC20"){
					GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"C2");
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_BUBBLE);
					_livetime = 0.4f;
				}
				if(_effectName == "EO4"){
					if(getNextObstacleDataStr() == string.Empty){
						GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"O4");
					}
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_TIRE);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.5f;
				}

				if(_effectName == "EO5"){
					if(getNextObstacleDataStr() == string.Empty){
						GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"O5");
					}
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_LAVACONE);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.267f;
				}

				if(_effectName == "EO7"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_LAVACONE);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.367f;
				}

				if(_effectName == "EC3"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.ROPE_DESTROY2);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 1.25f;
				}

				if(_effectName == "EO8"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.STONE_DESTROY);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.917f;
				}

				if(_effectName == "EO9"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_PROPELLER_DESTROY);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.583f;
				}

				if(_effectName == "EOa"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_TUBEFACTORY_DESTROY);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.833f;
				}

				if(_effectName == "EC6"){
					if(!__isObsticle){
						if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_CAGE_DETROY);
						s_util.destroyGameObject(_MainObj);
						_livetime = 0.833f;
					}
				}

				if(_effectName == "EC7"){
					GameObject.Find("GameManager").GetComponent<GameManager>()._topUI.CollectMissionCheck(_colorType,_posX,_posY,true,"C7");
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.OBSTACLE_ICE_DETROY);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 0.733f;
				}
				// Freezer effects follow the freezer direction: freezer 2 rotates the effect 180
				// degrees, freezers 3 and 4 replace it with their own effect, and freezer 1 keeps
				// it unchanged.
				if(_effectName == "EOF"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.ICEGENERATOR_DESTROY);
					s_util.destroyGameObject(_MainObj);		
					_livetime = 0.7f;
					

					if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_2) {
						s_util.setSprRotateZ(_removeEffect,180);
					} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_3) {
						s_util.destroyGameObject (_removeEffect);
						_removeEffect = s_util.setUnity2DAnimation ("EOFD");
					} else if (_obstacletype.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FREEZER_4) {
						s_util.destroyGameObject (_removeEffect);
						_removeEffect = s_util.setUnity2DAnimation ("EOFU");
					}
				}
				if(_effectName == "EC9"){
					if(GlobalVariable.c_gv.bEff_on) 	AudioController.Play(SoundCommon.ROPE_DESTROY2);
					s_util.destroyGameObject(_MainObj);						
					_livetime = 1.25f;
				}
				if(_effectName == "EOq" 
				   || _effectName == "EOw" 
				   || _effectName == "EOe" 
				   || _effectName == "EOr"
				   ){
					if(GlobalVariable.c_gv.bEff_on) AudioController.Play(SoundCommon.BUBBLE_FISH_DESTROY);
					s_util.destroyGameObject(_MainObj);
					_livetime = 0.167f;
				}
				// The effect starts at the obstacle sprite's position and moves 10 units back on z
				// over _livetime, then duckComplete destroys it.
				_removeEffect.transform.position = _obstacleDisobj.transform.position;
				HOTween.To(_removeEffect.transform,_livetime,new TweenParms().Prop("position",new Vector3(_removeEffect.transform.position.x,_removeEffect.transform.position.y,_removeEffect.transform.position.z-10))
					.OnComplete(duckComplete,_removeEffect));
			}
		}
		_isremoved = true;
	}

	/// <summary>
	/// Generic callback that destroys the object passed as parms[0]. Candy, burst, duck-out and
	/// obstacle effects all use it.
	/// </summary>
	void duckComplete(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
	}


	/// <summary>
	/// Signature of a tk2d animation-completion callback. This one destroys _obstacleRemoveEffect.
	/// </summary>
	void removeObstacleDeleget(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip id){
		s_util.destroyGameObject(_obstacleRemoveEffect);
	}
	void removeDeleget(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip id){
	}

	public string effectName(){
		return _effectName;	
	}
	/// <summary>
	/// Matching removal needs _isRemoveAble. Magic-block and wild removal accept either flag. Item,
	/// none, none-no-drop and combine removal always succeed. Any other code returns false.
	/// </summary>
	public bool removeAbleCheck(int __removeType){
		if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MATCHING){
			if(_isRemoveAble){
				return true;
			}
		} else if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK ||__removeType == BlockDefine.BLOCK_REMOVE_TYPE_MAGICBLOCK_WILD ){
				
			if(_isRemoveAble || _isAroundRemoveAble){
				return true;
			}
		} else if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_ITEM){
			return true;
		} else if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_NONE){
			return true;
		} else if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_NONE_NODROP){
			return true;
		} else if(__removeType == BlockDefine.BLOCK_REMOVE_TYPE_COMBINE){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns the final character of _colorType as a number, so "B03" gives 3. Empty or EMPTY
	/// gives 0. A value whose last character is not a digit makes int.Parse throw.
	/// </summary>
	public int getColor(){
		
		if(_colorType == BlockDefine.DB_BLOCK_COLOR_EMPTY || _colorType == string.Empty){
			return 0;
		}
		return int.Parse(_colorType.Substring(_colorType.Length-1,1));
	}

	public int getMagicBlock(){
		return _magicBlockType;
	}
	
	
	/// <summary>
	/// Shows a hint only when a block sprite exists. It adds a "hint_effect" child at the root's
	/// centre and shows the idle look on both layers. A 1-second scale tween on the block sprite
	/// then serves as the timer for hintComple.
	/// </summary>
	public void frameSetting(int __frame){
		if (_blockDisobj) {
			if(__frame == FRAME_DROP_COMPELTE ||__frame == FRAME_IDLE){
				GameObject a = s_util.setUnity2DAnimation("hint_effect");
				a.transform.parent =_MainObj.transform;
				a.transform.localPosition = new Vector3(0,0,0);
				if (_blockDisobj != null) {
					_blockDisobj.SetActive(false);
					_blockDropDisobj.SetActive(false);
					_downEffect.SetActive(false);
					_IdleEffect.SetActive(true);
				}
				if (_obstacleDisobj != null) {
					_obstacleDisobj.SetActive(false);
					_obstacleDropDisobj.SetActive(false);
					_obstacledownEffect.SetActive(false);
					_obstacleIdleEffect.SetActive(true);
				}
				HOTween.To(_blockDisobj.transform,1f,new TweenParms().Prop("localScale",new Vector3(1f,1f,1f))
					.OnComplete(hintComple,a));
			}
		}
	}
	
	/// <summary>
	/// Destroys the hint child and returns both layers to the normal look.
	/// </summary>
	void hintComple(TweenEvent __data){
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);
		if (_blockDisobj != null) {
			_blockDisobj.SetActive(true);
			_blockDropDisobj.SetActive(false);
			_downEffect.SetActive(false);
			_IdleEffect.SetActive(false);
		}
		if (_obstacleDisobj != null) {
			_obstacleDisobj.SetActive(true);
			_obstacleDropDisobj.SetActive(false);
			_obstacledownEffect.SetActive(false);
			_obstacleIdleEffect.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets the magic type and rewrites _colorType around the current colour digit. Colour 3 with
	/// NONE gives "B03"; with an empty colour, getColor's 0 gives "B00". The result is copied to
	/// _blockType so later classification agrees. No sprites are rebuilt here; colorSetting builds
	/// them from the new _colorType.
	/// </summary>
	public void magicBlockType(int value){
		_magicBlockType = value;
		if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL){
			_colorType = BlockDefine.DB_BLOCK_HORIZONTAL_FIRST_NAME+getColor().ToString();
		} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_VERTICAL){
			_colorType = BlockDefine.DB_BLOCK_VERTICAL_FIRST_NAME+getColor().ToString();
		} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_CROSS){
			_colorType = BlockDefine.DB_BLOCK_CROSS_FIRST_NAME+getColor().ToString();
		} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_NONE){
			_colorType = "B0"+getColor().ToString();
		} else	if(_magicBlockType == BlockDefine.MAGICBLOCK_TYPE_WILD){
			_colorType = BlockDefine.DB_BLOCK_COLOR_WILD;
		}
		_blockType = _colorType;
	}
	
	/// <summary>
	/// The empty base result tells deinit this is the obstacle's last layer, so the mission
	/// collection is reported.
	/// </summary>
	public virtual string getNextObstacleDataStr(){
		return string.Empty;
	}
	public virtual void playRemoveSound(){
		
	}

	/// <summary>
	/// On init with a value of 0, the bomb count is drawn from [70% of the move count, move count)
	/// and clamped to 5..30. For 20 moves that is 14 + Next(0,6), giving 14..19. For 50 moves it is
	/// 35..49, clamped to 30. For 4 moves it is 2..3, raised to 5.
	/// </summary>
	public virtual void txtSetting(bool __init = false){
		
		if(__init){
			if(_obstacleValue == 0){
				int _singleValue = (int)(GlobalVariable.c_gv._moveCount* 0.7f);
				int _bombValue = GlobalVariable.c_gv._moveCount;
				int _subValue = _bombValue-_singleValue;
				int _ranValue = rNum.Next(0,_subValue);
				_ranValue = _singleValue+_ranValue;
				if(_ranValue< MIN_COUNT){
					_ranValue = MIN_COUNT;
				} else if(_ranValue> MAX_COUNT){
					_ranValue = MAX_COUNT;
				}
				_obstacleValue = _ranValue;
			}
		}
		if(_obstacleBombText != null){
			_obstacleBombText.GetComponent<tk2dTextMesh>().text = _obstacleValue.ToString();
		}
	}
	
	/// <summary>
	/// Sets no name; it only destroys the block sprite when the obstacle code starts with
	/// DB_OBSTACLE_FIRST_NAME, and does nothing for NONE.
	/// </summary>
	void effectnameSetting(){
		if(_obstacletype == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE){
			return;
		} else if(_obstacletype.Substring(0,1) == BlockDefine.DB_OBSTACLE_FIRST_NAME){
			if(_blockDisobj != null){
				s_util.destroyGameObject(_blockDisobj);
			}
		}
	}

	// 오리 공격.
	public void hit() {
		BlockData db_o = null;
		if (_direction == DIRECTION_CENTER) {									// 오리 본체.
			hitAction();
		} else if (_direction == DIRECTION_RIGHT) {								// 오리 날개.
			db_o = GameObject.Find("GameManager").GetComponent<GameManager>()._blockUtil.getBlock(_posX-1,_posY); // 기준 배치( 오른쪽 )
		} else if (_direction == DIRECTION_DOWN) {
			db_o = GameObject.Find("GameManager").GetComponent<GameManager>()._blockUtil.getBlock(_posX,_posY-1); // 기준 배치( 아래 )
		} else if (_direction == DIRECTION_DOWN_RIGHT) {
			db_o = GameObject.Find("GameManager").GetComponent<GameManager>()._blockUtil.getBlock(_posX-1,_posY-1); // 기준 배치( 오른쪽 아래 )
		}

		if (db_o != null) {
			if (db_o is Obstacle_Duck) {
				db_o.hitAction ();
			}
		}
	}

	// 오리별로 스프라이트 달라짐 처리.
	public void hitAction() {
		if(!_attactAble)
			return;
		
		_attactAble = false;
		_life--;
		if (_life == 3) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(true);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 2) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(true);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 1) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(true);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 0) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(true);
			_duckobjAction.SetActive(false);
		}

		GameObject a = new GameObject();
		HOTween.To(a.transform,0.5f,new TweenParms().Prop("position",new Vector3(a.transform.position.x,a.transform.position.y,a.transform.position.z))
			.OnComplete(removeDuckDeleget,a));

		if (GlobalVariable.c_gv.bEff_on)
			AudioController.Play (SoundCommon.DUCKTUBE_HIT);

	}

	/// <summary>
	/// Shows the resting sprite for _life 3, 2 or 1. At 0 it plays the final duck animation and
	/// starts a 1-second timer for removeDuckDeleget1.
	/// </summary>
	void removeDuckDeleget(TweenEvent __data){

		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);


		if (_life == 3) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(true);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 2) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(true);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 1) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(true);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(false);
		} else if (_life == 0) {
			_duckobj1.SetActive(false);
			_duckobj2.SetActive(false);
			_duckobj2_action.SetActive(false);
			_duckobj3.SetActive(false);
			_duckobj3_action.SetActive(false);
			_duckobj4.SetActive(false);
			_duckobj4_action.SetActive(false);
			_duckobj5_action.SetActive(false);
			_duckobjAction.SetActive(true);

			// 오리 사라짐 처리.
			GameObject a = new GameObject();
			HOTween.To(a.transform,1f,new TweenParms().Prop("position",new Vector3(a.transform.position.x,a.transform.position.y,a.transform.position.z))
				.OnComplete(removeDuckDeleget1,a));

		}			
	}

	/// <summary>
	/// Hides all nine duck sprites once the final animation has had its second.
	/// </summary>
	void removeDuckDeleget1(TweenEvent __data) {
		GameObject _temp = __data.parms[0] as GameObject;
		s_util.destroyGameObject(_temp);

		_duckobj1.SetActive(false);
		_duckobj2.SetActive(false);
		_duckobj2_action.SetActive(false);
		_duckobj3.SetActive(false);
		_duckobj3_action.SetActive(false);
		_duckobj4.SetActive(false);
		_duckobj4_action.SetActive(false);
		_duckobj5_action.SetActive(false);
		_duckobjAction.SetActive(false);
	}

	public string get_direction(){
		return _direction;
	}

	public int get_life(){
		return _life;
	}
}
