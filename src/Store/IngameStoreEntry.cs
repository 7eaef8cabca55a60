using UnityEngine;
using UnityEngine.UI;

namespace Store
{
    /// <summary>
    /// One product in the store's list. Only one entry is highlighted at a time.
    /// </summary>
    public class IngameStoreEntry : MonoBehaviour
    {
        public Image image;
        public Text textTitle;
        public GameObject bought;
        public GameObject timer;
        public GameObject highlight;

        static IngameStoreEntry selected;

        public string id { get; private set; }

        public StoreCategories Category { get; private set; }


        public void Init(string _id, Sprite _sprite, string _title, bool _bought, bool _timer, StoreCategories _category)
        {
            id = _id;
            Category = _category;

            image.sprite = _sprite;
            textTitle.text = _title;

            bought.SetActive(_bought);
            timer.SetActive(_timer);
        }


        public void Select()
        {
            if (selected != null && selected != this) selected.highlight.SetActive(false);

            selected = this;
            highlight.SetActive(true);
        }


        /// <summary>
        /// The entry's button: highlights itself and shows its product in the detail panel.
        /// </summary>
        public void OnClick()
        {
            Select();
            IngameStoreUI.SetSelection(id, true);
        }
    }
}
