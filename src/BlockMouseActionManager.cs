using UnityEngine;
using DorteRia.Global;

/// <summary>
/// Keeps the layer and the current cell; -1,-1 after init means no cell is selected.
/// </summary>
public class BlockMouseActionManager
{
	private GameObject _layer = null;
	
	private int _currentX = 0;
	private int _currentY = 0;
	
	public BlockMouseActionManager(GameObject __layer)
	{
		_layer = __layer;
		addEventHandler();
	}
	
	public void init()
	{
		_currentX = -1;
		_currentY = -1;
	}
	
	private void addEventHandler()
	{
	}

	private void moveEventSetting(bool __add)
	{
	}
}
