using UnityEngine;

/// <summary>
/// A gem shop button: item is its store id, and its label shows the store's price.
/// </summary>
public class BuyGem : MonoBehaviour {
    public long item;
    public UILabel priceLabel;

    public long GetItem()
    {
        return item;
    }

    public void SetLabel(long isq, string price, string currency)
    {
        if (isq == item)
        {
            priceLabel.text = string.Format("{0} {1}", price, currency);
        }
    }

    void OnClick()
    {
        GameManager.i.iapManager.Purchase(this);
    }
}
