/*
 * Defines integer ids for popup windows, numbered 1 through 40, plus two static fields for
 * tracking popups. Every member is static, so each is read through the class name without
 * attaching the component to an object.
 */
using UnityEngine;
using System.Collections.Generic;

public class POPUP_DEFINE : MonoBehaviour {

	/// <summary>
	/// Ids run consecutively from 1 with no gaps or repeats, so the next free value is 41.
	/// </summary>
	public static readonly int POPUP_JEWLESHOP = 1;
	public static readonly int POPUP_LEVELINFO = 2;
	public static readonly int POPUP_GAMEFAIL = 3;
	public static readonly int POPUP_GAMESUCCESS = 4;
	public static readonly int POPUP_HEARTSHOP = 5;
	public static readonly int POPUP_COINSHOP = 6;
	public static readonly int POPUP_MESSAGECENTER = 7;
	public static readonly int POPUP_MORELIFE = 8;
	public static readonly int POPUP_LOSTNETWORK = 9;
	public static readonly int POPUP_INVITEFRIEND = 10;
	public static readonly int POPUP_ASKFORFLAGS = 11;
	public static readonly int POPUP_ASKFORLIVES = 12;
	public static readonly int POPUP_ASKFORMOVES = 13;
	public static readonly int POPUP_HELPFRIENDS= 14;
	public static readonly int POPUP_INGAMEITEM = 15;
	public static readonly int POPUP_STAGECONTINUE = 16;
	public static readonly int POPUP_NEWSTAGEUNLOCK = 17;
	public static readonly int POPUP_UNLOCK = 18;
	public static readonly int POPUP_OPENNEWSTAGE = 19;
	public static readonly int POPUP_CONNECTIONLOST = 20;
	public static readonly int POPUP_INGAMEQUIT = 21;
	public static readonly int POPUP_GAMEOUT = 22;
	public static readonly int POPUP_GAMECONTINUE = 23;
	public static readonly int POPUP_BOOSTITEMUNLOCK = 24;
	public static readonly int POPUP_VERSIONUPDATE = 25;
	public static readonly int POPUP_DAILYSPIN = 26;
	public static readonly int POPUP_BADGEBOOK = 27;
	public static readonly int POPUP_REVIEW = 28;
	public static readonly int POPUP_NOINTERNET = 29;
	public static readonly int POPUP_SORRY = 30;
	public static readonly int POPUP_OPTION = 31;
	public static readonly int POPUP_XMOTION = 32;
	public static readonly int POPUP_CANDYCOLLECTING = 33;
	public static readonly int POPUP_CANDYINGAMETUTORIAL = 34;
	public static readonly int POPUP_INGAMESTART = 35;
	public static readonly int POPUP_STARTERPACK = 36;
	public static readonly int POPUP_SALEEVENT = 37;
	public static readonly int POPUP_COHORT = 38;
	public static readonly int POPUP_HELPSHIFT = 39;
	public static readonly int POPUP_IOSPUSH = 40;


	/// <summary>
	/// Declared without an initializer, so it stays null until other code assigns a list, and
	/// calling a method on it before then throws a NullReferenceException.
	/// </summary>
	public static List<int> POPUP_MANAGER;

	/// <summary>
	/// Starts at 0, a value that matches none of the id constants above, since they begin at 1.
	/// </summary>
	public static int POPUP_STATE;

}
