/*
 * Runs in-app purchases through the IAP SDK: it starts the SDK, labels every BuyGem with the store
 * prices, and carries out a purchase as a chain of callbacks and coroutines. Purchase shows a
 * loading popup and starts ProcPurchase. That coroutine's success callback hands the receipt JSON
 * to CheckPurchase. CheckPurchase posts the purchase token to the consume endpoint, grants the
 * item through DataControl, then records analytics and a log. Consume applies the same
 * consume-and-grant step to every purchase the SDK still reports, then calls InitSettingDone.
 * Coroutines are started by their names as strings, so renaming those methods breaks the calls.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using Toast.IAP;

public class IapManager : MonoBehaviour
{
	/// <summary>
	/// Every price row from ProcGetItemPrice is passed to every entry here, together with that
	/// row's item sequence.
	/// </summary>
	public BuyGem[] buyGem;

    //Android
    public const string IAP_AOS1 = "1000719";
    public const string IAP_AOS2 = "1000720";
    public const string IAP_AOS3 = "1000721";
    public const string IAP_AOS4 = "1000722";
    public const string IAP_AOS5 = "1000723";

    //IOS
    public const string IAP_IOS1 = "1000755";
    public const string IAP_IOS2 = "1000756";
    public const string IAP_IOS3 = "1000757";
    public const string IAP_IOS4 = "1000758";
    public const string IAP_IOS5 = "1000759";

    private void Start()
    {
        InAppPurchase.Init();
    }
    public void Purchase(BuyGem item)
	{
		// The popup shown here is hidden by ProcPurchase's callback if the SDK fails, and
		// otherwise at the end of CheckPurchase.
		GameManager.i.popupManager.ShowLoadingPopup(true);
        // The coroutine is started by name with a single argument, so ProcPurchase must keep
        // taking one long.
        StartCoroutine("ProcPurchase", item.GetItem());
	}

    public void GetItemPrice()
	{
        StartCoroutine("ProcGetItemPrice");
	}

    IEnumerator ProcGetItemPrice()
    {
        // The query is asynchronous: this coroutine only issues it and ends after one frame, and
        // the callback runs whenever the SDK answers.
        InAppPurchase.AsyncQueryItems((Result result, object data) =>
            {
                if (!result.IsSuccessful)
                {
                    return;
                }

                // isq keeps its previous value across rows, so a row with neither key reuses the
                // previous row's sequence, or 0 on the first row.
                long isq = 0;
                string sdata = Convert.ToString(data);
                JSONArray pja = JSONArray.Parse(sdata);
                if (pja.Length > 0)
                {
                    for (int i = 0; i < pja.Length; i++)
                    {
                        JSONObject pjs = pja[i].Obj;
                        // Accepts the sequence under either itemSeq or itmeSeq. long.Parse throws
                        // on a non-numeric value, which ends the callback.
                        if (pjs.ContainsKey("itemSeq"))
                            isq = long.Parse(pjs.GetString("itemSeq"));
                        else if (pjs.ContainsKey("itmeSeq"))
                            isq = long.Parse(pjs.GetString("itmeSeq"));
                        string price = pjs.GetString("price");
                        string currenty = pjs.GetString("currency");
                        // Each row goes to every BuyGem, so five rows and three buttons make
                        // fifteen SetLabel calls.
                        for (int j = 0; j < buyGem.Length; j++)
                        {
                            buyGem[j].SetLabel(isq, price, currenty);
                        }
                    }
                }
            });
        yield return null;
    }
    IEnumerator ProcPurchase(long item)
    {
        // On failure the loading popup is hidden here. On success the receipt, converted to text,
        // goes on to CheckPurchase.
        InAppPurchase.AsyncRequestPurchase(item, (Result result, object data) =>
            {
                if (!result.IsSuccessful)
                {
                    GameManager.i.popupManager.ShowLoadingPopup(false);
                    return;
                }

                string sdata = Convert.ToString(data);
                StartCoroutine("CheckPurchase", sdata);
            });
        yield return null;
    }
    /// <summary>
    /// Maps a receipt's itemSeq to the analytics purchase name, so both IAP_AOS1 and IAP_IOS1 give
    /// purchase_1. An unknown sequence gives an empty string.
    /// </summary>
    private string ConvPurchase(string item)
	{
		switch (item)
		{
            case IapManager.IAP_AOS1:
            case IapManager.IAP_IOS1:
			return "purchase_1";
            case IapManager.IAP_AOS2:
            case IapManager.IAP_IOS2:
				return "purchase_2";
            case IapManager.IAP_AOS3:
            case IapManager.IAP_IOS3:
				return "purchase_3";
            case IapManager.IAP_AOS4:
            case IapManager.IAP_IOS4:
				return "purchase_4";
            case IapManager.IAP_AOS5:
            case IapManager.IAP_IOS5:
				return "purchase_5";
            default:
                return string.Empty;
		}
    }
    /// <summary>
    /// Amount reported to analytics; for example, IAP_IOS3 gives 10000. Unknown sequences give 0.
    /// </summary>
    float ConvPayment(string item)
    {
        switch (item)
        {
            case IapManager.IAP_AOS1:
            case IapManager.IAP_IOS1:
                return 1000f;
            case IapManager.IAP_AOS2:
            case IapManager.IAP_IOS2:
                return 5000f;
            case IapManager.IAP_AOS3:
            case IapManager.IAP_IOS3:
                return 10000f;
            case IapManager.IAP_AOS4:
            case IapManager.IAP_IOS4:
                return 20000f;
            case IapManager.IAP_AOS5:
            case IapManager.IAP_IOS5:
                return 40000f;
            default:
                return 0;
        }
    }

    /// <summary>
    /// The receipt must hold itemSeq, paymentSeq and purchaseToken. The first two build the consume
    /// URL, and the token is sent as the JSON body.
    /// </summary>
    IEnumerator CheckPurchase(string sdata)
    {
        JSONObject pjs = JSONObject.Parse(sdata);
        string itemSeq = pjs.GetString("itemSeq");
        string paymentSeq = pjs.GetString("paymentSeq");
        string purchaseToken = pjs.GetString("purchaseToken");
        string url = "https://api-iap.cloud.toast.com/inapp/v2/consume/" + paymentSeq + "/items/" + itemSeq;
        JSONObject js = new JSONObject();
        js.Add("purchaseToken", purchaseToken);
        Dictionary<string, string> postHeader = new Dictionary<string, string>();
        postHeader.Add("Content-Type", "application/json");
        byte[] formData = System.Text.Encoding.UTF8.GetBytes(js.ToString());
        // Because a body is given, WWW sends a POST with the JSON content type from the header
        // dictionary.
        WWW www = new WWW(url, formData, postHeader);
        yield return www;
        // A transport error shows the network error popup and closes the gem panel. A reply whose
        // isSuccessful header is false does neither, and only the loading popup is hidden below.
        if (www.error == null)
        {
            JSONObject json = JSONObject.Parse(www.text);
            JSONObject header = json.GetObject("header");
            // The item is granted only after the consume call succeeds. Analytics, the log and
            // PurchaseDone follow only when DataControl.i.ProcPurchase returns 0.
            if (header.GetBoolean("isSuccessful") && DataControl.i.ProcPurchase(itemSeq) == 0)
            {
                float price = ConvPayment(itemSeq);
                // The amount is passed as both price arguments, with KRW and quantity 1; for
                // example, IAP_AOS2 is traced as purchase_2 at 5000.
                Toast.Analytics.GameAnalytics.tracePurchase(ConvPurchase(itemSeq), price, price, "KRW", 1);
                StartCoroutine("SendLog", pjs);
                GameManager.i.PurchaseDone();
            }
        }
        else
        {
            GameManager.i.popupManager.ShowCancelPopup(true, PopupType.Network_Error);
            GameManager.i.popupManager.gemBuyPanel.SetActive(false);
        }
        yield return null;
        // Reached on every path through this coroutine, including a failed consume.
        GameManager.i.popupManager.ShowLoadingPopup(false);
    }

    /// <summary>
    /// Maps a sequence to tier 1 to 5 for the purchase log. Any other value gives 0.
    /// </summary>
    int ConvItem(string item)
    {
        int rtn = 0;
        switch (item)
        {
            case IapManager.IAP_AOS1:
            case IAP_IOS1:
                rtn = 1;
                break;
            case IapManager.IAP_AOS2:
            case IAP_IOS2:
                rtn = 2;
                break;
            case IapManager.IAP_AOS3:
            case IAP_IOS3:
                rtn = 3;
                break;
            case IapManager.IAP_AOS4:
            case IAP_IOS4:
                rtn = 4;
                break;
            case IapManager.IAP_AOS5:
            case IAP_IOS5:
                rtn = 5;
                break;

        }
        return rtn;
    }

    /// <summary>
    /// Posts the payment sequence and tier as form fields, with random values from 0 to 9 in the
    /// other two. The response is awaited but not read.
    /// </summary>
    IEnumerator SendLog(JSONObject pjs)
    {
        WWWForm form = new WWWForm();
        form.AddField("a", pjs.GetString("paymentSeq"));
        form.AddField("b", UnityEngine.Random.Range(0, 10));
        form.AddField("c", ConvItem(pjs.GetString("itemSeq")));
        form.AddField("d", UnityEngine.Random.Range(0, 10));
        WWW www = new WWW("http://purchase-log.example/pl", form);
        yield return www;
    }

    public void Consume()
	{
        // If the query fails, setup is reported done at once. Otherwise ProcConsume finishes it.
        InAppPurchase.AsyncQueryPurchases((Result result, object data) =>
            {
                if (!result.IsSuccessful)
                {
                    GameManager.i.InitSettingDone();
                    return;
                }
                string sdata = Convert.ToString(data);
                StartCoroutine("ProcConsume", sdata);
            });
    }

    /// <summary>
    /// Consumes pending purchases one at a time, waiting for each request before sending the next.
    /// Grant, analytics and log follow the same rules as in CheckPurchase.
    /// </summary>
    IEnumerator ProcConsume(string sdata)
    {
        JSONArray pja = JSONArray.Parse(sdata);
        if (pja.Length > 0)
        {
            for (int i = 0; i < pja.Length; i++)
            {
                JSONObject pjs = pja[i].Obj;
                string itemSeq = pjs.GetString("itemSeq");
                string paymentSeq = pjs.GetString("paymentSeq");
                string purchaseToken = pjs.GetString("purchaseToken");
                string url = "https://api-iap.cloud.toast.com/inapp/v2/consume/" + paymentSeq + "/items/" + itemSeq;
                JSONObject js = new JSONObject();
                js.Add("purchaseToken", purchaseToken);
                Dictionary<string, string> postHeader = new Dictionary<string, string>();
                postHeader.Add("Content-Type", "application/json");
                byte[] formData = System.Text.Encoding.UTF8.GetBytes(js.ToString());
                WWW www = new WWW(url, formData, postHeader);
                yield return www;
                // A failed request or an unsuccessful header skips only this purchase, and the
                // loop moves on to the next.
                if (www.error == null)
                {
                    JSONObject json = JSONObject.Parse(www.text);
                    JSONObject header = json.GetObject("header");
                    if (header.GetBoolean("isSuccessful") && DataControl.i.ProcPurchase(itemSeq) == 0)
                    {
                        float price = ConvPayment(itemSeq);
                        Toast.Analytics.GameAnalytics.tracePurchase(ConvPurchase(itemSeq), price, price, "KRW", 1);
                        StartCoroutine("SendLog", pjs);
                    }
                }
            }
            // Called once whenever the array is non-empty, even if no purchase in it was granted.
            GameManager.i.PurchaseDone();
        }
        yield return null;
        // Reached whether or not the array was empty.
        GameManager.i.InitSettingDone();
    }
}
