/*
 * Spawns short-lived visual effects on a board whose cells are 80 units apart: floating score
 * numbers, block-clear flashes, projectiles that fly to a block, and a staged animation for a
 * newly created special block. Most effects start a HOTween tween whose OnComplete callback gets
 * the spawned objects through its parameters and destroys them. Several tweens target the object's
 * current position, so they only act as timers. The new-special-block sequence runs through two
 * coroutines, and setNewMagicBlock sets the shared isDown flag so that pending coroutine stages
 * spawn nothing more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using DorteRia.Global;

public class EffectManager : MonoBehaviour
{
	public static int LAYER_EFFECT = 0;
	public static int LAYER_BLOCK = 1;
	public static int LAYER_TILE = 2;


	// 블럭 삭제 이펙트 tk2danimSprite
	public tk2dSpriteAnimation Block_Effect;
	
	private GameObject _effectLayer;
	private GameObject _blockSwapArea;
	private GameObject _finaleEffect;
	
	public GameManager _gameManager;

	#region 초기화
	/// <summary>
	/// Each call creates another empty GameObject in the scene and overwrites the stored reference.
	/// </summary>
	public void EffectManagerInit()
	{
		_effectLayer = new GameObject();
	}
	#endregion

	#region Score Effect add
	/// <summary>
	/// Tile scores are placed directly at world depth -80 with their text set by hand; other scores
	/// go through s_util.setTextMesh at depth 1500.
	/// </summary>
	public void addScoreEffect(int __score, float __posX, float __posY, bool isTile = false)
	{
		GameObject obj = s_util.LoadTextMesh("ScoreNum_block");
		if(isTile == true)
		{
			obj.transform.position = new Vector3(__posX, __posY, -80);
			obj.GetComponent<tk2dTextMesh>().text = __score.ToString();
		}
		else
		{
			s_util.setTextMesh(obj, __score.ToString(), __posX, __posY, 1500);
		}
		obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		// The number starts at 0.3 scale and then runs three chained 0.4 s tweens: grow to full
		// size, rise 20 units, shrink to 0.2. It is destroyed after about 1.2 s.
		HOTween.To(obj.transform,0.4f,new TweenParms().Prop("localScale",new Vector3(1f,1f,1f)).OnComplete(scoreStep1, obj));
	}
	
	/// <summary>
	/// The object arrives as parms[0] because the OnComplete call passed it. The rise is measured
	/// from wherever the object is when this callback fires.
	/// </summary>
	private void scoreStep1(TweenEvent __data)
	{
		GameObject obj = (__data.parms[0]) as GameObject;
		HOTween.To(obj.transform,0.4f,new TweenParms().Prop("position",new Vector3(obj.transform.position.x, obj.transform.position.y+20f, obj.transform.position.z)).OnComplete(scoreStep2, obj));
	}
	private void scoreStep2(TweenEvent __data)
	{
		GameObject obj = (__data.parms[0]) as GameObject;
		HOTween.To(obj.transform,0.4f,new TweenParms().Prop("localScale",new Vector3(0.2f, 0.2f, 0.2f)).OnComplete(scoreStep3, obj));
	}
	private void scoreStep3(TweenEvent __data)
	{
		GameObject obj = (__data.parms[0]) as GameObject;
		s_util.destroyGameObject(obj);
	}
	#endregion

	/// <summary>
	/// There is only one effect instance: the shared Block_Effect is moved and replayed. A second
	/// call before the clip ends moves and restarts that same effect.
	/// </summary>
	public void showDEstroyBlockEffect(string __type, GameObject __obj)
	{
		// 블럭위치에위치변경
		Block_Effect.transform.position = __obj.transform.position;
		// tk2d Player 가져옴
		tk2dAnimatedSprite block_Animator = Block_Effect.GetComponent<tk2dAnimatedSprite>();
		block_Animator.Play("E"+__type);
		block_Animator.animationCompleteDelegate += showDEstroyBlockEffectDelegate;

	}
	private void showDEstroyBlockEffectDelegate(tk2dAnimatedSprite anim, int id)
	{
	}

	#region effect add
	/// <summary>
	/// The flash type is chosen by comparing __name against each effect constant in separate if
	/// statements. Each matching branch spawns a "BH_effect" animation, rotated to suit its
	/// direction.
	/// </summary>
	public void addEffect(string __name, int __posX, int __posY, int __layerNumber = 0)
	{
		GameObject effect1 = null;
		GameObject effect2 = null;
		GameObject effect3 = null;
		GameObject effect4 = null;
		GameObject effect5 = null;
		GameObject effect6 = null;
		GameObject effect7 = null;
		GameObject effect8 = null;
	
		// This converts grid coordinates to pixels, the same mapping used throughout this class.
		// For example, column 2 and row 5 give x = 2*80+40 = 200 and y = (5-3)*80-40 = 120. Row 3
		// maps to -40.
		__posX = __posX * 80 + 40;
		__posY = (__posY - 3) * 80 - 40;
		
		float timeV = 1f;
		
		if(__name == EffectDefine.MAGIC_BLOCK_H_EFFECT_NAME)
		{
			effect1 = s_util.setUnity2DAnimation("BH_effect", -1);
			s_util.setSpritePosition(effect1, __posX, __posY, 200);
			
			// The tween moves only the depth to -10.2 over one second and then destroys the flash.
			// The second parameter is always null, because effect2 to effect8 are never assigned.
			HOTween.To(effect1.transform, timeV, new TweenParms().Prop("position", new Vector3(effect1.transform.position.x, effect1.transform.position.y, -10.2f)).OnComplete(completeM,effect1,effect2));
		}
		
		if(__name == EffectDefine.MAGIC_BLOCK_V_EFFECT_NAME)
		{
			effect3 = s_util.setUnity2DAnimation("BH_effect", -1);
			s_util.setSpritePosition(effect3, __posX, __posY, 200);
			// The same horizontal flash is reused for the other directions by rotating it: 90
			// degrees here, 45 and 135 for the two diagonals.
			s_util.setSprRotateZ(effect3, 90, 0);
			
			HOTween.To(effect3.transform, timeV, new TweenParms().Prop("position", new Vector3(effect3.transform.position.x, effect3.transform.position.y, -10.2f)).OnComplete(completeM2,effect3,effect4));
		}
		if(__name == EffectDefine.MAGIC_BLOCK_R_EFFECT_NAME)
		{
			effect5 = s_util.setUnity2DAnimation("BH_effect", -1);
			s_util.setSpritePosition(effect5, __posX, __posY, 200);
			s_util.setSprRotateZ(effect5, 45, 0);
			
			HOTween.To(effect5.transform, timeV, new TweenParms().Prop("position", new Vector3(effect5.transform.position.x, effect5.transform.position.y, -10.2f)).OnComplete(completeM2,effect5,effect6));
		}
		if(__name == EffectDefine.MAGIC_BLOCK_L_EFFECT_NAME)
		{
			effect7 = s_util.setUnity2DAnimation("BH_effect", -1);
			s_util.setSpritePosition(effect7, __posX, __posY, 200);
			s_util.setSprRotateZ(effect7, 135, 0);
			
			HOTween.To(effect7.transform, timeV, new TweenParms().Prop("position", new Vector3(effect7.transform.position.x, effect7.transform.position.y, -10.2f)).OnComplete(completeM2,effect7,effect8));
		}
		
		if(__name == EffectDefine.MAGIC_BLOCK_WILD_CROSS_NAME)
		{
			GameObject sprite101 = s_util.setUnity2DAnimation("BWBC_effect", -1);
			s_util.setSpritePosition(sprite101, __posX, __posY, 200);
			
			// The target equals the current position, so this is only a 1.25 s timer before the
			// cross animation is removed.
			HOTween.To(sprite101.transform, 1.25f, new TweenParms().Prop("position", new Vector3(sprite101.transform.position.x, sprite101.transform.position.y, sprite101.transform.position.z)).OnComplete(itemDuckHammer1, sprite101));
		}
	}
	#endregion
	
	#region cross effect add
	public void CrossHorizon(int __posX, int __posY)
	{
		__posX = __posX * 80 + 40;
		__posY = (__posY - 3) * 80 - 40;
		GameObject effect1 = null;
		
		effect1 = s_util.setUnity2DAnimation("BC_effect", -1);
		s_util.setSpritePosition(effect1, __posX, __posY, 200);
		
		// This works like the wild cross: a 1 s timer that then destroys the cross flash.
		HOTween.To(effect1.transform, 1f, new TweenParms().Prop("position", new Vector3(effect1.transform.position.x, effect1.transform.position.y, effect1.transform.position.z)).OnComplete(completeM3,effect1));
	}
	#endregion
	
	public void WildEffectAdd(int __posX, int __posY)
	{
		__posX = __posX * 80 + 40;
		__posY = (__posY - 3) * 80 - 40;
		
		GameObject effect = null;
		
		effect = s_util.setUnity2DAnimation("BW_effect", -1);
		// The tween is a 0.583 s timer, and the object sits at depth 150 rather than the 200 used
		// by the other flashes.
		s_util.setSpritePosition(effect, __posX, __posY, 150);
		
		HOTween.To(effect.transform, 0.583f, new TweenParms().Prop("position", new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z)).OnComplete(completeM3,effect));
	
	}
	
	/// <summary>
	/// completeM and completeM2 have the same body, and completeM3 and completeM4 match each other.
	/// Each destroys the objects passed to OnComplete, in order.
	/// </summary>
	private void completeM(TweenEvent __data)
	{
		GameObject effect1 = (__data.parms[0]) as GameObject;
		GameObject effect2 = (__data.parms[1]) as GameObject;
	
		s_util.destroyGameObject(effect1);
	
		s_util.destroyGameObject(effect2);
	}
	private void completeM2(TweenEvent __data)
	{
		GameObject effect1 = (__data.parms[0]) as GameObject;
		GameObject effect2 = (__data.parms[1]) as GameObject;
	
		s_util.destroyGameObject(effect1);
		s_util.destroyGameObject(effect2);
	}
	private void completeM3(TweenEvent __data)
	{
		GameObject effect1 = (__data.parms[0]) as GameObject;
	
		s_util.destroyGameObject(effect1);
	}
	private void completeM4(TweenEvent __data)
	{
		GameObject effect1 = (__data.parms[0]) as GameObject;
		
		s_util.destroyGameObject(effect1);
	}

	private void itemDuckHammer1(TweenEvent __data)
	{
		GameObject sprite101 = (__data.parms[0]) as GameObject;
	
		s_util.destroyGameObject(sprite101);
	}
	
	#region 와일드 날라가는 이펙트
	/// <summary>
	/// The method returns without spawning anything when the target block has no main object.
	/// </summary>
	public void addWildFlyEffect(BlockData _block, int __name, int __x, int __y)
	{
		if(_block._MainObj == null)
			return;
		
		GameObject effect = null;
		
		__x = __x * 80 + 40; 
		__y = (__y - 3) * 80 - 40;
		
		effect = s_util.LoadSprite(0, "water_ball_"+__name);
		s_util.setSpritePosition(effect, __x, __y, 1500);
		
		// This vector points from the block to the projectile.
		float tmpX = effect.transform.position.x - _block._MainObj.transform.position.x;
		float tmpY = effect.transform.position.y - _block._MainObj.transform.position.y;
		
		double tmpAr = System.Math.Atan2(tmpY , tmpX);    
		// The angle is the vector's direction in degrees plus 90. A projectile directly right of
		// the block gives atan2(0, +) = 0, so 90 degrees. One directly above gives 90 + 90 = 180
		// degrees.
		double tmpAngle = ((tmpAr*180) / System.Math.PI) + 90;
		
		s_util.setSprRotateZ(effect, (float)tmpAngle, 0);
		
		// 0.35 : 블럭까지 이펙트가 날아가는 딜레이
		HOTween.To(effect.transform, 0.35f, new TweenParms().Prop("position", new Vector3(_block._MainObj.transform.position.x, _block._MainObj.transform.position.y, effect.transform.position.z)).OnComplete(completeM4,effect));
	}
	#endregion

	#region 추가 :  특수 블럭 추가 이펙트
	#region 매직 블럭 추가
	/// <summary>
	/// The final sprite name is chosen by type and uses the character at index 2 of __colorType, so
	/// that string needs at least three characters or Substring throws. If the character is "4",
	/// the horizontal name is DB_BLOCK_HORIZONTAL_FIRST_NAME + "4" and the intro clip is
	/// "B04_special". An unmatched type leaves the name empty.
	/// </summary>
	public void addNewMagicBlock(Vector2 __magicBlockPoint, int __magicblockType, string __colorType)
	{
		string btSpriteName = string.Empty;
		
		if(__magicblockType ==  BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL)
		{
			btSpriteName = BlockDefine.DB_BLOCK_HORIZONTAL_FIRST_NAME + __colorType.Substring(2,1);
		}
		else if(__magicblockType ==  BlockDefine.MAGICBLOCK_TYPE_VERTICAL)
		{
			btSpriteName = BlockDefine.DB_BLOCK_VERTICAL_FIRST_NAME + __colorType.Substring(2,1);
		}
		else if(__magicblockType ==  BlockDefine.MAGICBLOCK_TYPE_CROSS)
		{
			btSpriteName = BlockDefine.DB_BLOCK_CROSS_FIRST_NAME + __colorType.Substring(2,1);
		}
		else if(__magicblockType ==  BlockDefine.MAGICBLOCK_TYPE_WILD)
		{
			btSpriteName = BlockDefine.DB_BLOCK_COLOR_WILD;
		}
		
		GameObject effe1 ;
		int _x =  (int)__magicBlockPoint.x * 80 + 40; 
		int _y =  ((int)__magicBlockPoint.y - 3) * 80 - 40;
		
		if(__magicblockType ==  BlockDefine.MAGICBLOCK_TYPE_WILD)
		{
			effe1 = s_util.setUnity2DAnimation("B09_special", -1);
		}
		else
		{
			effe1 = s_util.setUnity2DAnimation("B"+ "0" + __colorType.Substring(2,1) + "_special", -1);	
		}

		s_util.setSpritePosition(effe1, _x, _y, 1500);
		
		// The block is registered with the drop list together with its intro effect. The returned
		// record is the state shared with the coroutines and with setNewMagicBlock.
		NewMagicBlockAfterDrop _new1 = _gameManager._blockDropManager._afterDropList.addNewMagicBlockList((int)__magicBlockPoint.x  ,(int)__magicBlockPoint.y, effe1,  btSpriteName, __magicblockType,  __colorType);
		
		if(__magicblockType == BlockDefine.MAGICBLOCK_TYPE_WILD)
		{
			// Both branches start the same coroutine with the same 0.767 s delay.
			StartCoroutine(removeDownDeleget1(_new1, effe1, btSpriteName, (int)__magicBlockPoint.x  ,(int)__magicBlockPoint.y, __magicblockType,  __colorType, 0.767f));
		}
		else
		{		
			StartCoroutine(removeDownDeleget1(_new1, effe1, btSpriteName, (int)__magicBlockPoint.x  ,(int)__magicBlockPoint.y, __magicblockType,  __colorType, 0.767f));
		}
	}

	/// <summary>
	/// After the delay the intro animation is always destroyed. The next stage is spawned only if
	/// setNewMagicBlock has not yet set isDown.
	/// </summary>
	private IEnumerator  removeDownDeleget1(NewMagicBlockAfterDrop _newMagicBlockAfterDrop , GameObject obj , string name ,  int _tmp1 , int _tmp2 , int _tmp3  , string _tmp4 , float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		int _x = _tmp1 * 80 + 40; 
		int _y = (_tmp2 - 3) * 80 - 40;
		
		s_util.destroyGameObject(obj);
		
		if( !_newMagicBlockAfterDrop.isDown)
		{
			// This is drawn 40 units below the cell center and kept in _effectDisobj1, so that
			// setNewMagicBlock or stage two can remove it.
			_newMagicBlockAfterDrop._effectDisobj1 = s_util.setUnity2DAnimation(name + "_special", -1);
			s_util.setSpritePosition(_newMagicBlockAfterDrop._effectDisobj1, _x, _y - 40, 1500);
			
			
			StartCoroutine(removeDownDeleget2(_newMagicBlockAfterDrop , name ,  _tmp1 , _tmp2 , _tmp3  , _tmp4 , 0.567f));
		}
	}

	/// <summary>
	/// This runs 0.567 s after stage one, about 1.33 s after creation. If the block is still not
	/// down, it swaps the stage-one object for the looping "_round" clip and starts the roll sound
	/// when effects are enabled.
	/// </summary>
	private IEnumerator removeDownDeleget2(NewMagicBlockAfterDrop _newMagicBlockAfterDrop , string name ,  int _tmp1 , int _tmp2 , int _tmp3  , string _tmp4 , float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		int _x = _tmp1 * 80 + 40; 
		int _y = (_tmp2 - 3) * 80 - 40;
		
		
		if( !_newMagicBlockAfterDrop.isDown)
		{
			s_util.destroyGameObject(_newMagicBlockAfterDrop._effectDisobj1);
			
			_newMagicBlockAfterDrop._effectDisobj2 = s_util.setUnity2DAnimation(name + "_round", -1);
			s_util.setSpritePosition(_newMagicBlockAfterDrop._effectDisobj2, _x, _y - 40, 1500);
	
			if(GlobalVariable.c_gv.bEff_on) AudioController.Play (SoundCommon.ONSPECIALROLL);      
        }
	}

	#region 새로운 매직 블럭 세팅 완료 
	/// <summary>
	/// isDown is set first so that any coroutine still waiting skips its stage. Both stage objects
	/// are destroyed here, although either may not have been created yet.
	/// </summary>
	public void setNewMagicBlock(NewMagicBlockAfterDrop __newMagicBlockAfterDrop)
	{
		__newMagicBlockAfterDrop.isDown = true;
		
		int _x = __newMagicBlockAfterDrop._x * 80 + 40; 
		int _y = (__newMagicBlockAfterDrop._y - 3) * 80 - 40;
		
		
		s_util.destroyGameObject(__newMagicBlockAfterDrop._effectDisobj1);
		s_util.destroyGameObject(__newMagicBlockAfterDrop._effectDisobj2);
		
		GameObject effe1;
		GameObject tmpNullObj = new GameObject();
		
		// This stops the roll sound started in removeDownDeleget2, and only when effects are
		// enabled.
		if(GlobalVariable.c_gv.bEff_on) AudioController.Stop (SoundCommon.ONSPECIALROLL);      
		
		// The landing clip is placed at the cell center without the -40 offset. It replaces the
		// record's tracked effect object before the drop list continues with step two.
		effe1 = s_util.setUnity2DAnimation(__newMagicBlockAfterDrop._mcName + "_down", -1);
		s_util.setSpritePosition(effe1, _x, _y, 1500);

		s_util.destroyGameObject(__newMagicBlockAfterDrop._effectDisobj);
		__newMagicBlockAfterDrop._effectDisobj = effe1;
		
		_gameManager._blockDropManager._afterDropList.newMagicBlockStep2(__newMagicBlockAfterDrop);
	}
	
	#region removeDownDeleget5
	/// <summary>
	/// This is the tween-callback form of the same step-two handoff, and it expects the
	/// NewMagicBlockAfterDrop record in parms[0].
	/// </summary>
	private void removeDownDeleget5(TweenEvent __data)
	{
		NewMagicBlockAfterDrop _newMagicBlockAfterDrop = (__data.parms[0]) as NewMagicBlockAfterDrop;
		
		_gameManager._blockDropManager._afterDropList.newMagicBlockStep2(_newMagicBlockAfterDrop);
	}
	#endregion

	#endregion
	#endregion
	#endregion

	/// <summary>
	/// This destroys the given object through s_util, for callers outside the tween chains.
	/// </summary>
	public void effectComplete(GameObject __disObj)
	{
		s_util.destroyGameObject(__disObj);
	}
}
