// Stand-in for Unity IAP (UnityEngine.Purchasing): a store with no way to pay. Nothing is owned or subscribed;
// only a test's own call to GrantForTest may put a product in the owned list.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		static readonly HashSet<string> sOwned = new HashSet<string>();

		public static void GrantForTest(string productId) { sOwned.Add(productId); }

		public static bool IsOwned(string productId) { return productId != null && sOwned.Contains(productId); }

		// The store answers a purchase: paid only for a product a test granted, as there is no way to pay.
		public static void Purchase(string productId, Action<bool> callback)
		{
			callback(IsOwned(productId));
		}

		// The store answers; what it restores is only what is owned.
		public static void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) callback(true);
		}
	}
}
