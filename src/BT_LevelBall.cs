/*
 * Level-select button handlers: each Click_LevelBallN passes N to goGame, which stores it in the
 * static GAME_DEFINE.SELECT_LEVEL and then loads the GameTest scene. Click_Back loads MainScene
 * instead, and Click_testSync sets the network flag and asks the SyncManager object to build its
 * sync JSON.
 */
using UnityEngine;
using DorteRia.Data;

public class BT_LevelBall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Same effect as Click_LevelBall1; both select level 1.
	/// </summary>
	public void Click_LevelBall () {
		goGame(1);
		
	}
	
	public void Click_LevelBall1 () {
		goGame(1);
	}
	public void Click_LevelBall2 () {
		goGame(2);
		
	}
	public void Click_LevelBall3 () {
		goGame(3);
		
	}
	public void Click_LevelBall4 () {
		goGame(4);
		
	}
	public void Click_LevelBall5 () {
		goGame(5);
		
	}
	public void Click_LevelBall6 () {
		goGame(6);
		
	}
	public void Click_LevelBall7 () {
		goGame(7);
		
	}
	public void Click_LevelBall8 () {
		goGame(8);
		
	}
	public void Click_LevelBall9 () {
		goGame(9);
		
	}
	public void Click_LevelBall10 () {
		goGame(10);
		
	}
	
	
	public void Click_LevelBall11 () {
		goGame(11);
		
	}
	public void Click_LevelBall12 () {
		goGame(12);
		
	}
	public void Click_LevelBall13() {
		goGame(13);
		
	}
	public void Click_LevelBall14 () {
		goGame(14);
		
	}
	public void Click_LevelBall15 () {
		goGame(15);
		
	}
	
	
	public void Click_LevelBall16 () {
		goGame(16);
		
	}
	public void Click_LevelBall17() {
		goGame(17);
		
	}
	public void Click_LevelBall18 () {
		goGame(18);
		
	}
	public void Click_LevelBall19 () {
		goGame(19);
		
	}
	public void Click_LevelBall20 () {
		goGame(20);
		
	}
	
	public void Click_LevelBall21 () {
		goGame(21);
		
	}
	
	public void Click_LevelBall22() {
		goGame(22);
		
	}
	public void Click_LevelBall23 () {
		goGame(23);
		
	}
	public void Click_LevelBall24 () {
		goGame(24);
		
	}
	public void Click_LevelBall25 () {
		goGame(25);
		
	}
	
	public void Click_LevelBall26 () {
		goGame(26);
		
	}
	
	public void Click_LevelBall27() {
		goGame(27);
		
	}
	public void Click_LevelBall28 () {
		goGame(28);
		
	}
	public void Click_LevelBall29 () {
		goGame(29);
		
	}
	public void Click_LevelBall30 () {
		goGame(30);
		
	}
	
	/// <summary>
	/// The network flag is set before MakeJsonToSync runs. GameObject.Find returns null when no
	/// active object is named SyncManager, and the GetComponent call then throws.
	/// </summary>
	public void Click_testSync()
	{
		DorteRia.Global.GlobalVariable.c_gv.bNetConn = true;
		GameObject.Find("SyncManager").GetComponent<c_synchronize>().MakeJsonToSync();
	}
	
	/// <summary>
	/// The level is written before LoadLevel, because a static field keeps its value across the
	/// scene change.
	/// </summary>
	void goGame (int _level) {
		
		GAME_DEFINE.SELECT_LEVEL = _level;
		
		Application.LoadLevel ("GameTest");
	}
	
	public void Click_Back()
	{
		Debug.Log ("Click_LevelBall");
		Application.LoadLevel ("MainScene");
	}
}
