using UnityEngine;
using UnityEngine.UI;

namespace Store
{
    /// <summary>
    /// A buy button of the detail panel, labelled with the money price or the price in coins.
    /// </summary>
    public class IngameStoreButton : MonoBehaviour
    {
        public Text text;
        public bool withCoins;


        public void SetData(string _id, float _price, int _coins)
        {
            if (withCoins)
            {
                text.text = _coins.ToString();
            }
            else
            {
                IapItem item = IngameStore.GetItem(_id);

                text.text = _price.ToString("0.00") + " " + item.currency;
            }
        }
    }
}
