/*
 * Confirmation popup for buying with coins. Show fills the message and buttons for the given
 * balance and price and starts the show animation. A button click hides it again and reports a yes
 * or no answer to the callback stored by Show.
 */
using UnityEngine.UI;

using System;
using UnityEngine;


public class IngameStorePopup : MonoBehaviour
{
    public Animator animator;
    public GameObject btnYes;
    public GameObject btnNo;
    public GameObject btnOK;
    public Text message;

    OnStorePopup callback;


    private void Start()
    {
        // Starts hidden; Show reactivates the object.
        gameObject.SetActive(false);
    }


    public void OnClick(string _id)
    {
        if (string.IsNullOrEmpty(_id))
        {
            Debug.Log("IngameStorePopup - OnClick: id empty");

            return;
        }


        animator.SetBool("show", false);

        // Any id other than "yes" counts as a refusal, including the OK button that appears when
        // coins are short.
        if (callback != null) callback(_id.Equals("yes"));
    }


    public void Show(int _coinsAvailable, int _costs, OnStorePopup _callback)
    {
        gameObject.SetActive(true);
        callback = _callback;

        // If the coins cover the cost, yes and no are shown with the confirm text; otherwise only
        // OK with the low coins text. Example: 50 coins and a cost of 80 show only OK.
        btnYes.SetActive(_costs <= _coinsAvailable);
        btnNo.SetActive(_costs <= _coinsAvailable);
        btnOK.SetActive(_costs > _coinsAvailable);

        string text = LocalizationController.Instance.GetLocalizedValue(_costs > _coinsAvailable ? "LOW_COINS" : "CONFIRM_BUY_FOR_COINS");
        text = text.Replace("%COINS%", _coinsAvailable.ToString());
        text = text.Replace("%COSTS%", _costs.ToString());

        message.text = text;

        animator.SetBool("show", true);
    }
}
