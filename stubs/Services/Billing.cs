// Stand-in for the store billing (in-app purchases): every purchase answers unpaid unless a test marked it paid; restore restores nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class Billing
    {
        static HashSet<string> s_Paid = new HashSet<string>();

        /// <summary>Every product id a purchase was asked for, in order.</summary>
        public static List<string> purchaseRequests = new List<string>();

        public static int restoreRequests { get; private set; }

        /// <summary>
        /// For tests only: the next purchase of this product answers paid.
        /// </summary>
        public static void MarkPaid(string _productId)
        {
            s_Paid.Add(_productId);
        }

        /// <summary>Answers at once through the callback with the product id and whether it was paid.</summary>
        public static void Purchase(string _productId, Action<string, bool> _callback)
        {
            purchaseRequests.Add(_productId);
            bool paid = s_Paid.Remove(_productId);
            _callback(_productId, paid);
        }

        /// <summary>Answers at once through the callback with the restored product ids: none.</summary>
        public static void Restore(Action<List<string>> _callback)
        {
            restoreRequests++;
            _callback(new List<string>());
        }
    }
}
