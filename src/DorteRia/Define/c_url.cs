/*
 * Gives every server address as a property computed on each read, so a changed GAME_SERVER_URL
 * takes effect on the next read with no cached value to reset. Each endpoint appends its fixed
 * path to BASE, which always ends in exactly one slash, and every _NF name is a separate path
 * beside its plain twin.
 */
using System;

namespace DorteRia.Define
{
	/// <summary>
	/// The game server's addresses, all under one base taken from the environment variable
	/// GAME_SERVER_URL (default http://127.0.0.1:8080/); each is the base plus its name in lower case.
	/// </summary>
	public static class c_url
	{
		public static string BASE
		{
			get
			{
				string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
				// IsNullOrEmpty, so a variable set to an empty string falls back just like an
				// unset one.
				if (string.IsNullOrEmpty(url))
				{
					url = "http://127.0.0.1:8080/";
				}
				return url.TrimEnd('/') + "/";
			}
		}

		/// <summary>
		/// Unlike the endpoints below, this one ends in a slash, so a bundle name can be appended
		/// straight to it.
		/// </summary>
		public static string BASE_ASSETBUNDLE_URL { get { return BASE + "assetbundle/"; } }

		public static string ACCEPT_GIFT { get { return BASE + "accept_gift"; } }
		public static string BUY_JEWEL { get { return BASE + "buy_jewel"; } }
		public static string BUY_JEWEL_NF { get { return BASE + "buy_jewel_nf"; } }
		public static string CANDY_REFRESH { get { return BASE + "candy_refresh"; } }
		public static string CHECK_FREEKEY { get { return BASE + "check_freekey"; } }
		public static string DAILY_SPIN { get { return BASE + "daily_spin"; } }
		public static string EXCHANGE { get { return BASE + "exchange"; } }
		public static string EXCHANGE_NF { get { return BASE + "exchange_nf"; } }
		public static string GAME_END { get { return BASE + "game_end"; } }
		public static string GAME_END_NF { get { return BASE + "game_end_nf"; } }
		public static string GAME_INFO { get { return BASE + "game_info"; } }
		public static string GAME_INFO_NF { get { return BASE + "game_info_nf"; } }
		public static string GAME_PLAY { get { return BASE + "game_play"; } }
		public static string GAME_PLAY_NF { get { return BASE + "game_play_nf"; } }
		public static string GET_MAP_ALL { get { return BASE + "get_map_all"; } }
		public static string ITEM_REWARD { get { return BASE + "item_reward"; } }
		public static string JEWEL_REFRESH { get { return BASE + "jewel_refresh"; } }
		public static string JEWEL_REFRESH_NF { get { return BASE + "jewel_refresh_nf"; } }
		public static string JOIN_NF { get { return BASE + "join_nf"; } }
		public static string LOCAL_FB_SYNC { get { return BASE + "local_fb_sync"; } }
		public static string LOCAL_GUEST_SYNC { get { return BASE + "local_guest_sync"; } }
		public static string OPEN_GATE { get { return BASE + "open_gate"; } }
		public static string OPEN_GATE_NF { get { return BASE + "open_gate_nf"; } }
		public static string SORRY_REWARD { get { return BASE + "sorry_reward"; } }
		public static string UNLOCK_STAGE_KEY { get { return BASE + "unlock_stage_key"; } }
		public static string UNLOCK_STAGE_KEY_NF { get { return BASE + "unlock_stage_key_nf"; } }
	}
}
