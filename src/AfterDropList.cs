/*
 * Queues special blocks to clear or create after the board drops, then works through them and
 * reports back to the drop manager's completion check when none remain. AfterDropListInit must run
 * first, since both lists start null. magicBlockRemove hands at most one live block to removal per
 * call. newMagicBlockStep1 passes every queued creation to the effect manager, and
 * newMagicBlockStep2 closes each one as its effect finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class AfterDropList : MonoBehaviour {
	private List<BlockData> _removeMagicBlockDA;
	private List<NewMagicBlockAfterDrop> _newMagicBlockList;
	
	/// <summary>
	/// Counts created blocks still waiting for newMagicBlockStep2. It is reset from the queue size
	/// each time newMagicBlockStep1 starts.
	/// </summary>
	private int _remainMagicBlockCount;
	private bool _isBlockDropAgain;
	
	public GameManager _gameManager;
	
	public AfterDropList()
	{
	}

	public void AfterDropListInit()
	{
		_removeMagicBlockDA = new List<BlockData> ();
		_newMagicBlockList = new List<NewMagicBlockAfterDrop> ();
	}
	
	public void addRemoveMagicBlock(BlockData __block)
	{
		_removeMagicBlockDA.Add(__block);
	}
	
	public int getRemoveMagicBlockCount()
	{
		return _removeMagicBlockDA.Count;
	}

	public void magicBlockRemove()
	{
		// 이펙트 없는 마법블럭 처리
		if(_removeMagicBlockDA.Count > 0)
		{
			
			BlockData removeMagicBlock = null;

			List<BlockData> removeMagicBlocks = new List<BlockData>();
			
			// Pops from the tail until it reaches a block not yet removed, collecting
			// already-removed ones on the way. Example: the queue [A, B(removed), C(removed)]
			// yields [C, B, A] and an empty queue. Blocks queued before the live one stay for the
			// next call.
			while(_removeMagicBlockDA.Count > 0 
			      && (removeMagicBlock == null || removeMagicBlock._isremoved))
			{
				removeMagicBlock = _removeMagicBlockDA[_removeMagicBlockDA.Count-1];
				_removeMagicBlockDA.Remove(removeMagicBlock);
				removeMagicBlocks.Add(removeMagicBlock);
				
			}
			
			// If the queue runs out with only removed blocks, nothing is cleared and control goes
			// straight to the drop manager's completion check.
			if(removeMagicBlock != null && !removeMagicBlock._isremoved)
			{
				_gameManager._blockUtil.blockremove(removeMagicBlocks, BlockDefine.BLOCK_REMOVE_TYPE_COMBINE, true);
			}
			else
			{
				_gameManager._blockDropManager.dropCompelteCheck ();
		
			}
		}
		else
		{
			_gameManager._blockDropManager.dropCompelteCheck ();

		}
	}
	
	public NewMagicBlockAfterDrop addNewMagicBlockList(int __x, int __y, GameObject __effectDisObj, string __mcName, int __magicblockType, string __colorType)
	{
		NewMagicBlockAfterDrop newMagicBlockAfterDrop = new NewMagicBlockAfterDrop(__x, __y, __effectDisObj, __mcName, __magicblockType, __colorType);
		_newMagicBlockList.Add(newMagicBlockAfterDrop);
		
		// 특수블럭 소환시 출현사운드 재생
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Play(SoundCommon.ONSPECIALAPEAR);
		}
		
		return newMagicBlockAfterDrop;
	}

	public int getNewMagicBlockCount()
	{
		return _newMagicBlockList.Count;
	}
	
	public void newMagicBlock()
	{
		newMagicBlockStep1 ();
	}
	
	private void newMagicBlockStep1()
	{
		NewMagicBlockAfterDrop newMagicBlockAfterDrop = null;
		
		// Captured before draining, because the loop below empties the list and this count is what
		// newMagicBlockStep2 counts down.
		_remainMagicBlockCount = getNewMagicBlockCount ();
		
		while(_newMagicBlockList.Count != 0)
		{
			newMagicBlockAfterDrop = _newMagicBlockList[_newMagicBlockList.Count-1];
			_newMagicBlockList.Remove(_newMagicBlockList[_newMagicBlockList.Count-1]);
			
			_gameManager._effectManager.setNewMagicBlock(newMagicBlockAfterDrop);
		}
	}
	
	/// <summary>
	/// Runs once per block handed out by newMagicBlockStep1 and applies that block to the grid cell
	/// at its coordinates.
	/// </summary>
	public void newMagicBlockStep2(NewMagicBlockAfterDrop __newMagicBlockAfterDrop)
	{
		// 특수블럭 착지시 착지사운드 재생
		if(GlobalVariable.c_gv.bEff_on)
		{
			AudioController.Stop(SoundCommon.ONSPECIALROLL);
			AudioController.Play(SoundCommon.ONSPECIALLAND);
		}
		_gameManager._effectManager.effectComplete(__newMagicBlockAfterDrop._effectDisobj);
		
		BlockData block = _gameManager._blockUtil.getBlock(__newMagicBlockAfterDrop._x, __newMagicBlockAfterDrop._y);
		
		if(block != null)
		{
			// A NormalBlock is recolored in place. A BringDownBlock is not converted; it fires the
			// magic block effect at that cell. Any other block is torn down and replaced by a new
			// NormalBlock, stored in _blockList and added to the scene.
			if(block is NormalBlock)
			{
				block._colorType = __newMagicBlockAfterDrop._colorType;
				block._blockType = __newMagicBlockAfterDrop._colorType;
				block._magicBlockType = __newMagicBlockAfterDrop._magicblockType;
				
				block.colorSetting();
				block.BlockDownEffect();	//	착지이펙트
			}
			else if(block is BringDownBlock)
			{
				_gameManager._blockUtil._magicblockUtil.magicBlockEffect(new Vector2(__newMagicBlockAfterDrop._x, __newMagicBlockAfterDrop._y), __newMagicBlockAfterDrop._magicblockType, true);
			}
			else
			{
				NormalBlock newNormalBlock = new NormalBlock(__newMagicBlockAfterDrop._x,__newMagicBlockAfterDrop._y,__newMagicBlockAfterDrop._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);

				newNormalBlock._colorType = __newMagicBlockAfterDrop._colorType;
				newNormalBlock._magicBlockType = __newMagicBlockAfterDrop._magicblockType;
				
				newNormalBlock.colorSetting();
				
				block.deinit (false);
				_gameManager._blockDropManager._blockList[block._posX][block._posY] = null;
				block = null;
				
				_gameManager._blockDropManager._blockList[__newMagicBlockAfterDrop._x][__newMagicBlockAfterDrop._y] = newNormalBlock;
				_gameManager.addchildBlock(newNormalBlock);
			}
			

			s_util.destroyGameObject (__newMagicBlockAfterDrop._effectDisobj);
		}
		
		// Decremented even when the cell is empty, so every call counts toward completion.
		_remainMagicBlockCount--;
		if(_remainMagicBlockCount == 0)
		{
			_gameManager._blockDropManager.dropCompelteCheck ();
		}
		
		// Converts the cell to a score-effect position using 80-unit cells, a 40-unit offset and
		// rows shifted by 3. Example: x=2, y=5 gives (200, 120).
		int xPos = __newMagicBlockAfterDrop._x * 80 + 40;
		int yPos = (__newMagicBlockAfterDrop._y - 3) * 80 - 40;
		
		//부숴진 마법블럭에 따른 점수 에니메이션
		if(__newMagicBlockAfterDrop._magicblockType == BlockDefine.MAGICBLOCK_TYPE_HORIZONTAL)
		{
			_gameManager._effectManager.addScoreEffect (GameDefine.SCORE_HORIZONTAL, xPos, yPos, false);
			_gameManager.addScore(GameDefine.SCORE_HORIZONTAL, false);
		}
		else if(__newMagicBlockAfterDrop._magicblockType == BlockDefine.MAGICBLOCK_TYPE_VERTICAL)
		{
			_gameManager._effectManager.addScoreEffect (GameDefine.SCORE_VERTICAL, xPos, yPos, false);
			_gameManager.addScore(GameDefine.SCORE_VERTICAL, false);
		}
		else if(__newMagicBlockAfterDrop._magicblockType == BlockDefine.MAGICBLOCK_TYPE_CROSS)
		{
			_gameManager._effectManager.addScoreEffect (GameDefine.SCORE_CROSS, xPos, yPos, false);
			_gameManager.addScore(GameDefine.SCORE_CROSS, false);
		}
		else if(__newMagicBlockAfterDrop._magicblockType == BlockDefine.MAGICBLOCK_TYPE_WILD)
		{
			_gameManager._effectManager.addScoreEffect (GameDefine.SCORE_WILD, xPos, yPos, false);
			_gameManager.addScore(GameDefine.SCORE_WILD, false);
		}
	}

}
