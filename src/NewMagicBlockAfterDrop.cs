/*
 * Holds one special block to create after a drop: its grid cell, effect object, type and color.
 * The constructor leaves _effectDisobj1 and _effectDisobj2 null and isDown false.
 */
using UnityEngine;

public class NewMagicBlockAfterDrop {
	public int _x;
	public int _y;
	public GameObject _effectDisobj;
	public GameObject _effectDisobj1;
	public GameObject _effectDisobj2;
	public string _mcName;
	public int _magicblockType;
	public string _colorType;
	public bool isDown;
	
	public NewMagicBlockAfterDrop(int __x, int __y, GameObject __effectDisobj, string __mcName, int __magicblockType, string __colorType)
	{
		_x = __x;
		_y = __y;
		_effectDisobj = __effectDisobj;
		_mcName = __mcName;
		_magicblockType = __magicblockType;
		_colorType = __colorType;
		isDown = false;
	}
}
