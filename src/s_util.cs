/*
 * Static helpers that create and place 2D Toolkit sprites and text meshes, instantiate prefabs
 * from Resources or a pool, and save bytes under persistentDataPath. LoadSprite uses the
 * collection stored by setData, so setData must run first. Positions take screen-style
 * coordinates: x counts from the left edge of a DEFAULT_WIDTH-wide view, so x = 0 maps to minus
 * half the width, and y grows downward, so it is negated.
 */
using UnityEngine;
using DorteRia.Global;
using System.IO;
using System;

public class s_util : MonoBehaviour {

	public static tk2dSpriteCollectionData _data = null;
	/// <summary>
	/// Computed once, when the class is first used.
	/// </summary>
	static string DataPath = Application.persistentDataPath+"/";
	public static void setData(tk2dSpriteCollectionData __data, int __idx) {
		_data = __data;
	}
	
	public static GameObject LoadSprite(int __idx, string __fileName) {
		
		GameObject __spr = new GameObject();
		tk2dSprite _sprite = __spr.AddComponent<tk2dSprite>();
		
		_sprite.Collection = _data;
		_sprite.SetSprite(__fileName);
		_sprite.MakePixelPerfect();
		
		return __spr;
	}
	
	public static void setSpritePosition(GameObject __spr, float __x, float __y, int __idx) {
		__x = -(GAME_DEFINE.DEFAULT_WIDTH / 2.0f) + __x;
		__y = -__y; 
		
		// __idx/10 is integer division, so depth steps by one for every ten indices: idx 0 to 9
		// gives z = -1, and 10 to 19 gives z = -2.
		__spr.transform.position = new Vector3(__x, __y, -1 -__idx/10);
	}

	public static void changeSprite(GameObject __spr, string __fileName) {
		
		tk2dSprite _sprite = __spr.GetComponent<tk2dSprite>();
		_sprite.spriteId = _sprite.GetSpriteIdByName(__fileName);
	}
	
	public static void setSprRotateZ(GameObject spr, float rot, float rorX= 0) 
	{
		spr.transform.Rotate(rorX, 0, rot);
	}

    public static GameObject LoadAnimatedSprite(string __fileName)
	{
		return GameObject.Instantiate(Resources.Load("Ani/" + __fileName)) as GameObject;
	}
	
	public static GameObject LoadLobbyBG(string __fileName)
	{
		return PathologicalGames.PoolManager.Pools["StagePool"].Spawn(__fileName).gameObject;
	}

	public static void destroyGameObject(GameObject __obj)
	{
		GameObject.DestroyObject(__obj);
		__obj = null;
	}
	
	public static GameObject LoadTextMesh(string __fileName)
    {
		return GameObject.Instantiate(Resources.Load("UI/" + __fileName)) as GameObject;
	}
	
	public static void setTextMesh(GameObject spr, string _scr, float __x, float __y, int __idx) {
		
		__x = -(GAME_DEFINE.DEFAULT_WIDTH / 2.0f) + __x;
		__y = -__y; 
		
		spr.GetComponent<tk2dTextMesh>().text = _scr;
		spr.transform.position = new Vector3(__x, __y, -1 -__idx/10);
	}

	/// <summary>
	/// Returns null when the prefab is missing; a positive lifeTime schedules destruction, while
	/// the default -1 keeps the object.
	/// </summary>
	public static GameObject setUnity2DAnimation(string fileName, float lifeTime = -1) {
		
		UnityEngine.Object ani = Resources.Load("Ani/PoolManagerPrefab/" + fileName, typeof(GameObject));
		
		if (ani == null) return null;
		
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(ani);
		if (lifeTime > 0)
		{
			UnityEngine.Object.Destroy(go, lifeTime);
		}
		
		return go;
	}
	
	// Unity2D
    public static GameObject LoadPooledEffect(string __fileName, float lifeTime = -1)
    {
        // Instantiates a new copy through Resources rather than PoolManager, and
        // DespawnPooledEffect destroys the object rather than returning it.
        return setUnity2DAnimation(__fileName, lifeTime);
    }
    
    public static void DespawnPooledEffect(Transform effectTransform)
    {
		GameObject.Destroy(effectTransform.gameObject);
	}
	
	
	public static void FileSave(string filename, byte[] data) {
		
		// Skips null or empty names and empty data without error; CreateNew throws if the file
		// exists, so callers delete it first, as ABFile_Callback does.
		if (string.IsNullOrEmpty(filename) || data == null || data.Length <= 0) return;
		string path = DataPath + filename;
		using(FileStream fs = new FileStream(path, System.IO.FileMode.CreateNew, FileAccess.Write))
		{
			fs.Write(data, 0, data.Length);
			fs.Close();
		}
	}
}
