// Stand-in for the Facebook SDK: init and app-event purchase logging (kept in a list, nothing is sent).
using System.Collections.Generic;

namespace Facebook
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>The skus of the logged purchases.</summary>
        public static List<string> loggedPurchases = new List<string>();

        public static void Init()
        {
            IsInitialized = true;
        }

        public static void LogPurchase(float _amount, string _currency, string _sku)
        {
            loggedPurchases.Add(_sku);
        }
    }
}
