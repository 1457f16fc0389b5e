/*
 * Records which columns are marked in a bring-down mission's level string and spawns pooled arrow
 * sprites to show them. init clears the earlier lists and stops at once for any other mission
 * type. Otherwise it splits the string on '^' and stores the index of each "F" token as an able
 * column. getBringDownAble answers column queries from that list. BringdownAbleZoneInit must run
 * first, because it creates the lists that init and deinit clear.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PathologicalGames;

public class BringdownAbleZone : MonoBehaviour {

  
  private GameObject _container;
  private List<GameObject> _ableDisObjList;
  //게임매니저.
  public GameManager _gameManager;
  /// <summary>
  /// Column indices of the "F" tokens in ascending order; for example, "a^F^b^F" gives [1, 3].
  /// </summary>
  public List<int> _ablePosXArr;
  
  private string ABLEZONE_STR = "F";

  public void BringdownAbleZoneInit()
  {
    _ableDisObjList    = new List<GameObject>();
    _ablePosXArr = new List<int>();
  }
  
  public void init(string __ableStr)
  {
    deinit();
    
    if(_gameManager._gameModel.mission != GameDefine.MISSION_TYPE_BRINGDOWN)return;
      
    ableZoneSetting(__ableStr);
  }
  
  public void deinit()
  {
    _ableDisObjList.Clear();
    _ablePosXArr.Clear();
  }
  
  private void ableZoneSetting(string __ableStr)
  {         
    string _str = __ableStr;
    string[] _strArr = _str.Split(new char[]{'^'});
    for(int i = 0, nLength = _strArr.Length; i < nLength; i ++)
    {
      if(_strArr[i] == ABLEZONE_STR){ _ablePosXArr.Add(i);

        // The arrow goes one row past the column's last non-empty tile. For column 2 with getPosY
        // 5, x = 2*80+40 = 200 and y = (5-3+1)*80-57 = 183.
        int posX = i * 80 + 40;                 int posY = (getPosY(i) - 3 + 1) * 80 - 57;
        GameObject _dsbObj = PoolManager.Pools["PoolManager"].Spawn("tile_arrow").gameObject;
        s_util.setSpritePosition(_dsbObj,posX, posY,40);

      }
      
      // This full board scan runs only with the first token, so each bring-down empty tile gets
      // one arrow spawned.
      if(i == 0)
      for(int j = 0; j < BlockDefine.BLOCK_ROW_TOTAL_COUNT; j ++)
      {
        for(int k = 0; k < BlockDefine.BLOCK_COL_TOTAL_COUNT; k ++)
        {
          TileData tileData = _gameManager._tileUtil.getTile(j, k);
          
          if(tileData != null && tileData is EmptyTile && tileData._isBringDownAble)
          {
            int posX = tileData._posX * 80 + 40;                 int posY = (tileData._posY - 3) * 80 - 57;

            GameObject _dsbObj = PoolManager.Pools["PoolManager"].Spawn("tile_arrow").gameObject;
            s_util.setSpritePosition(_dsbObj,posX, posY,40);
          }
        }
      }
    }
  }
  
  /// <summary>
  /// Walks column __x from the highest index down and returns the first non-empty tile's index, or
  /// -1 if the column holds only empty or missing tiles.
  /// </summary>
  private int getPosY(int __x)
  {
    for(int i = BlockDefine.BLOCK_COL_TOTAL_COUNT-1; i >= 0; i --)
    {
      TileData tileData = _gameManager._tileUtil.getTile(__x, i);
      
      if(tileData != null && !(tileData is EmptyTile)){ return i; }
    }
    return -1;
  }  
  
  /// <summary>
  /// True when __x is among the parsed "F" columns; found by a linear search of the list.
  /// </summary>
  public bool getBringDownAble(int __x)
  {
	  return !(_ablePosXArr.IndexOf(__x) == -1) ;
  }
}
