// Stand-in for the Soomla Store plug-in's StoreEvents (Soomla.Store): the store's static event hooks.
using System;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged = delegate { };
		public static Action<VirtualGood, int, int> OnGoodBalanceChanged = delegate { };
		public static Action<PurchasableVirtualItem> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
	}
}
