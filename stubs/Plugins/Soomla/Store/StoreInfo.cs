// Stand-in for the Soomla Store plug-in's catalogue (Soomla.Store): the items the game sells, as
// the game hands them over, and lookup by item id.
using System.Collections.Generic;

namespace Soomla.Store
{
	public class VirtualItem
	{
		public string ID;

		public VirtualItem(string name, string itemId)
		{
			ID = itemId;
		}

		public string ItemId
		{
			get { return ID; }
		}

		public int GetBalance()
		{
			return StoreInventory.GetItemBalance(ID);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string itemId) : base(name, itemId) { }
	}

	/// <summary>
	/// Bought with Price of the currency CurrencyItemId, or with real money (market) when
	/// CurrencyItemId is null.
	/// </summary>
	public class PurchasableVirtualItem : VirtualItem
	{
		public string CurrencyItemId;
		public int Price;

		public PurchasableVirtualItem(string name, string itemId, string currencyItemId, int price) : base(name, itemId)
		{
			CurrencyItemId = currencyItemId;
			Price = price;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string itemId, string currencyItemId, int price) : base(name, itemId, currencyItemId, price) { }
	}

	/// <summary>
	/// A pack sold for real money that gives CurrencyAmount of the currency GivenCurrencyItemId.
	/// </summary>
	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string GivenCurrencyItemId;

		public VirtualCurrencyPack(string name, string itemId, int currencyAmount, string givenCurrencyItemId) : base(name, itemId, null, 0)
		{
			CurrencyAmount = currencyAmount;
			GivenCurrencyItemId = givenCurrencyItemId;
		}
	}

	public static class StoreInfo
	{
		public static List<VirtualCurrency> Currencies = new List<VirtualCurrency>();
		public static List<VirtualCurrencyPack> CurrencyPacks = new List<VirtualCurrencyPack>();
		public static List<VirtualGood> Goods = new List<VirtualGood>();

		public static VirtualItem GetItemByItemId(string itemId)
		{
			foreach (VirtualItem item in Currencies)
				if (item.ID == itemId) return item;
			foreach (VirtualItem item in CurrencyPacks)
				if (item.ID == itemId) return item;
			foreach (VirtualItem item in Goods)
				if (item.ID == itemId) return item;
			return null;
		}
	}
}
