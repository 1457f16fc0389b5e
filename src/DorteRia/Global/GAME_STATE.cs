namespace DorteRia.Global
{
	/// <summary>
	/// Values of c_gv.iGameState (the scene index given to c_scenemanager.MoveToScene).
	/// </summary>
	public static class GAME_STATE
	{
		public const int START = 2;		// the lobby, WorldMap_Optimizing
	}
}
