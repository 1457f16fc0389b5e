/*
 * Models one board cell: its grid position, tile type and obstacle data, plus the Unity objects
 * that draw it. setObject stores the cell and type, then tileSetting builds sprites for that type
 * and posSetting computes pixel coordinates; init sets the removable and droppable flags
 * separately. runEffect swaps a faucet's idle sprite for its action sprite and a tween swaps it
 * back, while deinit tears the visuals down and, for mud and broken tiles, spawns a removal
 * animation that a tween callback destroys later. Tile_Faucet parses a faucet code into obstacle
 * type and value before calling setObject, so tileSetting already sees them. Each HOTween call
 * tweens an object to its own current position, so nothing moves and the tween serves only as a
 * timer.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class TileData {
    
    /// <summary>
    /// Grid column and row; tileSetting turns them into sprite coordinates on an 80-pixel grid and
    /// posSetting into x and y.
    /// </summary>
    public int _posX;
    public int _posY;
    public string _tileType;

    /// <summary>
    /// Floor sprite for most types, or the idle sprite for a faucet; tileSetting destroys and
    /// rebuilds it, and deinit checks it for null before doing anything.
    /// </summary>
    public GameObject _tileDisObj;
    /// <summary>
    /// Faucet action sprite, hidden except between runEffect and faucetComplete.
    /// </summary>
    public GameObject _tileDisObj_1;
    /// <summary>
    /// Overlay for mud and broken tiles; deinit copies its position to the removal animation and
    /// then destroys it.
    /// </summary>
    public GameObject _mudDisObj;
    public GameObject _TileMainObj;
    /// <summary>
    /// Splash overlay, created for normal tiles in the splash mission and for the splash-after
    /// tile.
    /// </summary>
    public GameObject _SplahsTileObj;

    public GameObject _brokenTile;
    
    public bool _isRemoveAble;
    public bool _isDropAble;
    
    /// <summary>
    /// Pixel position from posSetting, computed with BlockDefine block sizes rather than the
    /// 80-pixel grid used for sprites.
    /// </summary>
    public int x;
    public int y;

    public bool _isBringDownAble;

    /// <summary>
    /// Removal animation spawned by deinit; a later deinit destroys any previous one first, and
    /// duckComplete or removeDownDeleget destroys it when done.
    /// </summary>
    GameObject tileRemoveObj;

    /// <summary>
    /// Colour code that names a plain faucet's sprite, as colorStr + "_normal".
    /// </summary>
    public string _colorType;       //색상
    public string _obstacleImgName;  //장애물 이미지
    /// <summary>
    /// For Tile_Faucet this is mapped from the first two characters of the obstacle code and picks
    /// the sprite attached to the faucet.
    /// </summary>
    public string _obstacleType;    //장애물 종류
    public int _obstacleValue;      //장애물 수치

    /// <summary>
    /// Fields stay at their defaults until setObject and init are called, as the Tile_Faucet
    /// constructor does.
    /// </summary>
    public TileData() {

    }

    /// <summary>
    /// The three fields are assigned before tileSetting and posSetting run because both read them;
    /// obstacle and colour fields must also be set beforehand for a faucet.
    /// </summary>
    public void setObject(int __posX, int __posY, string __tileType) {

        _posX = __posX;
        _posY = __posY;
        _tileType = __tileType;

        tileSetting();
        posSetting();
    }

    /// <summary>
    /// __isDropAble defaults to false, so init(true) gives a removable but not droppable tile.
    /// </summary>
    public void init(bool __isRemoveAble, bool __isDropAble = false) {
        _isRemoveAble = __isRemoveAble;
        _isDropAble = __isDropAble;
    }

    /// <summary>
    /// Builds the display objects for _tileType, replacing the previous _tileDisObj.
    /// </summary>
    public void tileSetting() {
        // Only _tileDisObj is released here; _mudDisObj, _SplahsTileObj and _tileDisObj_1 are left
        // as they are when this runs again.
        if (_tileDisObj != null) {
            s_util.destroyGameObject(_tileDisObj);
            _tileDisObj = null;
        }

        // Empty types create nothing, so _tileDisObj stays null and deinit later does nothing for
        // them.
        if (_tileType == BlockDefine.DB_TILE_TYPE_EMPTY || _tileType == BlockDefine.DB_TILE_TYPE_EMPTY_BRINGDOWN_ABLE) {
            

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_NORMAL) {
            // Sprite centre on the 80-pixel grid with rows shifted by 3; for _posX 2 and _posY 5
            // this gives dp_x 200 and dp_y 120. Every branch and duckComplete1 repeat this
            // formula.
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            // Checkerboard by parity: cell (0,0) sums to 0 and gets tile_1, cell (1,0) sums to 1
            // and gets tile_2.
            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            // Only in the splash mission do normal tiles get the splash overlay, placed with third
            // argument 20 as the mud overlays are, while the floor uses 1.
            if(DorteRia.Global.GlobalVariable.c_gv.GAME_MISSION == GameDefine.MISSION_TYPE_SPLASH )
            {
                _SplahsTileObj = s_util.setUnity2DAnimation("splash_mod_normal", -1);
                s_util.setSpritePosition(_SplahsTileObj, dp_x, dp_y, 20);
            }   
                
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1 ); 

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            // Each concrete level gets its own mud sprite, mud_1 up to mud_4, matched in deinit by
            // Eff_mud_lv1_ANI up to Eff_mud_lv4_ANI.
            _mudDisObj = s_util.setUnity2DAnimation("mud_1_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE2) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            _mudDisObj = s_util.setUnity2DAnimation("mud_2_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE3) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            _mudDisObj = s_util.setUnity2DAnimation("mud_3_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE4) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            _mudDisObj = s_util.setUnity2DAnimation("mud_4_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_DROPABLE) {

        } else if (_tileType == BlockDefine.TILE_TYPE_SPLASH_TILE) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);

        } else if (_tileType == BlockDefine.TILE_TYPE_SPLASH_AFTER_TILE) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;
            
            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);			
            
            // The action animation shows first and is swapped for splash_mod_normal by
            // duckComplete1.
            _SplahsTileObj = s_util.setUnity2DAnimation("splash_mod_action", -1);
            s_util.setSpritePosition(_SplahsTileObj, dp_x, dp_y, 20);

            // A 0.7 second timer; OnComplete passes _SplahsTileObj as parms[0], so duckComplete1
            // destroys this action object even if the field is reassigned meanwhile.
            HOTween.To (_SplahsTileObj.transform, 0.7f, new TweenParms ().Prop ("position", new Vector3 (_SplahsTileObj.transform.position.x, _SplahsTileObj.transform.position.y, _SplahsTileObj.transform.position.z)).OnComplete (duckComplete1, _SplahsTileObj));

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            
            // Life 1 shows Step02 and life 2 shows Step01, and deinit plays the next step's
            // animation for each.
            _mudDisObj = s_util.setUnity2DAnimation("Eff_Tile_Step02_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }			
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            
            _mudDisObj = s_util.setUnity2DAnimation("Eff_Tile_Step01_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;
            
            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            // Life 3 has no overlay sprite; this empty GameObject exists so deinit has a position
            // to copy for the removal effect.
            _mudDisObj = new GameObject();
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1_DROP) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;
            
            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            
            _mudDisObj = s_util.setUnity2DAnimation("Eff_Tile_Step02_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2_DROP) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;

            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            
            _mudDisObj = s_util.setUnity2DAnimation("Eff_Tile_Step01_normal", -1);
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);
            
        } else if (_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3_DROP) {
            int dp_x = _posX * 80 + 40;
            int dp_y = (_posY - 3) * 80 - 40;
            
            if ((_posX + _posY) % 2 == 0) {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_1", -1);
            } else {
                _tileDisObj = s_util.setUnity2DAnimation ("tile_2", -1);
            }
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 1);
            _mudDisObj = new GameObject();
            s_util.setSpritePosition(_mudDisObj, dp_x, dp_y, 20);

        } else if (_tileType == BlockDefine.CR_TILE_FAUCET) {
            int dp_x = _posX * 80 + 40;
            // Faucet sprites sit 5 pixels higher than the other tiles: row 5 gives 125 instead of
            // 120.
            int dp_y = (_posY - 3) * 80 - 40 + 5;


            // Both sprites are built now; the idle one is shown and the action one hidden, and
            // runEffect swaps them.
            _tileDisObj = s_util.setUnity2DAnimation("Eff_faucet_idle", -1);
            _tileDisObj_1 = s_util.setUnity2DAnimation("Eff_faucet_action", -1);

            GameObject temp = null;
            GameObject temp_1 = null;
            // The obstacle or colour sprite is parented under each faucet sprite at local z -3 and
            // scale 0.55, so it moves with its parent and is hidden whenever the parent is
            // deactivated.
            float scale = 0.55f;

            if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {
                temp = s_util.setUnity2DAnimation("C20_normal", -1);

                temp.transform.parent = _tileDisObj.transform;
                temp.transform.localPosition = new Vector3(0,0, -3);
                temp.transform.localScale = new Vector3(scale, scale, scale);

                temp_1 = s_util.setUnity2DAnimation("C20_normal", -1);

                temp_1.transform.parent = _tileDisObj_1.transform;
                temp_1.transform.localPosition = new Vector3(0,0, -3);
                temp_1.transform.localScale = new Vector3(scale, scale, scale);

            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE) {
                temp = s_util.setUnity2DAnimation("O40_normal", -1);

                temp.transform.parent = _tileDisObj.transform;
                temp.transform.localPosition = new Vector3(0,0, -3);
                temp.transform.localScale = new Vector3(scale, scale, scale);

                temp_1 = s_util.setUnity2DAnimation("O40_normal", -1);

                temp_1.transform.parent = _tileDisObj_1.transform;
                temp_1.transform.localPosition = new Vector3(0,0, -3);
                temp_1.transform.localScale = new Vector3(scale, scale, scale);

            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {
                temp = s_util.setUnity2DAnimation("C40_faucet", -1);

                temp.transform.parent = _tileDisObj.transform;
                temp.transform.localPosition = new Vector3(0,0, -3);
                temp.transform.localScale = new Vector3(scale, scale, scale);

                temp_1 = s_util.setUnity2DAnimation("C40_faucet", -1);

                temp_1.transform.parent = _tileDisObj_1.transform;
                temp_1.transform.localPosition = new Vector3(0,0, -3);
                temp_1.transform.localScale = new Vector3(scale, scale, scale);

            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB) {
                temp = s_util.setUnity2DAnimation("C50_normal", -1);

                temp.transform.parent = _tileDisObj.transform;
                temp.transform.localPosition = new Vector3(0,0, -3);
                temp.transform.localScale = new Vector3(scale, scale, scale);

                temp_1 = s_util.setUnity2DAnimation("C50_normal", -1);

                temp_1.transform.parent = _tileDisObj_1.transform;
                temp_1.transform.localPosition = new Vector3(0,0, -3);
                temp_1.transform.localScale = new Vector3(scale, scale, scale);

            } else {
                string colorStr = _colorType;

                // Both branches build the same name, so "B08" yields "B08_normal" like any other
                // colour.
                if(_colorType == "B08")
                    temp = s_util.setUnity2DAnimation(colorStr + "_normal", -1);
                else 
                    temp = s_util.setUnity2DAnimation(colorStr + "_normal", -1);

                temp.transform.parent = _tileDisObj.transform;
                temp.transform.localPosition = new Vector3(0, 0, -3);
                temp.transform.localScale = new Vector3(scale, scale, scale);

                temp_1 = s_util.setUnity2DAnimation(colorStr + "_normal" , -1);

                temp_1.transform.parent = _tileDisObj_1.transform;
                temp_1.transform.localPosition = new Vector3(0, 0, -3);
                temp_1.transform.localScale = new Vector3(scale, scale, scale);
            }

            // Both faucet sprites share one position with third argument 300.
            s_util.setSpritePosition(_tileDisObj, dp_x, dp_y, 300);
            s_util.setSpritePosition(_tileDisObj_1, dp_x, dp_y, 300);

            _tileDisObj.SetActive(true);
            _tileDisObj_1.SetActive(false);
        }

    }

    private void setFaucet() {
        if (this is Tile_Faucet) {
            if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE) {
                
            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON) {
                
            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE) {
                
            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM) {
               
            } else if (_obstacleType == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB) {
                
            }
        }

    }

	/// <summary>
	/// Tween callback for the splash-after tile: destroys the action sprite from parms[0] and puts
	/// a fresh splash_mod_normal at the same cell, overwriting _SplahsTileObj.
	/// </summary>
	private void duckComplete1(TweenEvent __data)
	{
		GameObject _go = __data.parms[0] as GameObject;

		s_util.destroyGameObject(_go);

		int dp_x = _posX * 80 + 40;
		int dp_y = (_posY - 3) * 80 - 40;

		_SplahsTileObj = s_util.setUnity2DAnimation("splash_mod_normal", -1);
		s_util.setSpritePosition(_SplahsTileObj, dp_x, dp_y, 20);
		
        
	}

    /// <summary>
    /// The base version returns string.Empty, and Tile_Faucet does not override it.
    /// </summary>
    public virtual string getNextObstacleDataStr() {
        return string.Empty;
    }

    /// <summary>
    /// Example: for _posX 2, x = 2 * (BLOCK_WIDTH + BLOCK_WIDTH_GAP) + BLOCK_START_POSX; y follows
    /// the same pattern with the height constants.
    /// </summary>
    public void posSetting() {
        x = _posX * BlockDefine.BLOCK_WIDTH + _posX * BlockDefine.BLOCK_WIDTH_GAP + BlockDefine.BLOCK_START_POSX;
        y = _posY * BlockDefine.BLOCK_HEIGHT + _posY * BlockDefine.BLOCK_HEIGHT_GAP + BlockDefine.BLOCK_START_POSY;
    }

    /// <summary>
    /// The tween uses _tileDisObj_1, which only the faucet branch of tileSetting creates, so a
    /// faucet is needed here.
    /// </summary>
    public void runEffect() {
        if (_tileType == BlockDefine.CR_TILE_FAUCET) {
            _tileDisObj.SetActive(false);
            _tileDisObj_1.SetActive(true);
        }


        // A 0.667 second timer on the action sprite, after which faucetComplete restores the idle
        // sprite.
        HOTween.To(_tileDisObj_1.transform, 
		           0.667f, 
		           new TweenParms().Prop("position", new Vector3(_tileDisObj_1.transform.position.x, _tileDisObj_1.transform.position.y, _tileDisObj_1.transform.position.z)).OnComplete(faucetComplete));
    }

    /// <summary>
    /// Puts the faucet back into the state tileSetting left it in: idle shown and action hidden.
    /// </summary>
    private void faucetComplete() {
        _tileDisObj.SetActive (true);
        _tileDisObj_1.SetActive (false);
    }

    /// <summary>
    /// Removes the tile's visuals; nothing happens when _tileDisObj is null, as for empty tiles.
    /// </summary>
    public void deinit() {
        if (_tileDisObj != null) {
            
            if (_tileType == BlockDefine.TILE_TYPE_SPLASH_TILE ) {
                s_util.destroyGameObject(_tileDisObj);

            } else {
                // Any removal animation still playing from an earlier call is destroyed so that
                // only one exists per tile.
                if (tileRemoveObj != null) {
                    s_util.destroyGameObject(tileRemoveObj);
                }

                // Effect duration per type: 0.583 seconds for each mud level, 0.3 for broken life
                // 1 and 0.6 for broken lives 2 and 3, with the drop variants matching.
                float time = 0;

                if(_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE4) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_mud_lv4_ANI", -1);
                    time = 0.583f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE3) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_mud_lv3_ANI", -1);
                    time = 0.583f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE_LIFE2) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_mud_lv2_ANI", -1);
                    time = 0.583f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_CONCRETE) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_mud_lv1_ANI", -1);
                    time = 0.583f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step03_disappear", -1);
                    time = 0.3f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step02_action", -1);
                    time = 0.6f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step01_action", -1);
                    time = 0.6f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE1_DROP) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step03_disappear", -1);
                    time = 0.3f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE2_DROP) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step02_action", -1);
                    time = 0.6f;

                } else if(_tileType == BlockDefine.DB_TILE_TYPE_BROKEN_TILE_LIFE3_DROP) {
                    tileRemoveObj = s_util.setUnity2DAnimation("Eff_Tile_Step01_action", -1);
                    time = 0.6f;

                }  
                // The effect is placed where the overlay stood, which is why the life 3 broken
                // types keep an empty anchor object.
                tileRemoveObj.transform.position = _mudDisObj.transform.position;
                // The timer keeps the effect alive for its duration; duckComplete then receives
                // tileRemoveObj through parms[0].
                HOTween.To (tileRemoveObj.transform, 
		           time, 
		           new TweenParms ().Prop("position", new Vector3 (tileRemoveObj.transform.position.x, tileRemoveObj.transform.position.y, tileRemoveObj.transform.position.z)).OnComplete(duckComplete, tileRemoveObj));

                // The overlay and floor go at once, while the effect plays on by itself until its
                // timer ends.
                s_util.destroyGameObject(_mudDisObj);
                s_util.destroyGameObject(_tileDisObj);
            }
        }

    }

	/// <summary>
	/// Shared tween callback that destroys whatever GameObject was passed as its first parameter.
	/// </summary>
	private void duckComplete(TweenEvent __data)
	{
		GameObject _go = __data.parms[0] as GameObject;

		s_util.destroyGameObject(_go);
	}

	/// <summary>
	/// An iterator that waits _delay seconds and then destroys _go; since TileData is not a
	/// MonoBehaviour, some component has to start it with StartCoroutine.
	/// </summary>
	private IEnumerator removeEffect(GameObject _go, float _delay) {
        yield return new WaitForSeconds(_delay);

        s_util.destroyGameObject(_go);
    }

	/// <summary>
	/// Ignores both animator arguments and destroys the current removal animation if one exists.
	/// </summary>
	private void removeDownDeleget(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip id)
	{
        if (tileRemoveObj != null) {
            s_util.destroyGameObject(tileRemoveObj);
        }
		
	}
}

/// <summary>
/// Faucet tile built from a colour code and a coded obstacle string.
/// </summary>
public class Tile_Faucet : TileData {

    /// <summary>
    /// The obstacle code is a two-character prefix followed by an integer; for "AB12", _length is
    /// 2, _obstacleValue is 12 and "AB" is compared with the faucet prefixes.
    /// </summary>
    public Tile_Faucet (int __posX, int __posY, string __colorType, string __obstacleType) {

        _colorType = __colorType;       //색상
        _obstacleImgName = __obstacleType;  //장애물 이미지

        int _length = __obstacleType.Length-2;

        // A code exactly two characters long gives int.Parse an empty string, and a shorter one
        // makes Substring throw, so either fails the constructor.
        _obstacleValue = int.Parse(__obstacleType.Substring(2, _length));

        // Each faucet prefix maps to an obstacle type that tileSetting knows; an unmatched prefix
        // leaves _obstacleType null, and the faucet is drawn with its colour.
        if (__obstacleType.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_NORMAL) {
            _obstacleType = BlockDefine.DB_BLOCK_OBSTACLE_TYPE_NONE;

        } else if (__obstacleType.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BALLOON) {
            _obstacleType = BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BALLOON;

        } else if (__obstacleType.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BLOCKER) {
            _obstacleType = BlockDefine.DB_BLOCK_OBSTACLE_TYPE_SPONGE;

        } else if (__obstacleType.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_RANDOM) {
            _obstacleType = BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_RANDOM;

        } else if (__obstacleType.Substring(0, 2) == BlockDefine.DB_BLOCK_OBSTACLE_TYPE_FAUCET_BOMB) {
            _obstacleType = BlockDefine.DB_BLOCK_OBSTACLE_TYPE_C_BOMB;

        }
        // Called last so tileSetting sees the colour and obstacle set above; init(false, false)
        // makes the faucet neither removable nor droppable.
        setObject(__posX, __posY, BlockDefine.CR_TILE_FAUCET);
        init(false, false);
    }
}
