// Stand-in for the game's server: one player's state, kept in memory only.
namespace GameServer
{
	public class User
	{
		/// <summary>
		/// Item indexes the client knows: boosts 1 cross, 2 wild, 3 five moves, 4 free three moves;
		/// in-game items 5 dart, 6 shovel, 7 wild, 19 duck hammer.
		/// </summary>
		public static readonly int[] ITEM_INDEXES = { 1, 2, 3, 4, 5, 6, 7, 19 };

		public bool facebook;
		public string uid;
		public string unique_id;
		public string ccid;
		public string name;

		public long coin = 10000;
		public int jewel = 100;
		public int life = 5;
		public int max_life = 5;
		public int game_level = 1;
		public int dailyspin = 1;
		public int days = 1;
		public bool sorry_claimed;
		/// <summary>Boosts (iid) whose unlock reward has been paid.</summary>
		public HashSet<int> item_rewards = new HashSet<int>();
		public int candy_count;
		public List<int> played_candy_levels = new List<int>();
		public long start_unix_time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		/// <summary>Best score and stars by level number.</summary>
		public Dictionary<int, int[]> scores = new Dictionary<int, int[]>();
		/// <summary>Opened gates (tid) and the keys held for gates not yet opened.</summary>
		public HashSet<int> opened_gates = new HashSet<int>();
		public Dictionary<int, int> gate_keys = new Dictionary<int, int>();
		public Dictionary<int, int> items = new Dictionary<int, int>();
		public List<string[]> messages = new List<string[]>();

		public int playing_level;

		public User()
		{
			foreach (int index in ITEM_INDEXES)
			{
				items[index] = index >= 4 ? 3 : 0;
			}
		}

		public int StarTotal()
		{
			return scores.Values.Sum(s => s[1]);
		}

		public int LevelZone()
		{
			return Level.Area(game_level);
		}

		/// <summary>
		/// Records a result; a clear of the current level opens the next one.
		/// </summary>
		public void Record(int gid, int score, int stars, bool success)
		{
			if (!success)
			{
				return;
			}
			int[] best;
			if (!scores.TryGetValue(gid, out best))
			{
				best = new int[2];
				scores[gid] = best;
			}
			best[0] = Math.Max(best[0], score);
			best[1] = Math.Max(best[1], stars);
			if (gid >= game_level)
			{
				game_level = gid + 1;
			}
		}
	}
}
