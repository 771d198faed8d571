// Stands in for the phone's native web view plugin: it keeps what it is told, so it can be looked at.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour {
    public string url;
    public string userAgent;
    public int left, top, right, bottom;
    public bool visibility;

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> ld, bool enableWKWebView) {
        userAgent = ua;
    }

    public void SetMargins(int left, int top, int right, int bottom) {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public void LoadURL(string url) {
        this.url = url;
    }

    public void SetVisibility(bool v) {
        visibility = v;
    }

    void OnDestroy() {
        visibility = false;
    }
}
