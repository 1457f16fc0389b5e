/*
 * Wraps Unity PlayerPrefs in static getters and setters for data kept on the device: the local
 * user's login type and ID, one-time flags, timestamps for free keys, hearts and jewel purchases,
 * sound options, world-map scroll positions and a map version. Most flags are ints read with a
 * default of 0 until a setter writes them. The life and option methods copy values between
 * PlayerPrefs and GlobalVariable.c_gv, so their loads must run before code reads those globals.
 */
using UnityEngine;
using System;
using DorteRia.Global;
using DorteRia.Util;

namespace DorteRia.Data
{
    public class c_data
    {
        /// <summary>
        /// Stores both parts and returns the combined key read back from PlayerPrefs; with
        /// LocalUserType.None the returned key is null.
        /// </summary>
        public static string setLocalUserKey(LocalUserType userType, string id)
        {
            PlayerPrefs.SetInt("localUserType", (int)userType);
            PlayerPrefs.SetString("localUserID", id);
            return getLocalUserKey();
        }

        /// <summary>
        /// Builds the key from the stored type and ID: an FBUser with ID 42 gives "f42", a GUser
        /// gives "g42", and None, any other type or a missing ID gives null.
        /// </summary>
        public static string getLocalUserKey()
        {
            LocalUserType userType = getLocalUserType();
            if (userType == LocalUserType.None)
                return null;

            string id = getLocaluserID();
            if (id == null)
                return null;

            if (userType == LocalUserType.FBUser)
                return "f" + id;
            else if (userType == LocalUserType.GUser)
                return "g" + id;
            else
                return null;
        }

        public static LocalUserType getLocalUserType()
        {
            // An unset type reads back as LocalUserType.None through the default.
            return (LocalUserType)PlayerPrefs.GetInt("localUserType", (int)LocalUserType.None);
        }

        public static string getLocaluserID()
        {
            return PlayerPrefs.GetString("localUserID", null);
        }

        /// <summary>
        /// On first use, or after resetLocalFreeKeyWaitingTime, stores the current UTC time as
        /// 100-nanosecond ticks and returns it, so the waiting period starts at that call;
        /// long.Parse throws if the stored text is not a number.
        /// </summary>
        public static long getLocalFreeKeyWaitingTime()
        {
            string data = PlayerPrefs.GetString("freeKeyWaitingTime", null);
            if (string.IsNullOrEmpty(data))
                setLocalFreeKeyWaitingTime();

            return long.Parse(PlayerPrefs.GetString("freeKeyWaitingTime", DateTime.UtcNow.Ticks.ToString()));
        }

        static void setLocalFreeKeyWaitingTime()
        {
            PlayerPrefs.SetString("freeKeyWaitingTime", DateTime.UtcNow.Ticks.ToString());
        }

        /// <summary>
        /// Deleting the key makes the next getLocalFreeKeyWaitingTime start a new period at the
        /// current time.
        /// </summary>
        public static void resetLocalFreeKeyWaitingTime()
        {
            PlayerPrefs.DeleteKey("freeKeyWaitingTime");
        }

        /// <summary>
        /// Stores local time, not UTC, through DateTime.ToBinary, which also records the DateTime
        /// kind; turn the value back with DateTime.FromBinary, not new DateTime(ticks).
        /// </summary>
        public static void setLastDayForBuyJewel()
        {
            long binaryTime = DateTime.Now.ToBinary();
            PlayerPrefs.SetString("sysTime", binaryTime.ToString());
        }

        /// <summary>
        /// Needs setLastDayForBuyJewel to have run first: with nothing stored, GetString returns an
        /// empty string and long.Parse throws a FormatException.
        /// </summary>
        public static long getLastDayForBuyJewel()
        {
            return long.Parse(PlayerPrefs.GetString("sysTime"));
        }

        public static int isFirstBuyJewel()
        {
            return PlayerPrefs.GetInt("isFirstBuyJewel", 0);
        }

        public static void setFirstBuyJewel()
        {
            PlayerPrefs.SetInt("isFirstBuyJewel", 1);
        }

        public static int isFirstLogin()
        {
            return PlayerPrefs.GetInt("isFirst", 0);
        }

        public static void setFirstLogin()
        {
            PlayerPrefs.SetInt("isFirst", 1);
        }

        public static int isFirstBtnLogin()
        {
            return PlayerPrefs.GetInt("isFaceBookLogin", 0);
        }

        public static void setFirstBtnLogin(int _integer)
        {
            PlayerPrefs.SetInt("isFaceBookLogin", _integer);
        }

        public static void loadbLogin()
        {
            GlobalVariable.c_gv.bLogin = false;
        }

        public static void savebLogin()
        {
            PlayerPrefs.SetInt("facebooklogin", GlobalVariable.c_gv.bLogin ? 1 : 0);
        }

        public static void saveVersionData()
        {
            c_util.N_LOG("saveVersionData");
        }

        public static void saveOptionData()
        {
            PlayerPrefs.SetInt("bBg_on", GlobalVariable.c_gv.bBg_on ? 1 : 0);
            PlayerPrefs.SetInt("bEff_on", GlobalVariable.c_gv.bEff_on ? 1 : 0);
        }

        /// <summary>
        /// Both options default to on: an unset key reads as 1, and any stored value other than 1
        /// turns the option off.
        /// </summary>
        public static void loadOptionData()
        {
            GlobalVariable.c_gv.bBg_on = PlayerPrefs.GetInt("bBg_on", 1) == 1 ? true : false;
            GlobalVariable.c_gv.bEff_on = PlayerPrefs.GetInt("bEff_on", 1) == 1 ? true : false;
        }

        public static void loadVersionData()
        {
        }

        /// <summary>
        /// Kept only in memory for the running session; no method here writes it to PlayerPrefs.
        /// </summary>
        public static bool IsFirstPlay = false;

        /// <summary>
        /// life 
        /// </summary>
        public static void loadLifeData()
        {
            // An unset count reads as 0; GetHeartCount returns the value loaded here, so this must
            // run before it.
            GlobalVariable.c_gv.iLifeCnt = PlayerPrefs.GetInt("iLifeCnt");
        }

        /// <summary>
        /// Updates the in-memory count first, then persists the same value.
        /// </summary>
        public static void saveLifeData(int c)
        {
            GlobalVariable.c_gv.iLifeCnt = c;
            PlayerPrefs.SetInt("iLifeCnt", GlobalVariable.c_gv.iLifeCnt);
        }

        public static void SetLastHeartTime(DateTime date)
        {
            PlayerPrefs.SetString("LastHeartTime", date.Ticks.ToString());
        }

        /// <summary>
        /// When no time is stored, the empty-string default saves the current UTC time, so the
        /// first call starts the heart timer at now; the returned DateTime is built from raw ticks
        /// and has Kind Unspecified.
        /// </summary>
        public static System.DateTime GetLastHeartTime()
        {
            string strLastTime = null;
            strLastTime = PlayerPrefs.GetString("LastHeartTime");
            if (strLastTime == string.Empty)
            {
                strLastTime = System.DateTime.UtcNow.Ticks.ToString();
                c_data.SetLastHeartTime(System.DateTime.UtcNow);
            }

            System.DateTime date = new System.DateTime(long.Parse(strLastTime));

            return date;
        }

        public static void SetLastUnlimitHeartTime(DateTime date)
        {
            PlayerPrefs.SetString("LastHeartUnlimitTime", date.Ticks.ToString());
        }

        /// <summary>
        /// Unlike GetLastHeartTime, an unset value is not saved and reads as tick 0, which is
        /// DateTime.MinValue.
        /// </summary>
        public static System.DateTime GetLastUnlimitHeartTime()
        {
            string strLastTime = null;
            strLastTime = PlayerPrefs.GetString("LastHeartUnlimitTime");
            if (strLastTime == string.Empty)
            {
                strLastTime = "0";
            }

            System.DateTime date = new System.DateTime(long.Parse(strLastTime));

            return date;
        }

        public static int isUnlimited()
        {
            return PlayerPrefs.GetInt("isUnlimted", 0);
        }

        public static void setUnlimited(int _integer)
        {
            PlayerPrefs.SetInt("isUnlimted", _integer);
        }

        public static int GetHeartCount()
        {
            return GlobalVariable.c_gv.iLifeCnt;
        }

        /// <summary>
        /// The Facebook and guest map positions use separate keys, and each reads 0 when unset.
        /// </summary>
        public static void SetLastWordMapPosition_Facebook(float _posY)
        {
            PlayerPrefs.SetFloat("LastWorldMapPosition_Facebook", _posY);
        }
        public static float GetLastWordMapPosition_Facebook()
        {
            return PlayerPrefs.GetFloat("LastWorldMapPosition_Facebook", 0f);
        }
        public static void SetLastWordMapPosition_Guest(float _posY)
        {
            PlayerPrefs.SetFloat("LastWorldMapPosition_Guest", _posY);
        }
        public static float GetLastWordMapPosition_Guest()
        {
            return PlayerPrefs.GetFloat("LastWorldMapPosition_Guest", 0f);
        }
        public static void setTuto5()
        {
            PlayerPrefs.SetInt("tuto5", 1);
        }
        public static int getTuto5()
        {
            return PlayerPrefs.GetInt("tuto5", 0);
        }
        public static void setTuto5_guest()
        {
            PlayerPrefs.SetInt("tuto5", 1);
        }
        public static int getTuto5_guest()
        {
            return PlayerPrefs.GetInt("tuto5", 0);
        }
        public static void setTuto8()
        {
            PlayerPrefs.SetInt("tuto8", 1);
        }
        public static int getTuto8()
        {
            return PlayerPrefs.GetInt("tuto8", 0);
        }
        public static void setTuto8_guest()
        {
            PlayerPrefs.SetInt("tuto8", 1);
        }
        public static int getTuto8_guest()
        {
            return PlayerPrefs.GetInt("tuto8", 0);
        }
        public static void setTuto13()
        {
            PlayerPrefs.SetInt("tuto13", 1);
        }
        public static int getTuto13()
        {
            return PlayerPrefs.GetInt("tuto13", 0);
        }
        public static void setTuto13_guest()
        {
            PlayerPrefs.SetInt("tuto13", 1);
        }
        public static int getTuto13_guest()
        {
            return PlayerPrefs.GetInt("tuto13", 0);
        }


        public static void setReviewPoup()
        {
            PlayerPrefs.SetInt("ReviewPoup", 1);
        }

        public static int getReviewPoup()
        {
            return PlayerPrefs.GetInt("ReviewPoup", 0);
        }


        public static void setGameCenter()
        {
            PlayerPrefs.SetInt("GameCenter", 1);
        }

        public static int getGameCenter()
        {
            return PlayerPrefs.GetInt("GameCenter", 0);
        }

        /// <summary>
        /// Agree1 and Agree2 store whatever int the caller passes, and read 0 until set.
        /// </summary>
        public static int getAgree1()
        {
            return PlayerPrefs.GetInt("Agree1", 0);
        }

        public static void setAgree1(int n)
        {
            PlayerPrefs.SetInt("Agree1", n);
        }

        public static int getAgree2()
        {
            return PlayerPrefs.GetInt("Agree2", 0);
        }

        public static void setAgree2(int n)
        {
            PlayerPrefs.SetInt("Agree2", n);
        }
        public static void setCandyTutoLobby()
        {
            PlayerPrefs.SetInt("CandyTutoLobby", 1);
        }
        public static int getCandyTutoLobby()
        {
            return PlayerPrefs.GetInt("CandyTutoLobby", 0);
        }

        public static void setCandyTutoIngame()
        {
            PlayerPrefs.SetInt("CandyTutoIngame", 1);
        }
        public static int getCandyTutoIngame()
        {
            return PlayerPrefs.GetInt("CandyTutoIngame", 0);
        }

        public static void setAppEventLaunch()
        {
            PlayerPrefs.SetInt("AppEventLaunch", 1);
        }
        public static int getAppEventLaunch()
        {
            return PlayerPrefs.GetInt("AppEventLaunch", 0);
        }
        /// <summary>
        /// Setter and getter share the default 100, so an unset version and a call to
        /// setMapVersion() with no argument read the same.
        /// </summary>
        public static void setMapVersion(int ver = 100)
        {
            PlayerPrefs.SetInt("map_version", ver);
        }
        public static int getMapVersion()
        {
            return PlayerPrefs.GetInt("map_version", 100);
        }
    }
}
