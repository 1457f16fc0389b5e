/*
 * Schedules a timed burst of finale magic blocks. finaleStep1 turns touch off and, for each count,
 * starts coroutines that add a random vertical or horizontal magic block and use up one move. A
 * last coroutine starts the after-drop pass for all magic blocks. All board work goes through
 * _gameManager and its _blockUtil.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class FinaleUtil:MonoBehaviour
{


	public GameManager _gameManager;

	public float	DELAY_TIME		=	0.2f;
	
	private		System.Random		rNum					=	new System.Random();
	
	public		void	finaleStep1(int __removeCnt ){ //갯수만큼 
		
		GameDefine.isTouch = false;
	
		int cnt = 0;
		int removeCnt = __removeCnt;
		bool dirRan ;
		float f_delay =0;
		// Each pass pushes f_delay on by DELAY_TIME, so block k is added at k × DELAY_TIME seconds
		// (0.2, 0.4, 0.6 …).
		for(cnt =0 ; cnt < removeCnt ; cnt ++){
			
			f_delay	+= DELAY_TIME;
			dirRan			=	(this.rNum.Next (0, 2) == 0);
			if(dirRan){
				StartCoroutine(completeAdd(f_delay));
			}
			else{
				StartCoroutine(completeAdd1(f_delay));
			}
			// moveMinus waits its argument minus 0.4. With DELAY_TIME 0.2, the first move is used
			// at 0.6 − 0.4 = 0.2 s, together with the first block.
			StartCoroutine(moveMinus(f_delay + DELAY_TIME*2 ));
		}
		
		// Uses the last block's delay, removeCnt × DELAY_TIME, which is 0 when removeCnt is 0.
		StartCoroutine(completeAdd2(f_delay));
	}
	
	IEnumerator moveMinus(float __delay){
		if(DorteRia.Global.GlobalVariable.c_gv._moveCount == 0){
		}
		
		yield return new WaitForSeconds(__delay - 0.4f);
		
		_gameManager.moveUse();
	}
	
	IEnumerator completeAdd(float __delay){
		yield return new WaitForSeconds(__delay); 
		_gameManager._blockUtil.addMagicBlock(BlockDefine.MAGICBLOCK_TYPE_VERTICAL , GameDefine.SCORE_FINALE_BLOCK);
	}
	
	IEnumerator completeAdd1(float __delay){ 
		yield return new WaitForSeconds(__delay); 
		_gameManager._blockUtil.addMagicBlock(BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL , GameDefine.SCORE_FINALE_BLOCK);
	}
	
	IEnumerator completeAdd2(float __delay){ 		
		yield return new WaitForSeconds(__delay);
		_gameManager._blockUtil.addAllMagicblockAfterDrop();
	}
}
