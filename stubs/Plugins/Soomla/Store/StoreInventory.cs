// Stand-in for the Soomla Store plug-in's local inventory and billing (Soomla.Store): balances
// persist in PlayerPrefs; buying with coins is real; the market (real money) answers unpaid unless
// a test has called SoomlaStore.MarkPaid for the item.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		const string KEY = "soomla.balance.";

		public static int GetItemBalance(string itemId)
		{
			return PlayerPrefs.GetInt(KEY + itemId, 0);
		}

		public static void GiveItem(string itemId, int amount)
		{
			VirtualCurrencyPack pack = StoreInfo.GetItemByItemId(itemId) as VirtualCurrencyPack;
			if (pack != null)
				ChangeBalance(pack.GivenCurrencyItemId, pack.CurrencyAmount * amount);
			else
				ChangeBalance(itemId, amount);
		}

		public static void TakeItem(string itemId, int amount)
		{
			ChangeBalance(itemId, -amount);
		}

		/// <summary>
		/// With coins: logs and leaves balances alone when they are short, otherwise takes the price,
		/// gives the item and raises OnItemPurchased. With real money: goes through the market.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			if (item.CurrencyItemId == null)
			{
				SoomlaStore.BuyMarketItem(item);
				return;
			}
			if (GetItemBalance(item.CurrencyItemId) < item.Price)
			{
				Debug.Log("Soomla: not enough " + item.CurrencyItemId + " for " + itemId);
				return;
			}
			TakeItem(item.CurrencyItemId, item.Price);
			GiveItem(itemId, 1);
			StoreEvents.OnItemPurchased(item);
		}

		static void ChangeBalance(string itemId, int amount)
		{
			int balance = GetItemBalance(itemId) + amount;
			PlayerPrefs.SetInt(KEY + itemId, balance);
			PlayerPrefs.Save();
			VirtualItem item = StoreInfo.GetItemByItemId(itemId);
			if (item is VirtualCurrency)
				StoreEvents.OnCurrencyBalanceChanged((VirtualCurrency)item, balance, amount);
			else if (item is VirtualGood)
				StoreEvents.OnGoodBalanceChanged((VirtualGood)item, balance, amount);
		}
	}

	public static class SoomlaStore
	{
		static HashSet<string> paid = new HashSet<string>();

		/// <summary>
		/// For tests only: the market will find itemId paid (or, with false, unpaid again). A coin
		/// pack's payment is used up by one purchase; a good's (remove-ads) stays, so a restore finds
		/// it again.
		/// </summary>
		public static void MarkPaid(string itemId, bool isPaid = true)
		{
			if (isPaid)
				paid.Add(itemId);
			else
				paid.Remove(itemId);
		}

		public static void BuyMarketItem(PurchasableVirtualItem item)
		{
			if (!paid.Contains(item.ID))
			{
				Debug.Log("Soomla: market purchase of " + item.ID + " not paid");
				StoreEvents.OnMarketPurchaseCancelled(item);
				return;
			}
			if (item is VirtualCurrencyPack)
				paid.Remove(item.ID);
			StoreInventory.GiveItem(item.ID, 1);
			StoreEvents.OnItemPurchased(item);
		}

		/// <summary>
		/// Gives back each paid good the inventory lacks, then reports success.
		/// </summary>
		public static void RestoreTransactions()
		{
			foreach (VirtualGood good in StoreInfo.Goods)
				if (paid.Contains(good.ID) && good.GetBalance() == 0)
					StoreInventory.GiveItem(good.ID, 1);
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}
}
