/*
 * Shows at most one web view overlay at a time from a singleton that survives scene loads.
 * OpenWebView replaces any existing view with a new WebViewObject inset by the given margins, and
 * CloseWebView destroys it.
 */
using UnityEngine;

public class SWebViewMng : MonoBehaviour
{
  WebViewObject pWebViewObject;

  static SWebViewMng Instance = null;
  public static SWebViewMng I
  {
    get
    {
      return Instance;
    }
  }

  void Awake()
  {
    // Each Awake overwrites Instance, so the last one to wake wins.
    Instance = this;
    DontDestroyOnLoad(this);
  }

  public void OpenWebView(string sURL, int nLeft, int nTop, int nRight, int nBottom)
  {
    if(pWebViewObject != null)
    {
      // Closing first keeps only one overlay alive.
      CloseWebView();
    }

    string sPath = string.Format("{0}", sURL);
    Debug.Log(sPath);

    pWebViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
    pWebViewObject.gameObject.name = "WebView";

    pWebViewObject.Init(null, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53", null, null, true);
    pWebViewObject.SetMargins(nLeft, nTop, nRight, nBottom);

    pWebViewObject.LoadURL(sPath);
    pWebViewObject.SetVisibility(true);
  }

  public void CloseWebView()
  {
    if(pWebViewObject != null)
    {
      Destroy(pWebViewObject.gameObject);
    }
    // Cleared even when already null.
    pWebViewObject = null;
  }
}
