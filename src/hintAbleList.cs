/*
 * Holds the blocks of one hint candidate. hint sets each block's frame to BlockData.FRAME_IDLE,
 * and disPose empties the list so the object can be dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class hintAbleList  {
	public List<BlockData> _hintableList;
	
	public hintAbleList () {
		_hintableList = new List<BlockData>();
	}
	
	
	public void setHintAbleBlock (BlockData __block) {
		_hintableList.Add (__block);
	}
	
	public void disPose () {
		_hintableList.Clear ();
	}
	
	public void hint () {
		
		
		int _hintableListCount = _hintableList.Count;
		for(int i = 0; i < _hintableListCount; i ++)
		{
			_hintableList[i].frameSetting (BlockData.FRAME_IDLE);
		}
	}
	
	public void hintDeinit (){
		
	}
}
