/*
 * Stores a block type, an obstacle flag and a drop rate that int.Parse turns from text into a
 * number, throwing when the text is null or not numeric.
 */
using UnityEngine;

public class BlockDropData  
{	
	private int							_rate;
	private string						_blockType;
	private bool						_isobstacle;

	public BlockDropData(string __blockType,bool __isobstacle,string __rate)
	{
		this._blockType = __blockType;
		this._isobstacle = __isobstacle;
		this._rate = int.Parse(__rate);
	}

	public int get_rate()
	{
		return _rate;
	}
	public bool get_isobstacle()
	{
		return _isobstacle;
	}
	public string get_blockType()
	{
		return _blockType;
	}
}
