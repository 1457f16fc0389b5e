// Stand-in for the game's server: what each address does to the player's state and which XML it
// answers with (the names c_xml reads for that request's reply). A request names its player by
// the Facebook access_token/uid (the sign-in stand-in's one test user) or by the guest's
// unique_id/ccid; an unknown guest is created on first sight, a request naming nobody is refused
// (Server). No validation beyond that.
using System.Text.Json;
using System.Xml.Linq;

namespace GameServer
{
	public class Handlers
	{
		public const string MAP_VERSION = "101";
		public const string FB_UID = "1000001";

		private static readonly string[] SPIN_NAMES = { "2000 Coins", "2 Life", "1 Dart", "3000 Coins", "1 Toy Shovel", "1 Color Ballon", "1 Day Unlimited Lives", "1 Duck Hammer" };

		private readonly Server _server;
		private readonly Replies _replies;
		private int _nextCcid = 50001;
		private int _spins;

		public Handlers(Server server)
		{
			_server = server;
			_replies = new Replies(server);
		}

		public XElement Handle(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "join_nf": return Join(form);
				case "game_info":
				case "game_info_nf": return Login(form);
				case "game_play":
				case "game_play_nf": return Play(Decrypted(form));
				case "game_end":
				case "game_end_nf": return End(Decrypted(form));
				case "exchange":
				case "exchange_nf": return Exchange(form);
				case "daily_spin": return DailySpin(form);
				case "open_gate":
				case "open_gate_nf": return OpenGate(form);
				case "unlock_stage_key":
				case "unlock_stage_key_nf": return UnlockStageKey(form);
				case "check_freekey": return CheckFreeKey(form);
				case "candy_refresh": return CandyRefresh(form);
				case "item_reward": return ItemReward(form);
				case "sorry_reward": return SorryReward(form);
				case "accept_gift": return AcceptGift(form);
				case "jewel_refresh":
				case "jewel_refresh_nf": return JewelRefresh(form);
				case "buy_jewel":
				case "buy_jewel_nf": return BuyJewel(form);
				case "get_map_all": return MapAll(form);
				case "local_guest_sync":
				case "local_fb_sync": return Sync(form);
			}
			return null;
		}

		private static XElement Reply(params object[] content)
		{
			return new XElement("RESULT", content);
		}

		private static string Field(Dictionary<string, string> form, string key, string fallback = "")
		{
			string value;
			return form.TryGetValue(key, out value) && value != null ? value : fallback;
		}

		private static int Number(Dictionary<string, string> form, string key, int fallback = 0)
		{
			int value;
			return int.TryParse(Field(form, key), out value) ? value : fallback;
		}

		/// <summary>Whether the request names a player at all (a guest's daily spin sends only an empty access_token).</summary>
		public static bool NamesPlayer(Dictionary<string, string> form)
		{
			return new string[] { "access_token", "uid", "ccid", "unique_id" }.Any(key => Field(form, key) != string.Empty);
		}

		private User Find(Dictionary<string, string> form)
		{
			User user;
			if (Field(form, "access_token") != string.Empty || Field(form, "uid") != string.Empty)
			{
				if (!_server.Users.TryGetValue("fb", out user))
				{
					user = new User { facebook = true, uid = FB_UID, name = "Tester" };
					user.messages.Add(new string[] { "response", Replies.FRIEND_UID });
					user.messages.Add(new string[] { "coin", Replies.FRIEND_UID });
					_server.Users["fb"] = user;
				}
				if (Field(form, "unique_id") != string.Empty)
				{
					user.unique_id = form["unique_id"];
				}
				return user;
			}
			string ccid = Field(form, "ccid");
			if (ccid != string.Empty && _server.Users.TryGetValue("ccid:" + ccid, out user))
			{
				return user;
			}
			string uniqueId = Field(form, "unique_id");
			if (!_server.Users.TryGetValue("guest:" + uniqueId, out user))
			{
				string id = (_nextCcid++).ToString();
				user = new User { unique_id = uniqueId, ccid = id, uid = id, name = "Guest" };
				_server.Users["guest:" + uniqueId] = user;
				_server.Users["ccid:" + id] = user;
			}
			return user;
		}

		/// <summary>
		/// The form with the fields of decrypt_param (3DES with the network key, a JSON object)
		/// laid over the plain copies the client sends beside it.
		/// </summary>
		private Dictionary<string, string> Decrypted(Dictionary<string, string> form)
		{
			Dictionary<string, string> result = new Dictionary<string, string>(form);
			if (Field(form, "decrypt_param") == string.Empty)
			{
				return result;
			}
			try
			{
				foreach (KeyValuePair<string, string> kv in ReadObject(JsonDocument.Parse(Crypto.Decrypt(form["decrypt_param"], _server.NetworkKey)).RootElement))
				{
					result[kv.Key] = kv.Value;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("game server: decrypt_param not read: " + e.Message);
			}
			return result;
		}

		private static Dictionary<string, string> ReadObject(JsonElement element)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (JsonProperty p in element.EnumerateObject())
			{
				values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
			}
			return values;
		}

		/// <summary>
		/// Device registration and version check (MainTitle.initButton, c_xml.loadJoin): state 1 a new
		/// device, 2 a known guest, 3 the device the Facebook user signed in on (with its uid, which
		/// the guest button then logs in with). The client's userversion below the current version
		/// asks for an update, below the oldest allowed one forces it.
		/// </summary>
		private XElement Join(Dictionary<string, string> form)
		{
			int version = Number(form, "userversion");
			XElement reply = new XElement("WATERSPLASH", Replies.A("result", "success"),
				Replies.A("version_check", version < _server.CurrentVersion || version < _server.OldestVersion ? 1 : 0), Replies.A("force_update", version < _server.OldestVersion ? 1 : 0));
			User fb;
			if (_server.Users.TryGetValue("fb", out fb) && fb.unique_id != null && fb.unique_id == Field(form, "unique_id"))
			{
				reply.Add(Replies.A("ccid", string.Empty), Replies.A("state", 3), Replies.A("uid", fb.uid));
				return Reply(reply);
			}
			bool known = _server.Users.ContainsKey("guest:" + Field(form, "unique_id"));
			User user = Find(form);
			reply.Add(Replies.A("ccid", user.ccid), Replies.A("state", known ? 2 : 1));
			return Reply(reply);
		}

		/// <summary>
		/// Guest (loadMyInfo_nf) or Facebook (loadMyInfo) login: everything the lobby reads. The
		/// client accepts lives and answers requests without telling the server (only coin gifts come
		/// back, as accept_gift), so every message but the coin gifts is sent once.
		/// </summary>
		private XElement Login(Dictionary<string, string> form)
		{
			User user = Find(form);
			XElement reply = Reply(_replies.UserInfo(user, user.scores.Count == 0 ? "1" : "2"));
			if (user.facebook)
			{
				reply.Add(_replies.Friends(user), _replies.Invites());
			}
			reply.Add(_replies.GameInfo(user));
			if (user.facebook)
			{
				reply.Add(_replies.Messages(user));
				user.messages.RemoveAll(m => m[0] != "coin");
			}
			reply.Add(_replies.Items(user), _replies.CoinPrices(), _replies.Gates(user), _replies.JewelPrices(), _replies.Cohort());
			if (user.facebook)
			{
				reply.Add(_replies.Sorry(user));
				reply.Add(_replies.Candy(user));
			}
			return reply;
		}

		/// <summary>
		/// Level start (getGameStartXML): a life and the chosen boosts are spent (cross 2000, wild
		/// 3000 and five moves 4000 coins, the free three moves from the item count; the client
		/// sends each chosen boost's own number, "0" for one not chosen), and the level's data is sent.
		/// </summary>
		private XElement Play(Dictionary<string, string> form)
		{
			User user = Find(form);
			int gid = Number(form, "gid", 1);
			user.playing_level = gid;
			user.life = Math.Max(0, user.life - 1);
			int[] costs = { 2000, 3000, 4000 };
			for (int i = 0; i < 3; i++)
			{
				if (Chosen(form, "special_ball_" + (i + 1)))
				{
					user.coin = Math.Max(0, user.coin - costs[i]);
				}
			}
			if (Chosen(form, "special_ball_4"))
			{
				user.items[4] = Math.Max(0, user.items[4] - 1);
			}
			return Reply(_replies.Status(user, "success", Replies.A("session_key", Guid.NewGuid().ToString("N"))),
				new XElement("GAMEINFO", _replies.LevelRow("LEVEL", gid)));
		}

		private static bool Chosen(Dictionary<string, string> form, string key)
		{
			return Field(form, key) != string.Empty && Field(form, key) != "0";
		}

		/// <summary>
		/// Level result (getClearXML): stars from the level's star points, the star reward in
		/// coins, best score kept, the next level opened on a clear, in-game items used taken off,
		/// candies counted on candy levels (a reward of 1000 coins a step when a goal is passed).
		/// </summary>
		private XElement End(Dictionary<string, string> form)
		{
			User user = Find(form);
			int gid = Number(form, "gid", user.playing_level);
			Level level = _server.LevelFor(gid);
			bool success = Field(form, "result") == "success";
			int score = Number(form, "score");
			int stars = 0;
			if (success)
			{
				stars = score >= level.Get("star_point_3") ? 3 : score >= level.Get("star_point_2") ? 2 : 1;
			}
			int reward = success ? level.Get("star_reward_" + stars) : 0;
			user.coin += reward;
			user.Record(gid, score, stars, success);
			int[] used = { 5, 6, 7, 19 };
			for (int i = 0; i < used.Length; i++)
			{
				user.items[used[i]] = Math.Max(0, user.items[used[i]] - Number(form, "ingameitem" + (i + 1)));
			}

			string candyResult = "fail";
			int candyReward = 0;
			int candies = Number(form, "candy_count");
			if (user.facebook && Field(form, "candy_count") != string.Empty && Replies.CANDY_LEVELS.Contains(gid) && !user.played_candy_levels.Contains(gid))
			{
				int before = user.candy_count;
				user.candy_count += candies;
				user.played_candy_levels.Add(gid);
				for (int i = 0; i < Replies.CANDY_GOALS.Length; i++)
				{
					if (before < Replies.CANDY_GOALS[i] && user.candy_count >= Replies.CANDY_GOALS[i])
					{
						candyResult = "success";
						candyReward = 1000 * (i + 1);
					}
				}
				user.coin += candyReward;
			}
			return Reply(_replies.Status(user, "success", Replies.A("reward_coin", reward), Replies.A("gid", gid), Replies.A("game_level", user.game_level),
				Replies.A("candy_rewardable", candyResult), Replies.A("candy_reward_type", 1), Replies.A("candy_reward_count", candyReward)),
				_replies.Items(user));
		}

		/// <summary>
		/// Jewels for lives (life 1/2/3: 5/10/20 for 9/16/28), coins (coin 1/2/3 as COINPRICEINFO),
		/// five moves (useitem 15: 9), in-game items (useitem INDEX, target_count of them at the
		/// item's price), a bomb reset (bomb_recover: 5) and gate keys (boxkey: 6 a key). Without
		/// the jewels the result is "fail" and nothing changes.
		/// </summary>
		private XElement Exchange(Dictionary<string, string> form)
		{
			User user = Find(form);
			string item = Field(form, "target_item");
			int id = Number(form, "target_id");
			int count = Math.Max(1, Number(form, "target_count", 1));
			int price = -1;
			Action apply = null;
			if (item == "life" && id >= 1 && id <= 3)
			{
				int[] lives = { 5, 10, 20 };
				int[] prices = { 9, 16, 28 };
				price = prices[id - 1];
				apply = () => user.life += lives[id - 1];
			}
			else if (item == "coin" && id >= 1 && id <= 3)
			{
				price = Replies.COIN_PACKS[(id - 1) * 2];
				apply = () => user.coin += Replies.COIN_PACKS[(id - 1) * 2 + 1];
			}
			else if (item == "useitem" && id == 15)
			{
				price = 9;
			}
			else if (item == "useitem" && user.items.ContainsKey(id))
			{
				price = Replies.ItemPrice(id) * count;
				apply = () => user.items[id] += count;
			}
			else if (item == "bomb_recover")
			{
				price = 5;
			}
			else if (item == "boxkey")
			{
				price = 6 * count;
				apply = () =>
				{
					int keys;
					user.gate_keys.TryGetValue(id, out keys);
					user.gate_keys[id] = Math.Min(3, keys + count);
				};
			}

			string result = "fail";
			if (price >= 0 && user.jewel >= price)
			{
				user.jewel -= price;
				if (apply != null)
				{
					apply();
				}
				result = "success";
			}
			return Reply(_replies.Status(user, result), _replies.Items(user));
		}

		/// <summary>
		/// Free (type 0, once a day) or paid (type 1, 2 jewels) spin; the prizes come round in
		/// order, one a spin, so a run is repeatable.
		/// </summary>
		private XElement DailySpin(Dictionary<string, string> form)
		{
			User user = Find(form);
			if (Field(form, "type") == "1")
			{
				if (user.jewel < 2)
				{
					return Reply(_replies.Status(user, "fail", Replies.A("target_id", 0), Replies.A("target_amount", 0), Replies.A("target_name", string.Empty)), _replies.Items(user));
				}
				user.jewel -= 2;
			}
			else
			{
				user.dailyspin = 0;
			}
			int prize = _spins++ % SPIN_NAMES.Length + 1;
			int amount = 1;
			switch (prize)
			{
				case 1: amount = 2000; user.coin += amount; break;
				case 2: amount = 2; user.life += amount; break;
				case 3: user.items[5]++; break;
				case 4: amount = 3000; user.coin += amount; break;
				case 5: user.items[6]++; break;
				case 6: user.items[7]++; break;
				case 8: user.items[19]++; break;
			}
			return Reply(_replies.Status(user, "success", Replies.A("target_id", prize), Replies.A("target_amount", amount), Replies.A("target_name", SPIN_NAMES[prize - 1])),
				_replies.Items(user));
		}

		private XElement OpenGate(Dictionary<string, string> form)
		{
			User user = Find(form);
			int tid = Number(form, "tid", user.LevelZone() - 1);
			user.opened_gates.Add(tid);
			user.gate_keys.Remove(tid);
			return Reply(_replies.Status(user, "success", Replies.A("tid", tid)));
		}

		/// <summary>
		/// Enough stars for the gate give its three keys; the gates are sent again (RefreshTbox).
		/// </summary>
		private XElement UnlockStageKey(Dictionary<string, string> form)
		{
			User user = Find(form);
			int tid = Number(form, "tid", user.LevelZone() - 1);
			string result = "fail";
			if (user.StarTotal() >= Replies.GateStars(tid))
			{
				user.gate_keys[tid] = 3;
				result = "success";
			}
			return Reply(_replies.Status(user, result, Replies.A("tid", tid)), _replies.Gates(user));
		}

		/// <summary>
		/// The free key, once its waiting time is over, for the gate the player stands at; the gates
		/// are sent again (RefreshTbox).
		/// </summary>
		private XElement CheckFreeKey(Dictionary<string, string> form)
		{
			User user = Find(form);
			int tid = user.LevelZone() - 1;
			int keys;
			user.gate_keys.TryGetValue(tid, out keys);
			user.gate_keys[tid] = Math.Min(3, keys + 1);
			return Reply(_replies.Status(user, "success", Replies.A("tid", tid)), _replies.Gates(user));
		}

		/// <summary>A played candy level becomes a candy level again for 2 jewels.</summary>
		private XElement CandyRefresh(Dictionary<string, string> form)
		{
			User user = Find(form);
			string result = "fail";
			if (user.jewel >= 2)
			{
				user.jewel -= 2;
				user.played_candy_levels.Remove(Number(form, "gid"));
				result = "success";
			}
			return Reply(_replies.Status(user, result));
		}

		/// <summary>A newly unlocked boost (iid 1/2/3) comes with one use's worth of coins, once a player.</summary>
		private XElement ItemReward(Dictionary<string, string> form)
		{
			User user = Find(form);
			int iid = Number(form, "iid", 1);
			int[] coins = { 2000, 3000, 4000 };
			int amount = iid >= 1 && iid <= 3 && user.item_rewards.Add(iid) ? coins[iid - 1] : 0;
			user.coin += amount;
			return Reply(_replies.Status(user, amount > 0 ? "success" : "fail", Replies.A("reward_type", "coin"), Replies.A("reward_count", amount)), _replies.Items(user));
		}

		private XElement SorryReward(Dictionary<string, string> form)
		{
			User user = Find(form);
			string result = "fail";
			if (!user.sorry_claimed)
			{
				user.sorry_claimed = true;
				user.jewel += 5;
				result = "success";
			}
			return Reply(_replies.Status(user, result));
		}

		/// <summary>Coin gifts: 500 coins a sender; the coin messages are gone afterwards.</summary>
		private XElement AcceptGift(Dictionary<string, string> form)
		{
			User user = Find(form);
			int senders = Field(form, "uids").Split(',', StringSplitOptions.RemoveEmptyEntries).Length;
			user.coin += 500 * senders;
			user.messages.RemoveAll(m => m[0] == Field(form, "message_type", "coin"));
			return Reply(_replies.Status(user, "success"));
		}

		private XElement JewelRefresh(Dictionary<string, string> form)
		{
			User user = Find(form);
			return Reply(_replies.Status(user, "success", _replies.Sale()),
				_replies.JewelPrices(), _replies.Cohort());
		}

		/// <summary>Only reached after a purchase the billing stand-in let through.</summary>
		private XElement BuyJewel(Dictionary<string, string> form)
		{
			User user = Find(form);
			int lid = Number(form, "lid", 1);
			user.jewel += Field(form, "buy_type") == "starterpack" ? 100 : Replies.JEWEL_PACKS[(Math.Max(lid, 1) - 1) % Replies.JEWEL_PACKS.Length];
			return Reply(_replies.Status(user, "success"), _replies.Items(user), _replies.Cohort());
		}

		/// <summary>
		/// Every level's data for offline play (loadMapAll); result "false" when the client already
		/// has this map version.
		/// </summary>
		private XElement MapAll(Dictionary<string, string> form)
		{
			if (Field(form, "map_version") == MAP_VERSION)
			{
				return Reply(new XElement("WATERSPLASH", Replies.A("result", "false")));
			}
			return Reply(new XElement("WATERSPLASH", Replies.A("result", "success")), _replies.MapInfo(MAP_VERSION));
		}

		/// <summary>
		/// Results queued while offline (game_data: c_local's JSON list of "gs" level starts, "ge"
		/// level ends and "ot" gate openings) applied in order.
		/// </summary>
		private XElement Sync(Dictionary<string, string> form)
		{
			User user = Find(form);
			string data = Field(form, "game_data");
			if (data != string.Empty)
			{
				foreach (JsonElement packet in JsonDocument.Parse(data).RootElement.EnumerateArray())
				{
					Dictionary<string, string> p = ReadObject(packet);
					string pt = Field(p, "pt");
					if (pt == "gs")
					{
						user.life = Math.Max(0, user.life - 1);
					}
					else if (pt == "ge")
					{
						user.Record(Number(p, "gid"), Number(p, "score"), Number(p, "star_point"), Field(p, "result") == "success");
					}
					else if (pt == "ot")
					{
						user.opened_gates.Add(Number(p, "tid"));
					}
				}
			}
			return Reply(_replies.Status(user, "success"));
		}
	}
}
