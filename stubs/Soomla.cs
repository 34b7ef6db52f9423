// A plain stand-in for the Soomla store SDK: SoomlaStore keeps the economy that the game hands it,
// in StoreInfo, and sells nothing.
namespace Soomla.Store {

	public interface IStoreAssets {
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class PurchaseType { }

	public class PurchaseWithVirtualItem : PurchaseType {
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem(string targetItemId, int amount) {
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public class PurchaseWithMarket : PurchaseType {
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price) {
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class VirtualItem {
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseType PurchaseType;

		protected VirtualItem(string name, string description, string itemId, PurchaseType purchaseType) {
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrency : VirtualItem {
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId, null) { }
	}

	/// <summary>
	/// A single-use good.
	/// </summary>
	public class VirtualGood : VirtualItem {
		public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class SingleUsePackVG : VirtualGood {
		public string GoodItemId;
		public int GoodAmount;

		public SingleUsePackVG(string goodItemId, int goodAmount, string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			GoodItemId = goodItemId;
			GoodAmount = goodAmount;
		}
	}

	public class VirtualCurrencyPack : VirtualItem {
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) {
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}
	}

	public class VirtualCategory { }

	public static class StoreInfo {
		public static int Version;
		public static VirtualCurrency[] Currencies;
		public static VirtualGood[] Goods;
		public static VirtualCurrencyPack[] CurrencyPacks;
		public static VirtualCategory[] Categories;
	}

	public static class SoomlaStore {
		/// <summary>
		/// Here Initialize only copies what the assets' getters return into StoreInfo. The Soomla
		/// SDK's Initialize also sets up its billing and store services.
		/// </summary>
		public static void Initialize(IStoreAssets storeAssets) {
			StoreInfo.Version = storeAssets.GetVersion();
			StoreInfo.Currencies = storeAssets.GetCurrencies();
			StoreInfo.Goods = storeAssets.GetGoods();
			StoreInfo.CurrencyPacks = storeAssets.GetCurrencyPacks();
			StoreInfo.Categories = storeAssets.GetCategories();
		}
	}
}
