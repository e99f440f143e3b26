/*
 * The store assets given to Soomla: one gem currency, five gem packs and the 30-day Happy Boost,
 * each under the product id that GameConfig.productNameList lists.
 */
using System.Collections.Generic;

namespace Soomla.Store.Example
{
    /// <summary>
    /// Soomla reads the store's contents through these IStoreAssets methods. Every item is a static
    /// field built once. Every pack credits GEM_CURRENCY_ITEM_ID, and each market purchase uses its
    /// own item id as its product id.
    /// </summary>
    public class LanroroStoreAssets : IStoreAssets
    {
        public const string GEM_CURRENCY_ITEM_ID = "currency_gem";
        public const string HappyBoost_ITEM_ID = "battleforce.happyboost";

        public int GetVersion()
        {
            // Changing this number tells Soomla that the asset list has changed.
            return 1;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[] { GEM_CURRENCY };
        }

        public VirtualGood[] GetGoods()
        {
            return new VirtualGood[] { HAPPYBOOST_LTVG };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[] { GEM100_PACK, GEM500_PACK, GEM3000_PACK, GEM5000_PACK, GEM9999_PACK };
        }

        public VirtualCategory[] GetCategories()
        {
            // The goods are not grouped into any category.
            return new VirtualCategory[] { };
        }

        public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency("Gems", "", GEM_CURRENCY_ITEM_ID);

        /// <summary>
        /// The arguments are the name, description, item id, amount of gems given, currency id, and
        /// the market purchase with its product id and price; buying gem500 adds 500 gems for 4.99.
        /// </summary>
        public static VirtualCurrencyPack GEM100_PACK = new VirtualCurrencyPack("100 Gems", "", "battleforce.gem100", 100, GEM_CURRENCY_ITEM_ID, new PurchaseWithMarket("battleforce.gem100", 0.99));
        public static VirtualCurrencyPack GEM500_PACK = new VirtualCurrencyPack("500 Gems", "", "battleforce.gem500", 500, GEM_CURRENCY_ITEM_ID, new PurchaseWithMarket("battleforce.gem500", 4.99));
        public static VirtualCurrencyPack GEM3000_PACK = new VirtualCurrencyPack("3000 Gems", "", "battleforce.gem3000", 3000, GEM_CURRENCY_ITEM_ID, new PurchaseWithMarket("battleforce.gem3000", 24.99));
        public static VirtualCurrencyPack GEM5000_PACK = new VirtualCurrencyPack("5000 Gems", "", "battleforce.gem5000", 5000, GEM_CURRENCY_ITEM_ID, new PurchaseWithMarket("battleforce.gem5000", 39.99));
        public static VirtualCurrencyPack GEM9999_PACK = new VirtualCurrencyPack("9999 Gems", "", "battleforce.gem9999", 9999, GEM_CURRENCY_ITEM_ID, new PurchaseWithMarket("battleforce.gem9999", 69.99));

        /// <summary>
        /// A lifetime good stays owned once bought and is never used up. The daily gems named in
        /// its description are not given anywhere in this class.
        /// </summary>
        public static VirtualGood HAPPYBOOST_LTVG = new LifetimeVG("30 Days Happy Boost", "Gem reward will send to gift box everyday", HappyBoost_ITEM_ID, new PurchaseWithMarket(HappyBoost_ITEM_ID, 4.99));
    }
}
