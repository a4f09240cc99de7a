// Stand-in for the Unibill store plug-in. No store is here: the items come from the inventory
// resource, answers arrive half a second later, and every purchase answers unpaid (onPurchaseFailed)
// unless a test's own call has set pays.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public enum UnibillState { SUCCESS }

public class PurchasableItem {
	public string Id, name, localizedTitle, localizedPriceString;
}

public static class Unibiller {
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseCancelled, onPurchaseFailed;
	public static PurchasableItem[] AllPurchasableItems;
	/// <summary>Set only by a test's own call.</summary>
	public static bool pays;
	const float answerTime = 0.5f;
	static Dictionary<string, int> purchases = new Dictionary<string, int>();

	public static void Initialise() {
		string json = ((TextAsset)Resources.Load("unibillInventory.json")).text;
		AllPurchasableItems = JsonSerializer.Deserialize<PurchasableItem[]>(json, new JsonSerializerOptions { IncludeFields = true });
		Engine.Later(answerTime, () => onBillerReady(UnibillState.SUCCESS));
	}
	public static void initiatePurchase(PurchasableItem item) {
		Engine.Later(answerTime, () => {
			if (!pays) {
				onPurchaseFailed(item);
				return;
			}
			purchases[item.Id] = GetPurchaseCount(item) + 1;
			onPurchaseComplete(item);
		});
	}
	public static int GetPurchaseCount(PurchasableItem item) => purchases.GetValueOrDefault(item.Id);
	public static void Clear() {
		onBillerReady = null;
		onTransactionsRestored = null;
		onPurchaseComplete = onPurchaseCancelled = onPurchaseFailed = null;
		pays = false;
		purchases.Clear();
	}
}
