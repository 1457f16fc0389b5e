// Stand-in for the game's server: one level read from a file under levels/. The file holds
// "name = value" lines (mission, mission_count, moves, star points, rewards, collect_data,
// bottom_board, drop) and three 8x8 grids after the words "tiles", "colors" and "obstacles",
// written top row first as the board is seen; map_data lists the rows bottom row first, each row
// left to right, as GameManager.mapdataSetting reads it.
namespace GameServer
{
	public class Level
	{
		public const int SIZE = 8;

		public string name;
		public Dictionary<string, string> values = new Dictionary<string, string>();
		public string map_data;
		public string drop_data;

		public static Level Load(string path)
		{
			Level level = new Level();
			level.name = Path.GetFileNameWithoutExtension(path);
			Dictionary<string, List<string>> grids = new Dictionary<string, List<string>>();
			List<string> grid = null;
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				if (line == "tiles" || line == "colors" || line == "obstacles")
				{
					grid = new List<string>();
					grids[line] = grid;
					continue;
				}
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					level.values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					grid = null;
					continue;
				}
				string[] cells = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (grid == null || cells.Length != SIZE)
				{
					throw new InvalidDataException(path + ": bad line \"" + line + "\"");
				}
				grid.Add(string.Join("^", cells));
			}
			foreach (string section in new string[] { "tiles", "colors", "obstacles" })
			{
				if (!grids.ContainsKey(section) || grids[section].Count != SIZE)
				{
					throw new InvalidDataException(path + ": \"" + section + "\" needs " + SIZE + " rows");
				}
				grids[section].Reverse();
			}
			level.map_data = string.Join("^", grids["tiles"]) + "/" + string.Join("^", grids["colors"]) + "/" + string.Join("^", grids["obstacles"]);

			string drop = level.values["drop"];
			level.drop_data = drop.Contains('/') ? drop : string.Join("/", Enumerable.Repeat(drop, SIZE));
			return level;
		}

		public static List<Level> LoadAll(string dir)
		{
			return Directory.GetFiles(dir, "*.txt").OrderBy(f => f, StringComparer.Ordinal).Select(Load).ToList();
		}

		public int Get(string key)
		{
			return int.Parse(values[key]);
		}

		/// <summary>
		/// The attributes c_xml copies into gameInfoObj for level number gid (1-based). Levels 1-10
		/// are area 1, then 15 levels an area, as the lobby counts them.
		/// </summary>
		public List<KeyValuePair<string, string>> Attributes(int gid)
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			list.Add(new KeyValuePair<string, string>("gid", gid.ToString()));
			list.Add(new KeyValuePair<string, string>("game_level", gid.ToString()));
			list.Add(new KeyValuePair<string, string>("area_id", Area(gid).ToString()));
			foreach (string key in new string[] { "mission", "mission_count", "moves", "star_point_1", "star_point_2", "star_point_3", "star_reward_1", "star_reward_2", "star_reward_3" })
			{
				list.Add(new KeyValuePair<string, string>(key, values[key]));
			}
			list.Add(new KeyValuePair<string, string>("collect_data", values.ContainsKey("collect_data") ? values["collect_data"] : string.Empty));
			list.Add(new KeyValuePair<string, string>("bottom_board", values["bottom_board"]));
			list.Add(new KeyValuePair<string, string>("drop_data", drop_data));
			list.Add(new KeyValuePair<string, string>("map_data", map_data));
			return list;
		}

		public static int Area(int gid)
		{
			return gid <= 10 ? 1 : (gid - 11) / 15 + 2;
		}
	}
}
