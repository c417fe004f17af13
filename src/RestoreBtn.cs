/*
 * Offers a restore-purchases button that is hidden once Soomla reports that transactions were
 * already restored, and shows progress text from the store's restore callbacks.
 */
using UnityEngine;
using Soomla.Store;

public class RestoreBtn : MonoBehaviour
{
    private UILabel _label;

    protected void Start()
    {
        // Assignment replaces any handlers stored in these delegates before.
        StoreEvents.OnRestoreTransactionsStarted = RestoreTransactionsStarted;
        StoreEvents.OnRestoreTransactionsFinished = RestoreTransactionsFinished;
    }

    protected void OnEnable()
    {
        if (_label == null)
        {
            _label = GetComponent<UILabel>();
        }

        UpdateState();
    }

    public void Clicked()
    {
        // Repeated clicks after a restore are ignored.
        if (SoomlaStore.TransactionsAlreadyRestored())
        {
            return;
        }

        SoomlaStore.RestoreTransactions();
    }

    private void UpdateState()
    {
        gameObject.SetActive(!SoomlaStore.TransactionsAlreadyRestored());
    }


    private void RestoreTransactionsStarted()
    {
        _label.text = "restoring...";
    }

    private void RestoreTransactionsFinished(bool success)
    {
        // On failure the label keeps showing "restoring...".
        if (success)
        {
            _label.text = "restored";
        }
    }
}
