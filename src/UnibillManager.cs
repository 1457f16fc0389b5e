/*
 * Hooks into Unibill's billing events, starts the billing library and caches its purchasable item
 * list, so purchaseItem can start a purchase by index while a loading overlay is shown. When a
 * purchase completes, the receipt JSON is parsed. Its signature and signed data, the client
 * version, and a numeric lid plus buy_type mapped from the product id are then posted to one of
 * two server endpoints, chosen by login state. A failed purchase hides the overlay again, and the
 * other callbacks only log. Start must run before purchaseItem, because items is filled there.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnibillManager : MonoBehaviour {
	
	/// <summary>
	/// Snapshot of Unibiller.AllPurchasableItems taken in Start; purchaseItem indexes straight into
	/// it, so a caller's idx must follow this array's order.
	/// </summary>
	PurchasableItem[] items;
	
	void Start () {
		// Without the inventory resource the method returns before any handler is attached or
		// Initialise runs, so no billing event reaches this component and items is never filled.
		if (Resources.Load("unibillInventory.json") == null) {
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			return;
		}
		
		// Handlers are attached before Initialise is called, so any event it raises already finds
		// them in place.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.onPurchaseDeferred += onDeferred;
        Debug.Log("init bill");
		Unibiller.Initialise();
		
		// Read only once initialisation has been started.
		items = Unibiller.AllPurchasableItems;
 	}
	
	private void onBillerReady(UnibillState state) {
		Debug.Log("onBillerReady:" + state);
	}
	
	private void onTransactionsRestored(bool success) {
		Debug.Log("Transactions restored.");
	}
	
	private void onDeferred(PurchasableItem item) {
		Debug.Log("Purchase deferred blud: " + item.Id);
	}
	
	
	/// <summary>
	/// Builds the server verification request for a completed purchase. Each if below compares the
	/// id exactly and the ids are distinct strings, so at most one branch adds lid and buy_type and
	/// Add never meets a duplicate key; an id matching none is sent without them.
	/// </summary>
	private void onPurchased(Unibill.PurchaseEvent e) {
		Debug.Log("Purchase OK: "+ e.PurchasedItem.Id);
		Debug.Log("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        Dictionary<string, string> args = new Dictionary<string, string>();
        // The receipt must be a JSON object holding string fields "signature" and "json"; the
        // casts and key lookups below throw if it is not.
        Dictionary<string, object> dict = (Dictionary<string, object>)Facebook.MiniJSON.Json.Deserialize(e.Receipt);

        args.Add("device", "android");
        // Converted to text because every value in args is a string.
        args.Add("userversion", GlobalVariable.c_gv.PRESENT_VERSION.ToString());
        args.Add("signature", (string)dict["signature"]);
        args.Add("signed_data", (string)dict["json"]);
        // Regular jewel packs map to lid 1 through 12 in order of size, e.g. ws_400_jewels is the
        // sixth entry and sends lid "6" with buy_type "jewel".
        if (e.PurchasedItem.Id == "ws_50_jewels") { args.Add("lid", "1"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_110_jewels") { args.Add("lid", "2"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_170_jewels") { args.Add("lid", "3"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_235_jewels") { args.Add("lid", "4"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_300_jewels") { args.Add("lid", "5"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_400_jewels") { args.Add("lid", "6"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_550_jewels") { args.Add("lid", "7"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_700_jewels") { args.Add("lid", "8"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_1000_jewels") { args.Add("lid", "9"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_1450_jewels") { args.Add("lid", "10"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_2500_jewels") { args.Add("lid", "11"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_4000_jewels") { args.Add("lid", "12"); args.Add("buy_type", "jewel"); }
        
        // Sale packs continue the same numbering from 13 to 24 under "jewel", e.g.
        // ws_50_jewels_sale sends lid "13".
        if (e.PurchasedItem.Id == "ws_50_jewels_sale") { args.Add("lid", "13"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_150_jewels_sale") { args.Add("lid", "14"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_250_jewels_sale") { args.Add("lid", "15"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_350_jewels_sale") { args.Add("lid", "16"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_450_jewels_sale") { args.Add("lid", "17"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_600_jewels_sale") { args.Add("lid", "18"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_850_jewels_sale") { args.Add("lid", "19"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_1100_jewels_sale") { args.Add("lid", "20"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_1600_jewels_sale") { args.Add("lid", "21"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_2500_jewels_sale") { args.Add("lid", "22"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_4500_jewels_sale") { args.Add("lid", "23"); args.Add("buy_type", "jewel"); }
        if (e.PurchasedItem.Id == "ws_8000_jewels_sale") { args.Add("lid", "24"); args.Add("buy_type", "jewel"); }
        
    
        // Cohort packs restart at lid 1 under buy_type "spo", so the server needs buy_type to tell
        // this lid "1" apart from the regular pack's lid "1".
        if (e.PurchasedItem.Id == "ws_110_jewels_cohort") { args.Add("lid", "1"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_200_jewels_cohort") { args.Add("lid", "2"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_350_jewels_cohort") { args.Add("lid", "3"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_450_jewels_cohort") { args.Add("lid", "4"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_600_jewels_cohort") { args.Add("lid", "5"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_900_jewels_cohort") { args.Add("lid", "6"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_1200_jewels_cohort") { args.Add("lid", "7"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_1500_jewels_cohort") { args.Add("lid", "8"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_1800_jewels_cohort") { args.Add("lid", "9"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_2900_jewels_cohort") { args.Add("lid", "10"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_5000_jewels_cohort") { args.Add("lid", "11"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_8000_jewels_cohort") { args.Add("lid", "12"); args.Add("buy_type", "spo"); }


        // Cohort sale packs take lid 13 to 24, still under "spo".
        if (e.PurchasedItem.Id == "ws_110_jewels_cohort_sale") { args.Add("lid", "13"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_250_jewels_cohort_sale") { args.Add("lid", "14"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_450_jewels_cohort_sale") { args.Add("lid", "15"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_600_jewels_cohort_sale") { args.Add("lid", "16"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_800_jewels_cohort_sale") { args.Add("lid", "17"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_1100_jewels_cohort_sale") { args.Add("lid", "18"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_1500_jewels_cohort_sale") { args.Add("lid", "19"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_2000_jewels_cohort_sale") { args.Add("lid", "20"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_2400_jewels_cohort_sale") { args.Add("lid", "21"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_3500_jewels_cohort_sale") { args.Add("lid", "22"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_6250_jewels_cohort_sale") { args.Add("lid", "23"); args.Add("buy_type", "spo"); }
        if (e.PurchasedItem.Id == "ws_10000_jewels_cohort_sale") { args.Add("lid", "24"); args.Add("buy_type", "spo"); }

        // The starter pack sends no lid, and sets the global starter-pack flag before the request
        // is posted.
        if (e.PurchasedItem.Id == "ws_starterpack") { DorteRia.Global.GlobalVariable.c_gv.isBuyStarterPack = true; args.Add("buy_type", "starterpack"); }
        
        // Stored for every completed purchase, whether or not a branch above matched.
        DorteRia.Global.GlobalVariable.c_gv.jewelID = e.PurchasedItem.Id;

        // Three request shapes: a logged-in user adds the Facebook access token and posts to
        // BUY_JEWEL; a guest with Facebook login adds unique_id, ccid and uid and also posts to
        // BUY_JEWEL; any other guest adds unique_id and ccid and posts to BUY_JEWEL_NF with the
        // TYPE_store_coin_1_ORG response type.
        if (DorteRia.Global.GlobalVariable.c_gv.bLogin)
        {
            args.Add("access_token", DorteRia.Networks.c_facebook.s_userAccessToken);
            DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.BUY_JEWEL, args, DorteRia.Networks.c_network.TYPE_store_coin_1);
        }
        else
        {
            //게스트
            args.Add("unique_id", DorteRia.Global.GlobalVariable.c_gv.sUnique_id);
            args.Add("ccid", DorteRia.Global.GlobalVariable.c_gv.sCid);
            // 게스트 - FB 로그인 한 상태.
            if (DorteRia.Global.GlobalVariable.c_gv.isFBLogin)
            {
                args.Add("uid", DorteRia.Global.GlobalVariable.c_gv.sGuest_uid);
                DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.BUY_JEWEL, args, DorteRia.Networks.c_network.TYPE_store_coin_1);
            }
            // 게스트 - FB 로그인 상태 아님
            else
            {
                DorteRia.Networks.c_network.setPost(DorteRia.Define.c_url.BUY_JEWEL_NF, args, DorteRia.Networks.c_network.TYPE_store_coin_1_ORG);
            }
        }
        
	}
	
	private void onCancelled(PurchasableItem item) {
		Debug.Log("Purchase cancelled: " + item.Id);
        // An APP_COUNTY of "Kr" uses its own overlay object and any other value uses the default
        // one, mirroring the choice purchaseItem made when it showed the overlay.
        if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            Loading.instance._Loading_k.SetActive(false);
        }
        else
        {
            Loading.instance._Loading.SetActive(false);
        }
	}
	
	/// <summary>
	/// Hides the same region-specific overlay, so the screen is usable again after a failure.
	/// </summary>
	private void onFailed(Unibill.PurchaseFailedEvent e) {
		Debug.Log("Purchase failed: "+ e.PurchasedItem.Id);
        if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            Loading.instance._Loading_k.SetActive(false);
        }
        else
        {
            Loading.instance._Loading.SetActive(false);
        }
    }
	
	void Update () {
	
	}
	
	/// <summary>
	/// idx must be a valid index into items; the purchase is started first, and the overlay is
	/// shown right after it until onFailed hides it.
	/// </summary>
	public void purchaseItem(int idx) {

        Unibiller.initiatePurchase(items[idx], string.Empty);
        if (DorteRia.Global.GlobalVariable.c_gv.APP_COUNTY == "Kr")
        {
            Loading.instance._Loading_k.SetActive(true);
        }
        else
        {
            Loading.instance._Loading.SetActive(true);
        }
	}
}
