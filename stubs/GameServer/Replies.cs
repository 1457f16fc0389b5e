// Stand-in for the game's server: the XML blocks c_xml reads (element and attribute names as
// c_xml, MainTitle and the lobby read them; c_xml finds every block by tag name).
using System.Xml.Linq;

namespace GameServer
{
	public class Replies
	{
		public const int MAX_LEVEL = 1180;	// GAME_DEFINE.MaxLevel: every level ball of the lobby has a row
		public const int MAX_STAGE = 79;	// GAME_DEFINE.MaxStage: every stage has a gate row
		public const string FRIEND_UID = "1000002";
		public const string SALE_SUBJECT = "Jewel Sale";
		public const int SALE_PERCENT = 50;

		public static readonly int[] COIN_PACKS = { 9, 5000, 59, 35000, 399, 250000 };	// jewels, coins
		public static readonly int[] JEWEL_PACKS = { 50, 110, 170, 235, 300, 400, 550, 700, 1000, 1450, 2500, 4000 };	// by lid 1..12 (13..24 again)

		private readonly Server _server;

		public Replies(Server server)
		{
			_server = server;
		}

		public static XAttribute A(string name, object value)
		{
			return new XAttribute(name, value == null ? string.Empty : value.ToString());
		}

		/// <summary>
		/// The one WATERSPLASH element of a reply: result, the balances the exchange handlers read
		/// (jewel, coin) and the key the client keeps; extra attributes after them.
		/// </summary>
		public XElement Status(User user, string result, params XAttribute[] extra)
		{
			XElement e = new XElement("WATERSPLASH", A("result", result), A("jewel", user.jewel), A("coin", user.coin),
				A("life", user.life), A("star_point", user.StarTotal()), A("signed_key", _server.SignedKey));
			foreach (XAttribute a in extra)
			{
				e.SetAttributeValue(a.Name, a.Value);
			}
			return e;
		}

		public XElement UserInfo(User user, string state)
		{
			string now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
			XElement e = Status(user, "success",
				A("uid", user.uid), A("mid", user.uid), A("unique_id", user.unique_id), A("state", state),
				A("game_level", user.game_level), A("experience", 0), A("wdate", now),
				A("max_life", user.max_life), A("total_spend", 0), A("level_zone", user.LevelZone()),
				A("start_unix_time", user.start_unix_time), A("life_process_time", 0), A("life_reward_date", now),
				A("unix_life_reward_date", user.start_unix_time), A("MAX_LEVEL", MAX_LEVEL), A("BONUS_TERM", 0),
				A("dailyspin", user.dailyspin), A("days", user.days), A("dailyspin_leftTime", user.dailyspin == 1 ? 0 : 86400),
				A("starterpack", _server.StarterPack));
			foreach (XAttribute a in Sale())
			{
				e.Add(a);
			}
			if (user.facebook)
			{
				e.Add(A("fb_credit", 0), A("fb_fname", user.name), A("fb_name", user.name), A("fb_imgsrc", string.Empty),
					A("neighbor_count", 1), A("friends_count", 1));
			}
			else
			{
				e.Add(A("ccid", user.ccid), A("cid", user.ccid));
			}
			return e;
		}

		public XElement Friends(User user)
		{
			XElement list = new XElement("FRIENDSINFO");
			list.Add(Friend(user.uid, user.name, user.game_level, user.StarTotal(), user.coin, user.jewel));
			list.Add(Friend(FRIEND_UID, "Friend", 4, 9, 0, 0));
			return list;
		}

		/// <summary>Friends who don't play yet, to invite (two a slot).</summary>
		public XElement Invites()
		{
			return new XElement("INVITEINFO",
				new XElement("INVITE", A("uid", "2000001"), A("first_name", "Ann")),
				new XElement("INVITE", A("uid", "2000002"), A("first_name", "Ben")));
		}

		private static XElement Friend(string uid, string name, int level, int stars, long coin, int jewel)
		{
			return new XElement("FRIEND", A("mid", uid), A("uid", uid), A("game_level", level), A("experience", 0),
				A("star_point", stars), A("wdate", string.Empty), A("coin", coin), A("jewel", jewel), A("max_life", 5),
				A("fb_credit", 0), A("fb_fname", name), A("fb_name", name), A("fb_imgsrc", string.Empty), A("total_spend", 0),
				A("neighbor_count", 1), A("life_reward_date", string.Empty), A("start_unix_time", 0), A("level_zone", Level.Area(level)),
				A("sendable", 1), A("waiting", 0), A("life", 5));
		}

		/// <summary>
		/// One row a level (all MAX_LEVEL of them, the level files repeating, without the board),
		/// each with its rank
		/// rows: the player's own best (with ccid for a guest) and, for the Facebook user, the test
		/// friend on levels 1-3.
		/// </summary>
		public XElement GameInfo(User user)
		{
			XElement list = new XElement("GAMEINFO");
			for (int gid = 1; gid <= MAX_LEVEL; gid++)
			{
				XElement row = LevelRow("LEVEL", gid, false);
				XElement rank = new XElement("RANK");
				List<string[]> rows = new List<string[]>();
				int[] best;
				if (user.scores.TryGetValue(gid, out best))
				{
					rows.Add(new string[] { user.uid, best[0].ToString(), best[1].ToString() });
				}
				if (user.facebook && gid <= 3)
				{
					rows.Add(new string[] { FRIEND_UID, (gid * 1000).ToString(), "3" });
				}
				rows = rows.OrderByDescending(r => int.Parse(r[1])).ToList();
				for (int i = 0; i < rows.Count; i++)
				{
					XElement r = new XElement("USER", A("uid", rows[i][0]), A("gid", gid), A("best_score", rows[i][1]),
						A("star_point", rows[i][2]), A("rank", i + 1));
					if (!user.facebook)
					{
						r.Add(A("ccid", user.ccid));
					}
					rank.Add(r);
				}
				row.Add(rank);
				list.Add(row);
			}
			return list;
		}

		/// <summary>
		/// A level's attributes; the board (map_data, drop_data, bottom_board) only where the
		/// client plays from the row (the level start reply and the offline map), not in the
		/// login's list of all levels.
		/// </summary>
		public XElement LevelRow(string tag, int gid, bool board = true)
		{
			XElement row = new XElement(tag);
			foreach (KeyValuePair<string, string> kv in _server.LevelFor(gid).Attributes(gid))
			{
				if (board || (kv.Key != "map_data" && kv.Key != "drop_data" && kv.Key != "bottom_board"))
				{
					row.Add(A(kv.Key, kv.Value));
				}
			}
			return row;
		}

		public XElement MapInfo(string version)
		{
			XElement list = new XElement("MAPINFO", A("map_version", version));
			for (int gid = 1; gid <= MAX_LEVEL; gid++)
			{
				list.Add(LevelRow("MAP", gid));
			}
			return list;
		}

		public XElement Items(User user)
		{
			XElement list = new XElement("ITEMINFO");
			list.Add(Item(user, 1, "Cross Balloon", 2000, "coin", 5));
			list.Add(Item(user, 2, "Color Balloon", 3000, "coin", 8));
			list.Add(Item(user, 3, "5 Moves", 4000, "coin", 13));
			list.Add(Item(user, 4, "3 Moves", 0, "free", 1));
			list.Add(Item(user, 5, "Dart", 9, "jewel", 1));
			list.Add(Item(user, 6, "Toy Shovel", 9, "jewel", 1));
			list.Add(Item(user, 7, "Color Ballon", 12, "jewel", 1));
			list.Add(Item(user, 19, "Duck Hammer", 15, "jewel", 1));
			return list;
		}

		public static int ItemPrice(int index)
		{
			switch (index)
			{
				case 5: return 9;
				case 6: return 9;
				case 7: return 12;
				case 19: return 15;
			}
			return 9;
		}

		private static XElement Item(User user, int index, string name, int price, string priceType, int unlock)
		{
			return new XElement("ITEM", A("item_name", name), A("price", price), A("price_type", priceType),
				A("unlock_level", unlock), A("item_index", index), A("leftCount", user.items[index]));
		}

		public XElement CoinPrices()
		{
			XElement list = new XElement("COINPRICEINFO");
			for (int i = 0; i < COIN_PACKS.Length; i += 2)
			{
				list.Add(new XElement("COIN", A("cid", i / 2 + 1), A("price", COIN_PACKS[i]), A("coin", COIN_PACKS[i + 1])));
			}
			return list;
		}

		public XElement JewelPrices()
		{
			XElement list = new XElement("JEWELPRICEINFO");
			for (int i = 0; i < JEWEL_PACKS.Length; i++)
			{
				list.Add(new XElement("JEWEL", A("lid", i + 1), A("jewel", JEWEL_PACKS[i]), A("ori_jewel", JEWEL_PACKS[i]),
					A("bonus_percent", 0), A("dollar", (i + 1) * 2 - 0.01), A("sale_event", 0)));
			}
			return list;
		}

		/// <summary>
		/// The sale event (login and jewel refresh): its seconds left, 0 when none runs, subject and
		/// percent.
		/// </summary>
		public XAttribute[] Sale()
		{
			bool on = _server.SaleSeconds > 0;
			return new XAttribute[] { A("valentine_event_left_time", _server.SaleSeconds), A("evt_sale_subject", on ? SALE_SUBJECT : string.Empty), A("evt_sale_percentage", on ? SALE_PERCENT : 0) };
		}

		/// <summary>
		/// The cohort offer's time left, 0 when none runs (c_xml reads left_time whenever it parses
		/// a login, a jewel refresh or a jewel purchase), and its pack (lid 2 at 50% more).
		/// </summary>
		public IEnumerable<XElement> Cohort()
		{
			yield return new XElement("SPOJEWELPRICEINFO", A("left_time", _server.CohortSeconds));
			if (_server.CohortSeconds > 0)
			{
				yield return new XElement("SPOJEWELPRICE", A("lid", 2), A("jewel", 165), A("ori_jewel", JEWEL_PACKS[1]), A("bonus_percent", 50), A("dollar", 3.99));
			}
		}

		/// <summary>
		/// One gate a stage (tid 1 = the gate after stage 1): its own key row first, the key
		/// senders second (a bought or granted key shows as uid -1).
		/// </summary>
		public XElement Gates(User user)
		{
			XElement list = new XElement("TBOXINFO");
			for (int tid = 1; tid <= MAX_STAGE; tid++)
			{
				XElement box = new XElement("TBOX", A("tid", tid), A("level_zone", tid), A("opened", user.opened_gates.Contains(tid) ? "true" : "false"),
					A("star_requirement", GateStars(tid)), A("key_price", 6), A("key_waiting_time", 86400));
				if (user.facebook)
				{
					box.Add(A("free_key_waiting_time", 86400));
				}
				box.Add(StarKeys(tid));
				XElement senders = new XElement("SENDERS");
				int keys;
				user.gate_keys.TryGetValue(tid, out keys);
				for (int i = 0; i < keys; i++)
				{
					senders.Add(new XElement("SENDER", A("uid", "-1")));
				}
				box.Add(senders);
				list.Add(box);
			}
			return list;
		}

		/// <summary>
		/// A stage's three star goals (kid 3 * (stage - 1) + 1..3; a third, two thirds and all of its
		/// levels' stars) with their coin rewards, read by the star gauge and the badge book.
		/// </summary>
		private static XElement StarKeys(int stage)
		{
			int stars = (stage == 1 ? 10 : 15) * 3;
			XElement keys = new XElement("STARKEY");
			for (int i = 1; i <= 3; i++)
			{
				keys.Add(new XElement("KEY", A("kid", 3 * (stage - 1) + i), A("star_requirement", stars * i / 3), A("amount", 100 * i)));
			}
			return keys;
		}

		/// <summary>Stars needed for gate tid: one a level up to the gate.</summary>
		public static int GateStars(int tid)
		{
			return 10 + 15 * (tid - 1);
		}

		public XElement Messages(User user)
		{
			XElement list = new XElement("MESSAGEINFO");
			foreach (string[] m in user.messages)
			{
				list.Add(new XElement("MESSAGE", A("type", m[0]), A("senduid", m[1]), A("fb_name", "Friend")));
			}
			return list;
		}

		public XElement Sorry(User user)
		{
			XElement list = new XElement("SORRY_POPUP");
			if (!user.sorry_claimed)
			{
				list.Add(new XElement("SORRY", A("sorry_description", "Sorry for the trouble!"), A("sorry_reward", 5)));
			}
			return list;
		}

		/// <summary>
		/// Bonus-candy event: levels 2, 4 and 6 are candy levels, with goals of 10, 30 and 60
		/// candies.
		/// </summary>
		public IEnumerable<XElement> Candy(User user)
		{
			yield return new XElement("CANDYINFO", A("candy_count", user.candy_count), A("evt_played_level", string.Join(",", user.played_candy_levels)));
			yield return new XElement("EVT_STAGE", new XElement("STAGE", A("evt_level", "2,4,6")));
			yield return new XElement("EVT_GOAL",
				new XElement("GOAL", A("goal_count", 10), A("step", 1)),
				new XElement("GOAL", A("goal_count", 30), A("step", 2)),
				new XElement("GOAL", A("goal_count", 60), A("step", 3)));
		}

		public static readonly int[] CANDY_GOALS = { 10, 30, 60 };
		public static readonly int[] CANDY_LEVELS = { 2, 4, 6 };
	}
}
