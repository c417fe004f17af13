/*
 * Describes the Soomla store catalog: three lifetime goods whose item and market product ids match
 * the ids AdsFreeBtn buys, with no currencies, currency packs or categories. GetGoods returns the
 * same items as GetNonConsumableItems.
 */
using Soomla.Store;
public class StoreAssets : IStoreAssets
{
    public LifetimeVG[] GetNonConsumableItems()
    {
        // Each entry is a lifetime good bought through the platform market, so it stays owned once
        // purchased.
        return new []
        {
            new LifetimeVG("x2_scores", "Get ads free & x2 scores multiplier forever", "x2_scores", 
                new PurchaseWithMarket("x2_scores", 1.99)),
            new LifetimeVG("x3_scores", "Get x3 scores multiplier forever", "x3_scores", 
                new PurchaseWithMarket("x3_scores", 4.99)),
            new LifetimeVG("x5_scores", "Get x5 scores multiplier forever", "x5_scores", 
                new PurchaseWithMarket("x5_scores", 24.99)),
        };
    }

    public int GetVersion()
    {
        return 1;
    }

    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[] {};
    }

    public VirtualGood[] GetGoods()
    {
        return GetNonConsumableItems();
    }

    public VirtualCurrencyPack[] GetCurrencyPacks()
    {
        return new VirtualCurrencyPack[] {};
    }

    public VirtualCategory[] GetCategories()
    {
        return new VirtualCategory[] {};
    }
}
