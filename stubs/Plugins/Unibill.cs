// Stand-in for the Unibill in-app billing plug-in. It answers unpaid: Initialise reports ready, and every
// purchase the game starts fails (onPurchaseFailed in a later frame); nothing is ever bought.
using System;
using UnityEngine;
using Unibill;

public enum UnibillState
{
	SUCCESS,
	SUCCESS_WITH_ERRORS,
	CRITICAL_ERROR
}

public class PurchasableItem
{
	public string Id;
	public string name;

	public PurchasableItem(string id)
	{
		Id = id;
		name = id;
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseDeferred;

	// The game's store ids (UnibillManager), in the order the callers index them: the starter pack is
	// item 4 (WS_StarterPackPopUp) and the cohort packs follow at 24 + lid, lid 1..24 (CohortPopUp).
	public static PurchasableItem[] AllPurchasableItems = Items(
		"ws_50_jewels", "ws_110_jewels", "ws_170_jewels", "ws_235_jewels", "ws_starterpack",
		"ws_300_jewels", "ws_400_jewels", "ws_550_jewels", "ws_700_jewels", "ws_1000_jewels",
		"ws_1450_jewels", "ws_2500_jewels", "ws_4000_jewels",
		"ws_50_jewels_sale", "ws_150_jewels_sale", "ws_250_jewels_sale", "ws_350_jewels_sale",
		"ws_450_jewels_sale", "ws_600_jewels_sale", "ws_850_jewels_sale", "ws_1100_jewels_sale",
		"ws_1600_jewels_sale", "ws_2500_jewels_sale", "ws_4500_jewels_sale", "ws_8000_jewels_sale",
		"ws_110_jewels_cohort", "ws_200_jewels_cohort", "ws_350_jewels_cohort", "ws_450_jewels_cohort",
		"ws_600_jewels_cohort", "ws_900_jewels_cohort", "ws_1200_jewels_cohort", "ws_1500_jewels_cohort",
		"ws_1800_jewels_cohort", "ws_2900_jewels_cohort", "ws_5000_jewels_cohort", "ws_8000_jewels_cohort",
		"ws_110_jewels_cohort_sale", "ws_250_jewels_cohort_sale", "ws_450_jewels_cohort_sale",
		"ws_600_jewels_cohort_sale", "ws_800_jewels_cohort_sale", "ws_1100_jewels_cohort_sale",
		"ws_1500_jewels_cohort_sale", "ws_2000_jewels_cohort_sale", "ws_2400_jewels_cohort_sale",
		"ws_3500_jewels_cohort_sale", "ws_6250_jewels_cohort_sale", "ws_10000_jewels_cohort_sale");

	static PurchasableItem[] Items(params string[] ids)
	{
		return Array.ConvertAll(ids, id => new PurchasableItem(id));
	}

	public static void Initialise()
	{
		Engine.Post(() =>
		{
			if (onBillerReady != null)
			{
				onBillerReady(UnibillState.SUCCESS);
			}
		});
	}

	// Nothing has been bought.
	public static int GetPurchaseCount(PurchasableItem item)
	{
		return 0;
	}

	// Billing answers unpaid: the purchase fails in a later frame.
	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Engine.Post(() =>
		{
			if (onPurchaseFailed != null)
			{
				onPurchaseFailed(new PurchaseFailedEvent(item));
			}
		});
	}
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;
		public string Receipt;
	}

	public class PurchaseFailedEvent
	{
		public PurchasableItem PurchasedItem;

		public PurchaseFailedEvent(PurchasableItem item)
		{
			PurchasedItem = item;
		}
	}
}
