/*
 * Drives an in-app purchase button whose offer depends on the saved score multiplier index from
 * ScoreManager. Index 0 offers the x2 product, index 1 the x3 product and index 2 the x5 product.
 * At 3 or more the button hides itself. Start registers the purchase callback and initializes the
 * Soomla store with StoreAssets. A click buys the product for the current index and logs an
 * analytics event, and a completed purchase raises the index and refreshes the label.
 */
using UnityEngine;
using Analytics;
using Soomla.Store;

public class AdsFreeBtn : MonoBehaviour
{
    private UILabel _lbl;
    /// <summary>
    /// Both arrays are indexed by the multiplier index, so entry i of one belongs with entry i of
    /// the other.
    /// </summary>
    private string[] _lblText = {"get ads free\n& x2 score", "get\nx3 score", "get\nx5 score"};
    private string[] _products = { "x2_scores", "x3_scores", "x5_scores"};

    protected void Start()
    {
        // Plain assignment replaces any handler stored there before.
        StoreEvents.OnItemPurchased = OnItemPurchased;
        SoomlaStore.Initialize(new StoreAssets());
    }
    

    protected void OnEnable()
    {
        if (_lbl == null)
        {
            _lbl = GetComponent<UILabel>();
        }
        UpdateLbl();
    }

    public void Clicked()
    {
        var props = new System.Collections.Generic.Dictionary<string, string>();
        StoreInventory.BuyItem(_products[ScoreManager.instance.GetScoreMultiplier()]);
        props["inappName"] = _products[ScoreManager.instance.GetScoreMultiplier()];
        MonoSingleton<Flurry>.Instance.LogEvent("BuyInappClicked", props);
    }

    private void UpdateLbl()
    {
        int scoreMultiplier = ScoreManager.instance.GetScoreMultiplier();
        if (scoreMultiplier >= _lblText.Length)
        {
            gameObject.SetActive(false);
            return;
        }
        _lbl.text = _lblText[scoreMultiplier];
    }

    void OnItemPurchased(PurchasableVirtualItem item, string message)
    {
        bool purchaseSucceed = false;
        int scoreMultiplier = ScoreManager.instance.GetScoreMultiplier();
        // A product only ever moves the index upward. For example, a restored x2 purchase while
        // the index is already 2 leaves it at 2 and logs nothing.
        if (item.ItemId == "x2_scores")
        {
            if (scoreMultiplier < 1)
            {
                ScoreManager.instance.SetScoreMultiplier(1);
                purchaseSucceed = true;
            }
        }
        else if (item.ItemId == "x3_scores")
        {
            if (scoreMultiplier < 2)
            {
                ScoreManager.instance.SetScoreMultiplier(2);
                purchaseSucceed = true;
            }
        }
        else if (item.ItemId == "x5_scores")
        {
            if (scoreMultiplier < 3)
            {
                ScoreManager.instance.SetScoreMultiplier(3);
                purchaseSucceed = true;
            }
        }
        
        if (purchaseSucceed)
        {
            var props = new System.Collections.Generic.Dictionary<string, string> { { "inappName", item.ItemId } };
            MonoSingleton<Flurry>.Instance.LogEvent("InappSucceed", props);
        }
        UpdateLbl();
    }
}
