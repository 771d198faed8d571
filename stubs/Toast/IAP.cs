// Stands in for the Toast IAP plugin, the phone's store and the IAP server: a billing service that answers unpaid unless a test's own call sets it paid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Toast.IAP {
    public enum IAPEvent {
        REQUEST_PURCHASE,
        QUERY_PURCHASES,
        QUERY_ITEMS,
    }

    public class IAPEventParam {
        public int cbIdx;
        public IAPEvent iapEvent;
        public Dictionary<string, object> values = new Dictionary<string, object>();

        public class Builder {
            private readonly IAPEventParam param = new IAPEventParam();

            public Builder(int cbIdx, IAPEvent iapEvent) {
                param.cbIdx = cbIdx;
                param.iapEvent = iapEvent;
            }

            public Builder Add(string key, object value) {
                param.values[key] = value;
                return this;
            }

            public IAPEventParam Build() {
                return param;
            }
        }

        public override string ToString() {
            return JsonSerializer.Serialize(new { cbIdx, @event = iapEvent.ToString(), values });
        }
    }

    public class IAPCallbackHandler {
        public delegate void OnResponsePurchase(Result result, object data);

        internal static IAPCallbackHandler instance;
        private readonly List<OnResponsePurchase> callbacks = new List<OnResponsePurchase>();

        public static IAPCallbackHandler Instance { get { return instance ?? (instance = new IAPCallbackHandler()); } }

        /// <summary>Keeps the callback; the reply comes back under the index it returns.</summary>
        public int AddCallback(OnResponsePurchase callback) {
            callbacks.Add(callback);
            return callbacks.Count - 1;
        }

        internal void Respond(int cbIdx, Result result, object data) {
            callbacks[cbIdx](result, data);
        }
    }

    public class IAPManager {
        private const string ServerHost = "api-iap.cloud.toast.com";
        private static IAPManager instance;

        public IAPNativePlugin NativePlugin = new IAPNativePlugin();

        static IAPManager() {
            Host.reset += () => { instance = null; IAPCallbackHandler.instance = null; };
        }

        /// <summary>Created on first use; it puts the IAP server on this machine's network.</summary>
        public static IAPManager Instance {
            get {
                if (instance == null) {
                    instance = new IAPManager();
                    WWW.hosts[ServerHost] = instance.NativePlugin.ServeConsume;
                }
                return instance;
            }
        }

        public void Init() {
            Debug.Log("IAP initialized");
        }
    }

    /// <summary>The native plugin and the store behind it. The store sells the items a test adds, charges only when a test sets paid, and fails every call while offline.</summary>
    public class IAPNativePlugin {
        public bool paid;
        public bool online = true;
        public bool debugMode;
        private readonly List<Item> items = new List<Item>();
        private readonly List<Purchase> purchases = new List<Purchase>();

        private class Item {
            public long itemSeq;
            public string price, currency;
        }

        private class Purchase {
            public long itemSeq;
            public string paymentSeq, purchaseToken;
            public bool consumed;
        }

        public void AddItem(long itemSeq, string price, string currency) {
            items.Add(new Item { itemSeq = itemSeq, price = price, currency = currency });
        }

        public void SetDebugMode(bool isDebuggable) {
            debugMode = isDebuggable;
        }

        public bool RegisterUserId(string userId) {
            return !string.IsNullOrEmpty(userId);
        }

        public void RequestAsyncEvent(IAPEventParam param) {
            // Every answer here calls the callback before RequestAsyncEvent returns. The real
            // plugin replies later, from the native store.
            IAPCallbackHandler handler = IAPCallbackHandler.Instance;
            if (!online) {
                handler.Respond(param.cbIdx, new Result(false, 101, "store unavailable"), null);
                return;
            }
            switch (param.iapEvent) {
                case IAPEvent.REQUEST_PURCHASE:
                    long itemSeq = (long)param.values["itemId"];
                    if (!paid || !items.Any(it => it.itemSeq == itemSeq)) {
                        handler.Respond(param.cbIdx, new Result(false, 102, "not paid"), null);
                        return;
                    }
                    Purchase purchase = new Purchase { itemSeq = itemSeq, paymentSeq = (purchases.Count + 1).ToString(), purchaseToken = Guid.NewGuid().ToString("N") };
                    purchases.Add(purchase);
                    handler.Respond(param.cbIdx, new Result(true, InAppPurchase.API_SUCCESS_CODE, null), ToJson(purchase));
                    break;
                case IAPEvent.QUERY_PURCHASES:
                    string pending = "[" + string.Join(",", purchases.Where(p => !p.consumed).Select(ToJson)) + "]";
                    handler.Respond(param.cbIdx, new Result(true, InAppPurchase.API_SUCCESS_CODE, null), pending);
                    break;
                case IAPEvent.QUERY_ITEMS:
                    string listed = JsonSerializer.Serialize(items.Select(it => new { it.itemSeq, it.price, it.currency }));
                    handler.Respond(param.cbIdx, new Result(true, InAppPurchase.API_SUCCESS_CODE, null), listed);
                    break;
            }
        }

        private static string ToJson(Purchase p) {
            return JsonSerializer.Serialize(new { itemSeq = p.itemSeq.ToString(), p.paymentSeq, p.purchaseToken });
        }

        // The IAP server: POST /inapp/v2/consume/{paymentSeq}/items/{itemSeq} with the purchase's token consumes it.
        internal string ServeConsume(string url, byte[] body) {
            string[] path = new Uri(url).AbsolutePath.Split('/');
            string token = body == null ? null : JsonNode.Parse(body)?["purchaseToken"]?.ToString();
            Purchase found = path.Length == 7 && path[3] == "consume" && path[5] == "items"
                ? purchases.Find(p => !p.consumed && p.paymentSeq == path[4] && p.itemSeq.ToString() == path[6] && p.purchaseToken == token)
                : null;
            if (found != null) found.consumed = true;
            return "{\"header\":{\"isSuccessful\":" + (found != null ? "true" : "false") + "}}";
        }
    }
}

namespace Toast.Analytics {
    /// <summary>Stands in for the Toast analytics service: a trace is only logged.</summary>
    public static class GameAnalytics {
        public static int tracePurchase(string itemCode, float payment, float unitCost, string currency, int level) {
            Debug.Log("tracePurchase " + itemCode + " " + payment + " " + currency + " x" + level);
            return 0;
        }
    }
}
