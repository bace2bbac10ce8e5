// Stand-in for the Soomla plug-in (key-value storage and the store's inventory), which can't run
// here: values and balances are kept in memory. No billing: nothing is bought, so a balance
// grows only by GiveItem.
using System.Collections.Generic;

namespace Soomla
{
    public static class KeyValueStorage
    {
        public static string GetValue(string key)
        {
            string value;
            values.TryGetValue(key, out value);
            return value;
        }

        public static void SetValue(string key, string value)
        {
            values[key] = value;
        }

        internal static Dictionary<string, string> values = new Dictionary<string, string>();
    }
}

namespace Soomla.Store
{
    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId)
        {
            int balance;
            balances.TryGetValue(itemId, out balance);
            return balance;
        }

        public static void GiveItem(string itemId, int amount)
        {
            balances[itemId] = GetItemBalance(itemId) + amount;
        }

        public static void TakeItem(string itemId, int amount)
        {
            balances[itemId] = GetItemBalance(itemId) - amount;
        }

        internal static Dictionary<string, int> balances = new Dictionary<string, int>();
    }
}
