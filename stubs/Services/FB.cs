// Stand-in for the Facebook SDK: init and app-event purchase logging, recorded in a list.
using System.Collections.Generic;

namespace Facebook
{
    public static class FB
    {
        public class Purchase
        {
            public float amount;
            public string currency;
            public string sku;
        }

        public static bool IsInitialized { get; private set; }

        public static List<Purchase> loggedPurchases = new List<Purchase>();

        public static void Init()
        {
            IsInitialized = true;
        }

        public static void LogPurchase(float _amount, string _currency, string _sku)
        {
            loggedPurchases.Add(new Purchase { amount = _amount, currency = _currency, sku = _sku });
        }
    }
}
