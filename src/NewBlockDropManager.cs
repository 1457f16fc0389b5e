/*
 * Decides which block enters the board at a given x position. Setup runs in order:
 * NewBlockDropManagerInit allocates the per-x tables, then init parses weighted drop rates from
 * _gameModel.drop_data, loads the fixed drop queues and rebuilds the shared
 * GameDefine._colorAbleList. getNewBlock first pops queued fixed entries for that x and, once they
 * run out, makes a weighted random draw with bring-down mission overrides. getNewBlockByFaucet
 * builds the block from a tile instead and always returns one.
 */
using UnityEngine;


using System.Collections.Generic;



using DorteRia.Global;







public class NewBlockDropManager : MonoBehaviour

{



	

	/// <summary>
	/// Fixed queue of color types for each x, consumed from the end by getblockByList;
	/// _dropObstalceArr is the parallel obstacle queue, and the two are popped together.
	/// </summary>
	List<List<string>> _dropblockArr;

	List<List<string>> _dropObstalceArr;



    /// <summary>
    /// Weighted drop entries for each x, parsed from drop_data; their rates are summed against a
    /// draw in 1 to 100.
    /// </summary>
    List<List<BlockDropData>> _dropRateArr;

	/// <summary>
	/// rNum picks random colors, and rNum1 makes the weighted drop draw.
	/// </summary>
	System.Random rNum = new System.Random();

	System.Random rNum1 = new System.Random();



	public GameManager _gameManer;



	public NewBlockDropManager()	{

	}

	/// <summary>
	/// Must run before init: creates one list per x index and fills it with null placeholders,
	/// which init's setting methods clear before any entry is read.
	/// </summary>
	public void NewBlockDropManagerInit()	{

		_dropRateArr = new List<List<BlockDropData>>();

		_dropblockArr = new List<List<string>>();

		_dropObstalceArr = new List<List<string>>();

		GameDefine._colorAbleList = new List<int>();

		for(int i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)

		{

			_dropRateArr.Add(new List<BlockDropData>());

			_dropblockArr.Add(new List<string>());

			_dropObstalceArr.Add(new List<string>());

			for(int j=0; j<BlockDefine.BLOCK_COL_TOTAL_COUNT; j++)

			{

				_dropRateArr[i].Add(null);

				_dropblockArr[i].Add(null);

				_dropObstalceArr[i].Add(null);

			}

		}

	}

	

	/// <summary>
	/// Order matters: colorAbleSetting reads the rate table that droprateSetting has just rebuilt.
	/// </summary>
	public void init(List<string> __dropBlockList, List<string> __dropObstacleList)

	{

		droprateSetting();

		dropdataSetting(__dropBlockList, __dropObstacleList);

        colorAbleSetting();

	}









	/// <summary>
	/// Collects the distinct color digits of non-obstacle "B0" entries, leaving out wild and
	/// bring-down; entries B01, B03, B01 give [1, 3]. Every type must be at least two characters
	/// long for the prefix check, and only its final character is parsed as the digit.
	/// </summary>
	private void colorAbleSetting()

	{

		GameDefine._colorAbleList.Clear();



        for (int i = 0; i < _dropRateArr.Count; i++) {

			for(int j=0; j<_dropRateArr[i].Count; j++){

                if (!_dropRateArr[i][j].get_isobstacle() &&

                    _dropRateArr[i][j].get_blockType().Substring(0, 2) == "B0" &&

                    _dropRateArr[i][j].get_blockType() != BlockDefine.DB_BLOCK_COLOR_WILD &&

                    _dropRateArr[i][j].get_blockType() != BlockDefine.DB_BLOCK_BRINGDOWN &&

                    GameDefine._colorAbleList.IndexOf(int.Parse(_dropRateArr[i][j].get_blockType().Substring(_dropRateArr[i][j].get_blockType().Length - 1, 1))) == -1)

                {

					GameDefine._colorAbleList.Add(int.Parse(_dropRateArr[i][j].get_blockType().Substring(_dropRateArr[i][j].get_blockType().Length - 1, 1)));



				}

			}

		}

	}





	/// <summary>
	/// Returns a type string "B0n". With no colors collected, n is 1 to 6 with even odds; otherwise
	/// it is one listed color with even odds, so [2, 5] gives B02 or B05.
	/// </summary>
	public string getRanDomColorType()

	{

		int ran;



		if (GameDefine._colorAbleList.Count == 0) {

			ran = rNum.Next (0, 6)+1;

			return "B0" + ran.ToString ();

		}

		else

		{

			ran = rNum.Next (0, GameDefine._colorAbleList.Count);

		}

		return "B0" + GameDefine._colorAbleList [ran].ToString ();

	}



		

	/// <summary>
	/// Parses drop_data into rows split by '/' and cells split by '^', each cell "type:rate";
	/// "B01:60^B02:40" gives row 0 two entries. Cells that are "undefined" or empty are skipped,
	/// and a type whose first character is not 'B' is marked as an obstacle.
	/// </summary>
	private void droprateSetting()

	{

        for (int i = 0; i < _dropRateArr.Count; i++)

        {

			_dropRateArr [i].Clear ();

		}



        string dropData = _gameManer._gameModel.drop_data;



		string[] tempRowData = dropData.Split ('/');

		int dataIndex;

		int _count = BlockDefine.BLOCK_ROW_TOTAL_COUNT;

		// drop_data must hold at least BLOCK_ROW_TOTAL_COUNT rows, and each kept cell needs a ':'
		// separator, or indexing throws.
		for (int i=0; i<_count; i++)

		{

			bool isOS;

			string[] tempColData = tempRowData[i].Split('^');

			for(dataIndex=0; dataIndex<tempColData.Length; dataIndex++)

			{

				if(tempColData[dataIndex] == "undefined")

				{

					continue;

				}

				else if(tempColData[dataIndex].Length == 0)

				{

					continue;

				}

				string[] tempData = tempColData[dataIndex].Split(':');

				string obstacleSub = tempData[0].Substring(0 , 1);

				if(obstacleSub != "B")	isOS = true;

				else					isOS = false;



                BlockDropData newData = new BlockDropData(tempData[0], isOS, tempData[1]);



				if(newData.get_blockType() == BlockDefine.DB_BLOCK_BRINGDOWN) {

					_dropRateArr[i].Add(newData);

				}

				else

				{

					_dropRateArr[i].Add(newData);

				}

			}

		}

	}

	

	/// <summary>
	/// Deals the flat lists out in order: in each pass, entry k goes to list k mod
	/// BLOCK_ROW_TOTAL_COUNT, with count / BLOCK_COL_TOTAL_COUNT passes. getblockByList pops from
	/// the end, so the last entry dealt to a list drops first.
	/// </summary>
	private void dropdataSetting(List<string> __dropBlockList, List<string> __dropObstacleList)

	{

		for (int i=0; i<BlockDefine.BLOCK_ROW_TOTAL_COUNT; i++)

		{

			_dropblockArr[i].Clear();

			_dropObstalceArr[i].Clear();

		}

		int dataIndex = 0;

		int endDataRowIndex = __dropBlockList.Count / BlockDefine.BLOCK_COL_TOTAL_COUNT;



		for(int i= endDataRowIndex-1 ; i>=0 ; i--)

		{

			for(int j=0;j< BlockDefine.BLOCK_ROW_TOTAL_COUNT ; j++)

			{

				_dropblockArr[j].Add(__dropBlockList[dataIndex]);

				// The obstacle list is read at the same index, so it must be at least as long as
				// the part of the block list that is dealt.
				_dropObstalceArr[j].Add(__dropObstacleList[dataIndex]);

				dataIndex ++;

			}

		}

    }

	

	

	/// <summary>
	/// When both queues for __x are non-empty, it pops one queued entry and returns that result
	/// even if it is null; only an empty queue leads to the weighted random draw.
	/// </summary>
	private BlockData getblockByList(int __x, int __y)

	{

		BlockData dropblock = null;



		if(_dropblockArr[__x].Count > 0 && _dropObstalceArr[__x].Count >0)

		{

			string dropColorType = _dropblockArr[__x][_dropblockArr[__x].Count - 1];

			_dropblockArr[__x].RemoveAt(_dropblockArr[__x].Count -1);

			string dropObstacleType = _dropObstalceArr[__x][_dropObstalceArr[__x].Count -1];

			_dropObstalceArr[__x].RemoveAt(_dropObstalceArr[__x].Count -1);



			// The first two characters of the obstacle type choose the block. An empty color with
			// no obstacle gives null, meaning nothing drops here, and an unmatched prefix also
			// returns null.
			if(dropObstacleType.Substring(0,2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE)	{

				if(dropColorType == BlockDefine.DB_BLOCK_COLOR_EMPTY)

				{
					dropblock = null;

				}
				else if(dropColorType == BlockDefine.DB_BLOCK_BRINGDOWN)

				{
					dropblock = new BringDownBlock( __x,  __y,  dropColorType,  dropObstacleType,true);

				}
				else {
                    dropblock = new NormalBlock(__x, __y, dropColorType, dropObstacleType, true, true);
                }

			}

             else if (dropObstacleType.Substring(0, 2) ==BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE) {

                dropblock = new Obstacle_Stone(__x, __y, dropColorType, dropObstacleType, true, false);

            }

			//줄넘어가기

			else if(dropObstacleType.Substring(0,2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE) {



				dropblock =  new Obstacle_C_Rope(__x, __y, dropColorType, dropObstacleType, true, false);

			}
			//풍선
			else if(dropObstacleType.Substring(0,2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {

				dropblock =  new Obstacle_C_Balloon(__x, __y, dropColorType, dropObstacleType, true, false);

			}
			//스폰지

			else if(dropObstacleType.Substring(0,2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE)

			{
				// Sponges are built with an empty color, so the queued color type is ignored.
				dropblock = new Obstacle_Sponge(__x, __y, string.Empty, dropObstacleType, true, false, false);

			}

			return dropblock;

		}



		// Weighted draw: ran is 1 to 100, and rates are summed in order until the total reaches
		// it; rates 30, 50, 20 with ran 45 sum to 30, then 80, so the second entry is picked. The
		// last entry is picked even if the total never reaches ran, and an x with no entries
		// returns null.
		int ran = rNum1.Next(0,100)+1;

		int rateCount = 0;

		for(int i=0; i<_dropRateArr[__x].Count; i++) {

            rateCount += _dropRateArr[__x][i].get_rate();

			if(rateCount >= ran || i == _dropRateArr[__x].Count -1)

			{

                    // In a bring-down mission, a bring-down block replaces whatever entry was
                    // chosen when more pieces are still needed than are on the board and none is
                    // on the board.
                    if (_gameManer._gameModel.mission == GameDefine.MISSION_TYPE_BRINGDOWN)
                    {

                        if (_gameManer._remainBringDownMissionCount - _gameManer._blockUtil.getMapBringDownBlockCount() > 0) {
                            if (_gameManer._blockUtil.getMapBringDownBlockCount() == 0) {
                                dropblock = new BringDownBlock(__x, __y, BlockDefine.DB_BLOCK_BRINGDOWN, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true);
                                break;
                            }
                        }
                    }

				// Obstacle entries are matched on the full type string; the rope type builds
				// ObstacleC1 here, and an unmatched obstacle type leaves dropblock null.
				if(_dropRateArr[__x][i].get_isobstacle())

				{

					if(_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_STONE) {

						dropblock = new Obstacle_Stone( __x,__y,

						                          BlockDefine.DB_BLOCK_COLOR_EMPTY,

						                          _dropRateArr[__x][i].get_blockType(),

						                          true,

						                          false);

					}

					//줄넘어가기

					else if(_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_ROPE) {

						dropblock = new ObstacleC1( __x,__y,

						                           BlockDefine.DB_BLOCK_COLOR_RANDOM,

						                           _dropRateArr[__x][i].get_blockType(),

						                            true);

					}

					//풍선

					else if(_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {

						dropblock = new Obstacle_C_Balloon( __x,__y,

						                                   BlockDefine.DB_BLOCK_COLOR_RANDOM,

						                                   _dropRateArr[__x][i].get_blockType(),

						                                    true,

						                                    false);

					}
					//스폰지

					else if(_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE) {

						dropblock = new Obstacle_Sponge( __x,__y,

						                                    BlockDefine.DB_BLOCK_COLOR_RANDOM,

						                                    _dropRateArr[__x][i].get_blockType(),

						                                true,

						                                false,

						                                false);

					}
                    else if (_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM)
                    {
                        dropblock = new Obstacle_C_Random(__x, __y,
                                                            BlockDefine.DB_BLOCK_COLOR_RANDOM,
                                                            _dropRateArr[__x][i].get_blockType(),
                                                         true,
                                                         false);
                    }
                    else if (_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB)
                    {
                        dropblock = new Obstacle_C_Bomb(__x, __y,
                                                            BlockDefine.DB_BLOCK_COLOR_RANDOM,
                                                            _dropRateArr[__x][i].get_blockType(),
                                                         true,
                                                         false);
                    }

				}

				else

				{

					if(_dropRateArr[__x][i].get_blockType() == BlockDefine.DB_BLOCK_BRINGDOWN)

					{

						// Once no more bring-down pieces are needed, it draws again. Since the
						// stage lists are empty here, this rerolls, which can recurse several
						// times; a column with nothing else to drop gives a random normal block.
						if (_gameManer._remainBringDownMissionCount - _gameManer._blockUtil.getMapBringDownBlockCount() <= 0) {

							if (_dropRateArr[__x].Exists(d => d.get_blockType() != BlockDefine.DB_BLOCK_BRINGDOWN)) {

								return getblockByList (__x, __y);

							}

							return new NormalBlock(__x,__y,BlockDefine.DB_BLOCK_COLOR_RANDOM,BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,true, true);

						}



						dropblock = new BringDownBlock(__x,__y,_dropRateArr[__x][i].get_blockType(),BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,true);

					}

					else

					{

						// Any other color entry becomes a normal block of that exact color type.
						dropblock = new NormalBlock(__x,__y,_dropRateArr[__x][i].get_blockType(),BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE,true, true);

					}

				}

				break;

			}

		}



		return dropblock;

	}

	

	/// <summary>
	/// Public entry point for refills; the result may be null when nothing should drop.
	/// </summary>
	public BlockData getNewBlock(int __x, int __y)

	{

		return getblockByList(__x,__y);

	}



	/// <summary>
	/// The tile's obstacle or color decides the block only when _isFinaleAble is set. Otherwise, or
	/// when the tile's obstacle is not balloon, sponge, random or bomb, a random-color normal block
	/// is returned, so the result is never null.
	/// </summary>
	public BlockData getNewBlockByFaucet(int __x, int __y, TileData __tile)

	{

        BlockData dropBlock = null;

        if (_gameManer._isFinaleAble) {

            if(__tile._obstacleType != BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE) {

                //풍선

                if (__tile._obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {

                    dropBlock = new Obstacle_C_Balloon(__x, __y,

                                                            BlockDefine.DB_BLOCK_COLOR_RANDOM,

                                                            __tile._obstacleType,

                                                            true,

                                                            false);

                }
                //스폰지

                else if (__tile._obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE) {

                    dropBlock = new Obstacle_Sponge(__x, __y,

                                                        string.Empty,

                                                        __tile._obstacleType,

                                                        true,

                                                        false,

                                                        false);

                }
                else if (__tile._obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {

                    dropBlock = new Obstacle_C_Random(__x, __y,
                                                        BlockDefine.DB_BLOCK_COLOR_RANDOM,
                                                        __tile._obstacleType,
                                                                true,
                                                                false);
                }
                else if (__tile._obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB) {

                    dropBlock = new Obstacle_C_Bomb(__x, __y,
                                                        BlockDefine.DB_BLOCK_COLOR_RANDOM,
                                                        __tile._obstacleType,
                                                                true,
                                                                false);
                }
            } else
            {
                if (__tile._colorType == BlockDefine.DB_BLOCK_BRINGDOWN)
                {
                    dropBlock = new BringDownBlock(__x, __y, __tile._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true);
                }
                else
                {
                    dropBlock = new NormalBlock(__x, __y, __tile._colorType, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
                }
            }
        }
        if (dropBlock == null) {
            dropBlock = new NormalBlock(__x, __y, BlockDefine.DB_BLOCK_COLOR_RANDOM, BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE, true, true);
        }
        return dropBlock;
	}



	

}
