using System.Collections.Generic;
using UnityEngine;

namespace DorteRia.Networks
{
	/// <summary>
	/// The request types of c_network: each call of setPost names the reply handler of
	/// ProcessRecvData by one of these numbers. The numbers stay as they are: the local packet file
	/// records them (45 for GAME_PLAY, 1 for GAME_END, 13 for OPEN_GATE).
	/// </summary>
	public partial class c_network : MonoBehaviour
	{
		public const int TYPE_login = 0;						// GAME_INFO
		public const int TYPE_game_end = 1;						// GAME_END
		public const int TYPE_after_tutorial = 2;
		public const int TYPE_background = 3;
		public const int TYPE_cohort = 4;
		public const int TYPE_collect = 5;
		public const int TYPE_item_info = 6;					// DAILY_SPIN
		public const int TYPE_comeback_main = 7;				// LOCAL_FB_SYNC
		public const int TYPE_contest_reward = 8;				// EXCHANGE_NF of lives
		public const int TYPE_cs_comfirm = 9;					// LOCAL_GUEST_SYNC
		public const int TYPE_exchange = 10;					// EXCHANGE of keys
		public const int TYPE_game_action = 11;
		public const int TYPE_store_coin_1 = 12;				// BUY_JEWEL
		public const int TYPE_convert_hurricane = 13;			// OPEN_GATE, OPEN_GATE_NF
		public const int TYPE_game_sql = 14;
		public const int TYPE_get_message = 15;
		public const int TYPE_hbox = 16;
		public const int TYPE_hint = 17;
		public const int TYPE_item_ingame_use = 18;
		public const int TYPE_item_subscription = 19;
		public const int TYPE_item_use = 20;
		public const int TYPE_level_start_end = 21;
		public const int TYPE_tbox_refesh = 22;					// UNLOCK_STAGE_KEY, UNLOCK_STAGE_KEY_NF
		public const int TYPE_link_facebook = 23;
		public const int TYPE_read_message = 24;				// ACCEPT_GIFT
		public const int TYPE_link_facebook_convert = 25;
		public const int TYPE_login_event = 26;
		public const int TYPE_logout = 27;
		public const int TYPE_move_life = 28;
		public const int TYPE_price = 29;						// EXCHANGE of lives
		public const int TYPE_begin = 30;						// JOIN_NF
		public const int TYPE_nf_comfirm = 31;					// GAME_INFO_NF
		public const int TYPE_refresh_message = 32;
		public const int TYPE_game_fail = 33;					// GAME_END_NF
		public const int TYPE_request_appschedule = 34;			// app request sent from a friend slot
		public const int TYPE_request_cancel = 35;
		public const int TYPE_request_read = 36;				// app request sent from the friend list
		public const int TYPE_send_message = 37;				// app request sent from a message slot
		public const int TYPE_store_coin_1_ORG = 38;			// BUY_JEWEL_NF
		public const int TYPE_slot = 39;
		public const int TYPE_start_current_tutorial = 40;
		public const int TYPE_store_jewel_3 = 41;
		public const int TYPE_tbox_open = 42;
		public const int TYPE_tbox_open_re = 43;				// CHECK_FREEKEY
		public const int TYPE_game_start = 44;					// GAME_PLAY_NF
		public const int TYPE_level_start = 45;					// GAME_PLAY
		public const int TYPE_tip_ingame_dic_5 = 46;
		public const int TYPE_tip_today = 47;
		public const int TYPE_tip_ingame = 48;					// EXCHANGE of 5 moves
		public const int TYPE_tip_ingame_dic = 49;				// EXCHANGE of lives (more life)
		public const int TYPE_bonus_lobby = 52;					// ITEM_REWARD
		public const int TYPE_tip_ingame_bomb = 53;				// EXCHANGE of a bomb recover
		public const int TYPE_select_level_start_sync = 54;		// GET_MAP_ALL
		public const int TYPE_buy_coin = 58;					// EXCHANGE of coins
		public const int TYPE_convert_coin = 59;				// EXCHANGE_NF of coins
		public const int TYPE_event_pm_open = 60;				// SORRY_REWARD
		public const int TYPE_candy_refresh = 64;				// CANDY_REFRESH
		public const int TYPE_banner_load = 65;					// JEWEL_REFRESH
		public const int TYPE_banner_load_local = 66;			// JEWEL_REFRESH_NF

		public const int CompleteKey = TYPE_tbox_open_re;
		public const int CompleteExchange = TYPE_exchange;

		public static void setPost(string url, Dictionary<string, string> post, int type)
		{
			setPost(url, post, type, false);
		}

		/// <summary>
		/// Finishes a Facebook app request as the reply of that type would (c_facebook).
		/// </summary>
		public static void CompleteAppRequest(int type)
		{
			ProcessRecvData(type, string.Empty);
		}
	}
}
