using System;
using UnityEngine;

namespace Store
{
    /// <summary>
    /// A product of the store, set in the scene. Title and description are localization ids.
    /// </summary>
    [Serializable]
    public class IapItem
    {
        public string id;
        public string titleId;
        public string descriptionId;
        public Sprite screenshot;
        public StoreCategories Category;
        public float price;
        public string currency;
        /// <summary>Price in coins; 0 means it cannot be bought with coins.</summary>
        public int coins;
        /// <summary>Coins a coin package gives.</summary>
        public int coinAmount;
        public bool Sellable = true;
        /// <summary>End of a special offer, e.g. "2030-01-31 18:00"; empty for none.</summary>
        public string offerEnd;

        public string title { get { return IngameStore.Localize(titleId); } }

        public string description { get { return IngameStore.Localize(descriptionId); } }

        /// <summary>
        /// Coin packages can be bought again and again; anything else only until it is purchased.
        /// </summary>
        public bool purchasable
        {
            get { return Sellable && (Category == StoreCategories.Coins || !IngameStore.IsPurchased(id)); }
        }
    }
}
