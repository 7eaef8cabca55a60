/*
 * Detail panel for the selected store item. SetData fills the screenshot, description, an optional
 * special-offer countdown and the buy buttons from the store's item data, and scales its side
 * margins to the screen's aspect ratio. Update refreshes the countdown about once a second. A coin
 * purchase goes through the shared coins popup before reaching the store, and OnPurchase switches
 * the panel to its bought state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Store
{
    public class IngameStoreSelection : MonoBehaviour
    {
        public RectTransform transformMask;
        public Image screenshot;
        public GameObject bought;

        public GameObject countdown;
        public Text textCountdown;

        public Text textStandard;
        public Text textWithCountdown;

        public Text textBtnBuy;
        public IngameStoreButton btnBuy;

        public Text textBtnBuyCoins;
        public IngameStoreButton btnBuyCoins;


        /// <summary>
        /// Empty until SetData runs; Update does nothing while it is empty.
        /// </summary>
        string id;

        /// <summary>
        /// Seconds gathered since the last countdown refresh.
        /// </summary>
        float counter;

        /// <summary>
        /// Negative until the first SetData, which captures the original left offset so that later
        /// rescaling starts from it and does not compound.
        /// </summary>
        float border = -1.0f;
        int priceInCoins;


        public void SetData(string _id)
        {
            id = _id;

            // For an unknown id, the id is already stored but the rest of the panel keeps its
            // previous content.
            IapItem iap = IngameStore.GetItem(_id);

            if (iap == null)
            {
                Debug.LogError("InagmeStore id not found: " + _id);
                return;
            }

            priceInCoins = iap.coins;


            RectTransform rectTransform = (RectTransform)transform;

            if (border < 0) border = rectTransform.offsetMin.x;


            // Aspect ratio relative to 4:3, with 25 percent more on wider screens. Example:
            // 1920x1080 gives 1920/(1080*1.3334) ≈ 1.333, then 1.667, so a border of 20 becomes
            // about 33.
            float ar = Screen.width / (Screen.height * 1.3334f);


            if (ar > 1.0f) ar *= 1.25f;


            // Both side margins use the same scaled border, and the store grid's left padding is
            // set to match it.
            rectTransform.offsetMin = new Vector2(border * ar, rectTransform.offsetMin.y);
            rectTransform.offsetMax = new Vector2(-border * ar, rectTransform.offsetMax.y);

            IngameStoreUI.SetScrollOffset(border * ar);



            // The screenshot is made square using the mask's longer side, so it covers the mask in
            // both directions.
            Vector2 size = new Vector2(Mathf.Abs(transformMask.rect.width), Mathf.Abs(transformMask.rect.height));

            screenshot.sprite = iap.screenshot;
            if (size.x > size.y)
                screenshot.rectTransform.sizeDelta = new Vector2(size.x, size.x);
            else screenshot.rectTransform.sizeDelta = new Vector2(size.y, size.y);


            counter = 0.0f;

            // MinValue and MaxValue mean there is no running offer; any other value shows the
            // countdown.
            TimeSpan time = IngameStore.GetSpecialOfferTime(_id);

            if (time != TimeSpan.MinValue && time != TimeSpan.MaxValue)
            {
                textStandard.gameObject.SetActive(false);
                textWithCountdown.gameObject.SetActive(true);

                textStandard.text = iap.description;
                textWithCountdown.text = iap.description;

                // Hours come from TotalHours, so a span longer than a day shows, for example,
                // 27:05:09 instead of wrapping.
                textCountdown.text = Mathf.FloorToInt((float)time.TotalHours).ToString("D2") + ":" +
                                     time.Minutes.ToString("D2") + ":" +
                                     time.Seconds.ToString("D2");


                countdown.SetActive(true);
            }
            else
            {
                textStandard.gameObject.SetActive(true);

                textStandard.text = iap.description;
                textWithCountdown.text = iap.description;

                textWithCountdown.gameObject.SetActive(false);
                countdown.SetActive(false);
            }


            btnBuy.SetData(_id, iap.price, priceInCoins);
            btnBuyCoins.SetData(_id, iap.price, priceInCoins);


            // The coin button shows only for a positive coin price on a purchasable item. The
            // bought marker replaces the buttons once the item is no longer purchasable.
            btnBuyCoins.gameObject.SetActive(priceInCoins > 0 && iap.purchasable);
            btnBuy.gameObject.SetActive(iap.purchasable);
            bought.SetActive(!iap.purchasable);
        }




        void Update()
        {
            if (string.IsNullOrEmpty(id)) return;


            counter += Time.deltaTime;

            if (counter < 1.0f) return;

            // Subtracting one instead of resetting keeps the leftover time, so refreshes stay
            // close to one per second even when frame times vary.
            counter--;



            TimeSpan time = IngameStore.GetSpecialOfferTime(id);

            if (time != TimeSpan.MinValue && time != TimeSpan.MaxValue)
            {
                textCountdown.text = Mathf.FloorToInt((float)time.TotalHours).ToString("D2") + ":" +
                    time.Minutes.ToString("D2") + ":" +
                    time.Seconds.ToString("D2");
            }
        }


        public void OnBuy(bool _coins)
        {
            // A coin purchase waits for the popup, and a confirmed answer reaches OnPopup, which
            // buys with coins; a real-money purchase goes straight to the store.
            if (_coins) IngameStoreUI.CoinsPopup.Show(SaveData.coins, priceInCoins, OnPopup);
            else IngameStore.OnBuy(id, _coins);

            IngameStoreUI.OnClickSound();
        }


        public void OnPopup(bool _confirmed)
        {
            if (_confirmed) IngameStore.OnBuy(id, true);
        }


        public void OnPurchase()
        {
            // Changes the view only when the store reports this id as purchased.
            if (IngameStore.IsPurchased(id))
            {
                textStandard.gameObject.SetActive(true);
                textWithCountdown.gameObject.SetActive(false);

                countdown.SetActive(false);

                btnBuy.gameObject.SetActive(false);
                btnBuyCoins.gameObject.SetActive(false);

                bought.SetActive(true);
            }
        }
    }
}
