/*
 * Turns one row of string fields into a typed user record, parsing numeric text with int.Parse or
 * long.Parse and copying text fields as they are. The type argument, compared with SOCIAL.ETYPE
 * values, decides which identity and social fields get filled. Fields the constructor never
 * assigns keep their defaults: null, 0 or false.
 */
using UnityEngine;
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_user
    {
        public string mid;
        public string uid;
        public int game_level;
        public int experience;
        public int star_point;
        public string wdate;
        public long coin;
        public int jewel;
        public int max_life;
        public string fb_credit;
        public string fb_fname;
        public string fb_name;
        public string fb_imgsrc;
        public int total_spend;
        public int neighbor_count;
        public string life_reward_date;
        public string start_unix_time;
        public int level_zone;
        public string life_process_time;
        public string unix_life_reward_date;
        public string signed_key;
        public int dailyspin;
        public int days;
        public string dailyspin_leftTime;
        public int friends_count;
        public int MAX_LEVEL;
        public int BONUS_TERM;
        public bool sendable;
        public int waiting;
        public int life;
        public string unique_id;

        /// <summary>
        /// int.Parse and long.Parse throw on null or non-numeric text, so every argument parsed for
        /// the given type must hold a number; coin alone is read as a long and can go past the int
        /// range.
        /// </summary>
        public c_user(int type, string _mid, string _uid, string _game_level, string _experience, string _star_point, string _wdate, string _coin, string _jewel, string _max_life,
            string _fb_credit, string _fb_fname, string _fb_name, string _fb_imgsrc, string _total_spend, string _neighbor_count, string _life_reward_date,
            string _start_unix_time, string _level_zone, string _life_process_time, string _unix_life_reward_date, string _signed_key, string _dailyspin,
            string _days, string _dailyspin_leftTime, string _friends_count, string _MAX_LEVEL, string _BONUS_TERM, string _sendable, string _waiting, string _life)
        {
            this.game_level = int.Parse(_game_level);
            this.coin = long.Parse(_coin);
            this.fb_fname = _fb_fname;
            this.fb_name = _fb_name;
            this.fb_imgsrc = _fb_imgsrc;
            this.life = int.Parse(_life);
            this.max_life = int.Parse(_max_life);
            this.jewel = int.Parse(_jewel);
            this.level_zone = int.Parse(_level_zone);
            this.star_point = int.Parse(_star_point);
            this.life_process_time = _life_process_time;

            // For TORCH, _mid is kept as unique_id and mid, uid and neighbor_count stay unset, so
            // _neighbor_count is not parsed and may be any text; every other type stores mid and
            // uid and needs a numeric _neighbor_count.
            if (type != (int)SOCIAL.ETYPE.TORCH)
            {
                this.neighbor_count = int.Parse(_neighbor_count);
                this.mid = _mid;
                this.uid = _uid;
            }
            else
                this.unique_id = _mid;


            // FRIEND parses _sendable, true only when it parses to 1, and _waiting; DAILYSPIN
            // parses _dailyspin; other types leave all three at their defaults.
            if (type == (int)SOCIAL.ETYPE.FRIEND)
            {
                this.sendable = (int.Parse(_sendable) == 1 ? true : false);
                this.waiting = int.Parse(_waiting);
            }
            else if (type == (int)SOCIAL.ETYPE.DAILYSPIN)
            {
                this.dailyspin = int.Parse(_dailyspin);
            }
        }
    }
}
