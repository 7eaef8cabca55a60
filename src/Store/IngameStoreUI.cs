/*
 * Main store screen, kept as a single static instance. It instantiates entry cells from a prefab
 * into a grid panel, filters them by category, sizes the scroll content to fit, and drives the
 * show animation. Its static methods let other code add and remove cells, change the selection and
 * open or close the screen; most of them reach the instance set in Awake without a null check.
 * While the store reports busy, a busy indicator cycles through dot strings. The two animator
 * behaviours below report state exits and deactivate popups.
 */
using UnityEngine;
using UnityEngine.UI;


using System.Collections;
using System.Collections.Generic;
using System;

namespace Store
{
    public class IngameStoreUI : MonoBehaviour
    {
        public GameObject entryPrefab;
        public IngameStoreEntry specialEntry;
        public Text textCoins;
        public Animator animator;
        public IngameStorePopup popup;
        public IngameStoreSelection selection;
        public RectTransform panel;
        public GameObject btnClose;
        public GameObject btnRestore;
        public GameObject header;
        public GameObject background;
        public ScrollRect scrollRectEntries;
        public float sizeEntries = 190.0f;
        public float busySpeed = 1.2f;
        public float hideDelay = 1.0f;

        public string offlineString = "---";
        [SerializeField] Animator _animalCategoryButtonAnimator;
        [SerializeField] Animator _bundleCategoryButtonAnimator;
        [SerializeField] Animator _coinsCategoryButtonAnimator;

        /// <summary>
        /// Category whose cells are visible. New entries start active only if they belong to it,
        /// and opening the store applies it.
        /// </summary>
        StoreCategories _currentCategory = StoreCategories.Animals;
        /// <summary>
        /// Fractional index into busyStrings, advanced by busySpeed per second.
        /// </summary>
        float busyCounter = 0.0f;
        static IngameStoreUI instance;
        /// <summary>
        /// Static so GetBusyString can read it without the instance.
        /// </summary>
        static int busyIndex = 0;
        static string[] busyStrings = { "", ".", "..", "..." };

        List<IngameStoreEntry> listEntries;

        public enum OnlineState
        {
            undef,
            offline,
            busy,
            online
        }




        /// <summary>
        /// True while the store is shown; Show(bool,bool) uses it to ignore repeated show or hide
        /// requests.
        /// </summary>
        public static bool show { get; protected set; }


        /// <summary>
        /// Sets the static instance, hides the template prefab so only instantiated copies appear,
        /// and subscribes to coin updates to keep the coin label current.
        /// </summary>
        void Awake()
        {
            instance = this;

            listEntries = new List<IngameStoreEntry>();


            instance.entryPrefab.SetActive(false);


            if (instance.textCoins != null) instance.textCoins.text = IngameStore.coins.ToString();
            SaveData.OnCoinsUpdated += OnCoinsUpdate;
        }


        void Start() {
            btnRestore.SetActive(false);

            _currentCategory = StoreCategories.Animals;
        }


        /// <summary>
        /// Example: with busySpeed 1.2 the index moves from 0 to 1 after about 0.84 seconds. When
        /// the counter reaches 4, the length of busyStrings, it restarts at 0 instead of keeping
        /// the remainder.
        /// </summary>
        void Update() {
            if (IngameStore.busy)
            {
                instance.busyCounter += instance.busySpeed * Time.deltaTime;

                if (instance.busyCounter >= busyStrings.Length) instance.busyCounter = 0.0f;

                busyIndex = (int)instance.busyCounter;
            }
        }


        /// <summary>
        /// Waits frame by frame until each of the three category button animators has a controller
        /// and is active in the hierarchy, checking them in a fixed order. It then marks only the
        /// requested category as selected, or none for any other value. If a button never becomes
        /// active, the coroutine keeps waiting.
        /// </summary>
        IEnumerator SetCategoryButtonsDelayed(StoreCategories category)
        {
            while(_bundleCategoryButtonAnimator.runtimeAnimatorController == null || !_bundleCategoryButtonAnimator.gameObject.activeInHierarchy)
            {
                yield return new WaitForEndOfFrame();
            }
            while (_animalCategoryButtonAnimator.runtimeAnimatorController == null || !_animalCategoryButtonAnimator.gameObject.activeInHierarchy)
            {
                yield return new WaitForEndOfFrame();
            }
            while (_coinsCategoryButtonAnimator.runtimeAnimatorController == null || !_coinsCategoryButtonAnimator.gameObject.activeInHierarchy)
            {
                yield return new WaitForEndOfFrame();
            }

            switch (category)
            {
                case StoreCategories.Animals: {
                        _bundleCategoryButtonAnimator.SetBool("Selected", false);
                        _animalCategoryButtonAnimator.SetBool("Selected", true);
                        _coinsCategoryButtonAnimator.SetBool("Selected", false);
                    }
                    break;

                case StoreCategories.Bundles: {
                        _bundleCategoryButtonAnimator.SetBool("Selected", true);
                        _animalCategoryButtonAnimator.SetBool("Selected", false);
                        _coinsCategoryButtonAnimator.SetBool("Selected", false);
                    }
                    break;

                case StoreCategories.Coins: {
                        _bundleCategoryButtonAnimator.SetBool("Selected", false);
                        _animalCategoryButtonAnimator.SetBool("Selected", false);
                        _coinsCategoryButtonAnimator.SetBool("Selected", true);
                    }
                    break;

                default: {
                        _bundleCategoryButtonAnimator.SetBool("Selected", false);
                        _animalCategoryButtonAnimator.SetBool("Selected", false);
                        _coinsCategoryButtonAnimator.SetBool("Selected", false);
                    }
                    break;
            }
        }

        private void ResetCategories()
        {
            _bundleCategoryButtonAnimator.SetBool("Selected", false);
            _animalCategoryButtonAnimator.SetBool("Selected", false);
            _coinsCategoryButtonAnimator.SetBool("Selected", false);
        }

        /// <summary>
        /// Records the category, starts the button coroutine and plays the click sound through
        /// OnClick, whose root object matches neither button. It then shows only the matching
        /// cells, selects the first match without a click sound, and resizes the scroll content to
        /// the number of visible cells.
        /// </summary>
        public void ShowCategory(StoreCategories category)
        {
            _currentCategory = category;

            StartCoroutine(SetCategoryButtonsDelayed(category));

            OnClick(gameObject);

            bool selected = false;

            int activeCells = 0;

            foreach (IngameStoreEntry entry in listEntries)
            {
                bool found = entry.Category == category;

                if (found)
                {
                    activeCells++;

                    if (!selected)
                    {
                        SetSelection(entry.id, false);
                        selected = true;
                    }
                }

                entry.gameObject.SetActive(found);
            }

            // With zero matches, SetScrollSize falls back to the full entry count, so the panel
            // keeps room for every cell.
            SetScrollSize(activeCells);
        }

        public void ShowCategoryAnimals()
        {
            ShowCategory(StoreCategories.Animals);
        }

        public void ShowCategoryBundles()
        {
            ShowCategory(StoreCategories.Bundles);
        }

        public void ShowCategoryCoins()
        {
            ShowCategory(StoreCategories.Coins);
        }


        /// <summary>
        /// The close and restore buttons get their actions, and any non-null object plays the click
        /// sound, including objects that match neither button.
        /// </summary>
        public void OnClick(GameObject _obj)
        {
            if (_obj == null) return;


            if (_obj == btnClose)
            {
                Close();
            }
            else if (_obj == btnRestore)
            {
                IngameStore.Restore();
            }


            OnClickSound();
        }


        public void OnClose()
        {
            Close();
            OnClickSound();
        }


        /// <summary>
        /// Returns null when no prefab is set. The new cell is parented to the grid panel without
        /// keeping its world position and added to the list, and the scroll content is resized for
        /// all entries regardless of category.
        /// </summary>
        public static IngameStoreEntry AddEntry(string _id, Sprite _sprite, string _title, bool _bought, bool _timer, StoreCategories category)
        {
            if (instance.entryPrefab == null) return null;


            GameObject obj = Instantiate(instance.entryPrefab);

            obj.SetActive(category == instance._currentCategory);


            obj.transform.SetParent(instance.panel, false);


            IngameStoreEntry entry = obj.GetComponent<IngameStoreEntry>();

            entry.Init(_id, _sprite, _title, _bought, _timer, category);


            instance.listEntries.Add(entry);

            instance.SetScrollSize();

            return entry;
        }


        /// <summary>
        /// Destroys every listed cell and starts a new list; the special entry is only hidden.
        /// </summary>
        public static void ClearList()
        {
            instance.specialEntry.gameObject.SetActive(false);

            for (int i = 0; i < instance.listEntries.Count; i++)
            {
                Destroy(instance.listEntries[i].gameObject);
            }


            instance.listEntries = new List<IngameStoreEntry>();
        }


        /// <summary>
        /// Removes only the first entry with this id from the list; its game object stays in the
        /// scene.
        /// </summary>
        public static void RemoveEntry(string _id)
        {
            for (int i = 0; i < instance.listEntries.Count; i++)
            {
                if (instance.listEntries[i].id.Equals(_id))
                {
                    instance.listEntries.RemoveAt(i);
                    return;
                }
            }
        }


        /// <summary>
        /// Only records the category; cells are filtered again only when ShowCategory runs, for
        /// example when the store opens.
        /// </summary>
        public static void SetCategory(StoreCategories category)
        {
            instance._currentCategory = category;
        }



        /// <summary>
        /// Returns "", ".", ".." or "..." according to the index Update advances.
        /// </summary>
        public static string GetBusyString()
        {
            return busyStrings[busyIndex];
        }


        public static string GetOfflineString()
        {
            return instance.offlineString;
        }


        /// <summary>
        /// Refreshes bundles with an empty id and opens the store with the special entry hidden.
        /// </summary>
        public static void Show()
        {
            IngameStore.UpdateBundles(string.Empty, false);
            Show(true, true);
        }


        /// <summary>
        /// Switches to the item's category before opening so the item is visible; unknown ids keep
        /// the current category. The special entry stays visible only when UpdateBundles returns
        /// true for this id.
        /// </summary>
        public static void Show(string _item)
        {
            IapItem item = IngameStore.GetItem(_item);

            if (item != null && item.Category != instance._currentCategory)
            {
                instance._currentCategory = item.Category;
            }

            Show(true, !IngameStore.UpdateBundles(_item, false));
        }


        /// <summary>
        /// Hides the store and resets the store's new item count to zero.
        /// </summary>
        public static void Close()
        {
            Show(false, false);
            IngameStore.SetNewItemCount(0);
        }


        /// <summary>
        /// Does nothing without an instance or when the store is already in the requested state.
        /// Opening applies the current category again, which selects its first cell, and scrolls
        /// back to the start; closing clears all category button highlights.
        /// </summary>
        protected static void Show(bool _show, bool _hideSpecialEntry)
        {
            if (instance == null) return;

            if (show == _show) return;


            if (!show) {
                instance.ShowCategory(instance._currentCategory);
            }
            else {
                instance.ResetCategories();
            }


            if (_hideSpecialEntry) instance.specialEntry.gameObject.SetActive(false);

            instance.animator.SetBool("show", _show);

            if (_show) instance.scrollRectEntries.horizontalNormalizedPosition = 0.0f;

            show = _show;
        }


        public static void DeactivateAnimator()
        {
        }


        public static void OnFaded(bool _visible)
        {
        }


        public void OnCoinsUpdate(int _coins)
        {
            if (textCoins != null) textCoins.text = _coins.ToString();
        }


        /// <summary>
        /// The panel width becomes (cell width + horizontal spacing) × cells + left padding, and
        /// the height is unchanged. Example: cells 190 wide, spacing 10, 5 cells and padding 20
        /// give 1020. A count of zero means all listed entries, and without a GridLayoutGroup
        /// nothing changes.
        /// </summary>
        void SetScrollSize(int activeCells = 0)
        {
            if (activeCells == 0)
                activeCells = listEntries.Count;

            GridLayoutGroup layout = panel.GetComponent<GridLayoutGroup>();

            if (layout != null)
            {
                Vector2 size = panel.sizeDelta;

                panel.sizeDelta = new Vector2((layout.cellSize.x + layout.spacing.x) * activeCells + layout.padding.left, size.y);
            }
        }


        /// <summary>
        /// Ignores empty ids, and refreshes the detail panel only while the store is not busy. A
        /// selection made by a button just plays the click sound; a selection made in code tells
        /// the first matching cell to show itself as selected.
        /// </summary>
        public static void SetSelection(string _id, bool _byButton)
        {
            if (string.IsNullOrEmpty(_id)) return;


            if (!IngameStore.busy) instance.selection.SetData(_id);



            if (_byButton)
            {
                OnClickSound();
            }
            else
            {
                for (int i = 0; i < instance.listEntries.Count; i++)
                {
                    if (instance.listEntries[i].id.Equals(_id))
                    {
                        instance.listEntries[i].Select();
                        return;
                    }
                }
            }
        }


        public static void OnPurchase()
        {
            instance.selection.OnPurchase();
        }


        /// <summary>
        /// Sets only the grid's left padding, to the offset minus 2 rounded to an int, and keeps
        /// the other sides. Example: an offset of 33.3 gives 31.
        /// </summary>
        public static void SetScrollOffset(float _offset)
        {
            GridLayoutGroup layout = instance.panel.GetComponent<GridLayoutGroup>();
            if (layout == null) return;



            layout.padding = new RectOffset(Mathf.RoundToInt(_offset - 2.0f), layout.padding.right, layout.padding.top, layout.padding.bottom);
        }


        /// <summary>
        /// Empty by default, so calls never hit a null delegate; other code can assign a sound.
        /// </summary>
        public static System.Action OnClickSound = delegate () { };


        /// <summary>
        /// Popup used by selection panels to confirm coin purchases.
        /// </summary>
        public static IngameStorePopup CoinsPopup { get { return instance.popup; } }
    }
}


/// <summary>
/// Calls IngameStoreUI.OnFaded with the configured visibility whenever the animator leaves the
/// state this behaviour is attached to.
/// </summary>
public class OnAnimatorStateReached : StateMachineBehaviour
{
    public bool visible = false;


    public override void OnStateEnter(Animator _animator, AnimatorStateInfo _stateInfo, int _layerIndex)
    {
    }


    public override void OnStateExit(Animator _animator, AnimatorStateInfo _stateInfo, int _layerIndex)
    {
        Store.IngameStoreUI.OnFaded(visible);
    }


    public override void OnStateUpdate(Animator _animator, AnimatorStateInfo _stateInfo, int _layerIndex)
    {
    }
}


/// <summary>
/// Deactivates the animator's game object as soon as that state is entered; IngameStorePopup.Show
/// reactivates it.
/// </summary>
public class OnPopupHidden : StateMachineBehaviour
{
    public override void OnStateEnter(Animator _animator, AnimatorStateInfo _stateInfo, int _layerIndex)
    {
        _animator.gameObject.SetActive(false);
    }
}
