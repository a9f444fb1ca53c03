// Stand-in for the Soomla store (billing): one remove-ads good. It answers unpaid: nothing is bought
// unless a test's own call sets SoomlaStore.PaymentsGoThrough.
using System;
using System.Collections.Generic;

namespace Soomla
{
    public class VirtualGood
    {
        public string ItemId;
    }

    public static class SoomlaTest
    {
        public static readonly VirtualGood[] goods = { new VirtualGood { ItemId = "remove_ads" } };
    }
}

namespace Soomla.Store
{
    public static class StoreEvents
    {
        /// <summary>Raised for each purchase that went through, and again for it on a restore.</summary>
        public static event Action OnMarketPurchase;
        internal static void Purchased() => OnMarketPurchase?.Invoke();
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Console.WriteLine($"Store.BuyItem {itemId}: {(SoomlaStore.PaymentsGoThrough ? "paid" : "unpaid")}");
            if (SoomlaStore.PaymentsGoThrough && SoomlaStore.owned.Add(itemId))
                StoreEvents.Purchased();
        }
    }

    public static class SoomlaStore
    {
        public static bool PaymentsGoThrough;
        internal static readonly HashSet<string> owned = new HashSet<string>();

        public static void RestoreTransactions()
        {
            Console.WriteLine("Store.RestoreTransactions " + owned.Count);
            foreach (var item in owned)
                StoreEvents.Purchased();
        }
    }
}
