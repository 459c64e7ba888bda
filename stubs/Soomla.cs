// Stand-in for the Soomla store (namespace Soomla.Store), which can't be had here: the types and
// calls that ZAssets and data use. Balances are kept in PlayerPrefs, so they survive a relaunch;
// a purchase through the market goes to the market stand-in, stubs/Market.cs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store {
	/// <summary>
	/// The Soomla store's IStoreAssets also asks for a version, goods and categories; this stub
	/// declares only currencies and packs, and its Initialize registers only those.
	/// </summary>
	public interface IStoreAssets {
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
	}

	public class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;

		public VirtualItem(string name, string description, string itemId) {
			Name = name;
			Description = description;
			ItemId = itemId;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }

		public int GetBalance() {
			return PlayerPrefs.GetInt(StoreInventory.BalanceKey(ItemId));
		}
	}

	public class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType {
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public class PurchasableVirtualItem : VirtualItem {
		public PurchaseType PurchaseType;

		public PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) {
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem {
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory {
		public string Name;
		public List<string> GoodItemIds;

		public VirtualCategory(string name, List<string> goodItemIds) {
			Name = name;
			GoodItemIds = goodItemIds;
		}
	}

	public class VirtualItemNotFoundException : Exception {
		public VirtualItemNotFoundException(string itemId) : base("no virtual item with id " + itemId) { }
	}

	public static class SoomlaStore {
		public static bool Initialized { get; internal set; }

		public static void Initialize(IStoreAssets storeAssets) {
			StoreInfo.items.Clear();
			foreach (VirtualItem item in storeAssets.GetCurrencies()) {
				StoreInfo.items[item.ItemId] = item;
			}
			foreach (VirtualItem item in storeAssets.GetCurrencyPacks()) {
				StoreInfo.items[item.ItemId] = item;
			}
			Initialized = true;
		}
	}

	public static class StoreInfo {
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

		public static VirtualItem GetItemByItemId(string itemId) {
			VirtualItem item;
			if (!items.TryGetValue(itemId, out item)) {
				throw new VirtualItemNotFoundException(itemId);
			}
			return item;
		}
	}

	public static class StoreEvents {
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
	}

	public static class StoreInventory {
		internal static string BalanceKey(string itemId) {
			return "soomla.balance." + itemId;
		}

		/// <summary>A negative amount takes.</summary>
		public static void GiveItem(string itemId, int amount) {
			string key = BalanceKey(StoreInfo.GetItemByItemId(itemId).ItemId);
			PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
		}

		/// <summary>
		/// A pack sold through the market is given, and OnMarketPurchase fired, only once the market
		/// says it is paid.
		/// </summary>
		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(itemId);
			PurchaseWithMarket market = item.PurchaseType as PurchaseWithMarket;
			// The market here answers at once, inside this call. In the Soomla store a market
			// purchase completes later through its events, and an item bought with another virtual
			// item is charged for it. Here any item not sold through the market is neither charged
			// nor given.
			if (market != null && Market.Purchase(market.ProductId)) {
				VirtualCurrencyPack pack = (VirtualCurrencyPack)item;
				GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
				if (StoreEvents.OnMarketPurchase != null) {
					StoreEvents.OnMarketPurchase(item, "", new Dictionary<string, string>());
				}
			}
		}
	}
}
