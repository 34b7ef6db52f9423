using System;
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The store's items as the scene sets them. Start hands the economy to Soomla.
/// </summary>
public class BerryStoreAssistant : MonoBehaviour {

	public static BerryStoreAssistant main;

	/// <summary>
	/// A single-use good priced in seeds.
	/// </summary>
	[Serializable]
	public class StoreItem {
		public string id;
		public string name;
		public string description;
		public int price;

		public VirtualGood Complete() {
			return new VirtualGood(name, description, id, new PurchaseWithVirtualItem("seed", price));
		}
	}

	/// <summary>
	/// count of the item itemId, priced in seeds.
	/// </summary>
	[Serializable]
	public class StoreItemPack {
		public string id;
		public string name;
		public string description;
		public string itemId;
		public int count;
		public int price;

		public VirtualGood Complete() {
			return new SingleUsePackVG(itemId, count, name, description, id, new PurchaseWithVirtualItem("seed", price));
		}
	}

	/// <summary>
	/// count seeds for money through the market, under the product id.
	/// </summary>
	[Serializable]
	public class StoreCurrencyPack {
		public string id;
		public string name;
		public string description;
		public int count;
		public double price;

		public VirtualCurrencyPack Complete() {
			return new VirtualCurrencyPack(name, description, id, count, "seed", new PurchaseWithMarket(id, price));
		}
	}

	public List<StoreItem> items;
	public List<StoreItemPack> itemPacks;
	public List<StoreCurrencyPack> currencyPacks;

	void Awake() {
		main = this;
	}

	void Start() {
		SoomlaStore.Initialize(new BerryStoreAssets());
	}

}
