/// <summary>
/// One level as c_xml.gameInfoObj holds it, built by Game and handed to GameManager.init.
/// </summary>
public class GameModel
{
	public int game_level;
	public int mission;
	public int mission_count;
	public int moves;
	public int star_point_1;
	public int star_point_2;
	public int star_point_3;
	public string collect_data;
	public string map_data;
	public string bottom_board;
	public string drop_data;
}
