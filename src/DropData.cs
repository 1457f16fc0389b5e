/*
 * Records drop steps for blocks: DropData holds one point with its count and flags, and
 * DropDataList collects them for a single BlockData.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropData{

	public Vector2 _dropPoint = new Vector2();
	public int _dropCount ;
	public bool _isDown ;
    public bool _isFreeze;
	public DropData(Vector2 __dropPoint, int __dropCount, bool __isdown, bool __isFreeze = false)	{
		_dropPoint = __dropPoint;
		_dropCount = __dropCount;
		_isDown = __isdown;
        _isFreeze = __isFreeze;
	}

}

public class DropDataList
{
	public BlockData 	    _blockdata;
	public List<DropData>	_dropdataList;

	public DropDataList() {
		_dropdataList = new List<DropData>();
	}

	public void init(BlockData __blockdata) {
		_blockdata = __blockdata;
	}

	public void addDropData(Vector2 __point, int __drowCount, bool __isdown, bool __isfreeze = false)
	{
		DropData dd = new DropData(__point,__drowCount,__isdown, __isfreeze);		

		// A point equal to the previous entry's is skipped, so adding (2,3) twice keeps one entry;
		// a freeze step is always appended even when the point repeats.
		if(_dropdataList.Count > 0 )
		{
            if (dd._dropPoint.x == _dropdataList[_dropdataList.Count - 1]._dropPoint.x && dd._dropPoint.y == _dropdataList[_dropdataList.Count - 1]._dropPoint.y && !__isfreeze)
            {
				return;
			}
		}

		_dropdataList.Add(dd);
	}

}
