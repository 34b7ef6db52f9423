using System.Collections.Generic;
using Soomla;
using Soomla.Store;

/// <summary>
/// This class defines our game's economy, which is what Soomla's Virtual Economy is all about.
/// </summary>
public class BerryStoreAssets : IStoreAssets {

    /// <summary>
    /// see parent.
    /// </summary>
    public int GetVersion() {
        // Soomla compares this number with the one it stored before, so raise it whenever the
        // assets below change.
        return 3;
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCurrency[] GetCurrencies() {
        VirtualCurrency SEEDS = new VirtualCurrency(
            "Seed",                                         // Name
            "Seed currency",                                // Description
            "seed"                                          // Item ID
            );
        return new [] {SEEDS};
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualGood[] GetGoods() {
        var lst = new List<VirtualGood>();
        // Reads BerryStoreAssistant.main, which must already be set when Soomla asks for goods;
        // single items come before packs in the array.
        foreach (BerryStoreAssistant.StoreItem item in BerryStoreAssistant.main.items) {
            lst.Add(item.Complete());
        }
        foreach (BerryStoreAssistant.StoreItemPack pack in BerryStoreAssistant.main.itemPacks) {
            lst.Add(pack.Complete());
        }
        return lst.ToArray();
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCurrencyPack[] GetCurrencyPacks() {
        var lst = new List<VirtualCurrencyPack>();
        foreach (BerryStoreAssistant.StoreCurrencyPack cPack in BerryStoreAssistant.main.currencyPacks) {
            lst.Add(cPack.Complete());
        }
        return lst.ToArray();
    }

    /// <summary>
    /// see parent.
    /// </summary>
    public VirtualCategory[] GetCategories() {
        // No categories are defined, so goods stay ungrouped.
        return new VirtualCategory[] { };
    }
}
