using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Store
{
    /// <summary>
    /// The store's products and purchases. Products are scene data on the one instance; purchased
    /// ids are kept in PlayerPrefs. Coin purchases pay with SaveData coins, money purchases and
    /// restores go to the billing. Coin packages are consumed at once and never kept.
    /// </summary>
    public class IngameStore : MonoBehaviour
    {
        public List<IapItem> items = new List<IapItem>();
        /// <summary>A full version unlocks every animal kind.</summary>
        public bool isFullVersion;

        const string purchasedKey = "iap_purchased";
        const string coinsCurrency = "coins";

        static IngameStore instance;

        /// <summary>Entries shown in the store list, by product id.</summary>
        Dictionary<string, IngameStoreEntry> m_Entries = new Dictionary<string, IngameStoreEntry>();

        public static Action<int> OnCoinPackageBought = delegate (int _coins) { };
        /// <summary>sku, currency, price; a coin purchase has price 0.</summary>
        public static Action<string, string, float> OnPurchase = delegate (string _sku, string _currency, float _price) { };
        /// <summary>An animal or a bundle was bought.</summary>
        public static Action<string> OnUnlockContent = delegate (string _id) { };
        public static Func<string, string> LocaCallback;

        public static int coins { get { return SaveData.coins; } }

        /// <summary>True while the billing works on a purchase or a restore.</summary>
        public static bool busy { get; private set; }

        public static bool fullVersion { get { return instance != null && instance.isFullVersion; } }

        public static int newItemCount { get; private set; }


        void Awake()
        {
            instance = this;
        }


        /// <summary>
        /// Rebuilds the store list from the products and tells SpecialIapHandler of every kept
        /// purchase.
        /// </summary>
        public static void NotifyIAPs(bool _unlockContent)
        {
            IngameStoreUI.ClearList();
            instance.m_Entries.Clear();

            foreach (string id in GetPurchasedIAPs())
            {
                SpecialIapHandler.SetIap(id);
            }

            foreach (IapItem item in instance.items)
            {
                if (!item.Sellable) continue;

                IngameStoreEntry entry = IngameStoreUI.AddEntry(item.id, item.screenshot, item.title, IsPurchased(item.id), HasOffer(item.id), item.Category);

                if (entry != null) instance.m_Entries[item.id] = entry;
            }
        }


        public static bool IsPurchased(string _id)
        {
            return GetPurchasedIAPs().Contains(_id);
        }


        public static IapItem GetItem(string _id)
        {
            if (instance == null) return null;

            for (int i = 0; i < instance.items.Count; i++)
            {
                if (instance.items[i].id == _id) return instance.items[i];
            }

            return null;
        }


        public static List<string> GetPurchasedIAPs()
        {
            return new List<string>(PlayerPrefs.GetString(purchasedKey, string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        }


        /// <summary>
        /// With coins the price is taken from SaveData at once, and a product without a coin price
        /// is refused; otherwise the billing is asked and the product is granted only when it
        /// answers paid.
        /// </summary>
        public static void OnBuy(string _id, bool _withCoins)
        {
            IapItem item = GetItem(_id);

            if (item == null)
            {
                Debug.LogError("IngameStore: unknown product " + _id);
                return;
            }

            if (_withCoins)
            {
                if (item.coins <= 0)
                {
                    Debug.Log("IngameStore: " + _id + " cannot be bought with coins");
                    return;
                }

                if (SaveData.coins < item.coins)
                {
                    Debug.Log("IngameStore: not enough coins for " + _id);
                    return;
                }

                SaveData.AddCoins(-item.coins);
                Grant(item, coinsCurrency, 0.0f);
            }
            else
            {
                busy = true;
                Billing.Purchase(_id, OnBillingPurchase);
            }
        }


        public static void Restore()
        {
            busy = true;
            Billing.Restore(OnBillingRestore);
        }


        /// <summary>
        /// Refreshes the bundle entries: a bundle whose offer has ended leaves the list, the others
        /// show their bought state and offer timer. Returns whether _id is a bundle in the list.
        /// </summary>
        public static bool UpdateBundles(string _id, bool _select)
        {
            bool isBundle = false;

            foreach (IapItem item in instance.items)
            {
                IngameStoreEntry entry;

                if (item.Category != StoreCategories.Bundles || !instance.m_Entries.TryGetValue(item.id, out entry)) continue;

                if (GetSpecialOfferTime(item.id) == TimeSpan.MinValue)
                {
                    IngameStoreUI.RemoveEntry(item.id);
                    instance.m_Entries.Remove(item.id);
                    Destroy(entry.gameObject);
                    continue;
                }

                entry.Init(item.id, item.screenshot, item.title, IsPurchased(item.id), HasOffer(item.id), item.Category);

                if (item.id == _id) isBundle = true;
            }

            return isBundle;
        }


        /// <summary>Number of products the player has not seen yet in the store.</summary>
        public static void SetNewItemCount(int _count)
        {
            newItemCount = _count;
        }


        /// <summary>
        /// Time left of the product's special offer: TimeSpan.MaxValue when it has none,
        /// TimeSpan.MinValue when it has ended.
        /// </summary>
        public static TimeSpan GetSpecialOfferTime(string _id)
        {
            IapItem item = GetItem(_id);

            if (item == null || string.IsNullOrEmpty(item.offerEnd)) return TimeSpan.MaxValue;

            TimeSpan left = DateTime.Parse(item.offerEnd, CultureInfo.InvariantCulture) - DateTime.Now;

            return left > TimeSpan.Zero ? left : TimeSpan.MinValue;
        }


        internal static string Localize(string _key)
        {
            return LocaCallback != null ? LocaCallback(_key) : _key;
        }


        static bool HasOffer(string _id)
        {
            TimeSpan time = GetSpecialOfferTime(_id);

            return time != TimeSpan.MinValue && time != TimeSpan.MaxValue;
        }


        static void AddPurchased(string _id)
        {
            List<string> purchased = GetPurchasedIAPs();

            if (purchased.Contains(_id)) return;

            purchased.Add(_id);
            PlayerPrefs.SetString(purchasedKey, string.Join(",", purchased.ToArray()));
        }


        static void OnBillingPurchase(string _id, bool _paid)
        {
            busy = false;

            if (!_paid)
            {
                Debug.Log("IngameStore: purchase failed: " + _id);
                return;
            }

            IapItem item = GetItem(_id);

            Grant(item, item.currency, item.price);
        }


        /// <summary>
        /// Restored products that were not kept yet are kept and unlocked; then the list is rebuilt.
        /// </summary>
        static void OnBillingRestore(List<string> _ids)
        {
            busy = false;

            foreach (string id in _ids)
            {
                if (IsPurchased(id)) continue;

                AddPurchased(id);

                if (GetItem(id) != null) OnUnlockContent(id);
            }

            NotifyIAPs(false);
        }


        static void Grant(IapItem _item, string _currency, float _price)
        {
            bool coinPackage = _item.Category == StoreCategories.Coins;

            if (!coinPackage) AddPurchased(_item.id);

            SpecialIapHandler.SetIap(_item.id);

            OnPurchase(_item.id, _currency, _price);

            if (coinPackage) OnCoinPackageBought(_item.coinAmount);
            else OnUnlockContent(_item.id);

            IngameStoreEntry entry;

            if (instance.m_Entries.TryGetValue(_item.id, out entry))
            {
                entry.Init(_item.id, _item.screenshot, _item.title, !coinPackage, HasOffer(_item.id), _item.Category);
            }

            IngameStoreUI.OnPurchase();
        }
    }
}
