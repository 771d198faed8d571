namespace Toast.IAP
{
    /// <summary>
    /// Static wrapper that forwards IAP calls to the native plugin through IAPManager.Instance.
    /// Async calls register the callback and pass its index in the event, so the native reply can
    /// be routed back to it.
    /// </summary>
    public class InAppPurchase
    {
        /// <summary>
        /// The result code reported for every successful call.
        /// </summary>
        public static readonly int API_SUCCESS_CODE = 0;
        /**
         * Initializes IAP API
         * When using function on this API, it should be called this function first.
         * @return Result
         * @see Result
         * @see Result#IsSuccessful
         * @see Result#ResultCode
         * @see Result#ResultString
         */
        public static Result Init()
        {
            // The returned Result is always successful, whatever Init does.
            IAPManager.Instance.Init();
            return new Result(true, API_SUCCESS_CODE, null);
        }

        /**
         * Change debug mode.
         * @param isDebuggable true to log event.
         */
        public static void SetDebugMode(bool isDebuggable)
        {
            IAPManager.Instance.NativePlugin.SetDebugMode(isDebuggable);
        }

        /**
        * Register user id for use after it
        * @param userId
        */
        public static Result RegisterUserId(string userId)
        {
            // On success resultString echoes userId. On failure the code is 105 and the string is
            // null.
            bool result = IAPManager.Instance.NativePlugin.RegisterUserId(userId);
            if (result == true)
            {
                return new Result(result, API_SUCCESS_CODE, userId);
            }
            else
            {
                return new Result(result, 105, null);
            }
        }

        /**
         * Request mark product as purchased. If default is consumable, it will auto consume after
         * purchase.<br>
         *
         * @param itemId - item id which will be purchased.
         * @param aCallback - request purchase callback which will be run after purchase.
         */
        public static void AsyncRequestPurchase(long itemId, IAPCallbackHandler.OnResponsePurchase aCallback)
        {
            // The callback is registered before the request is sent so its index travels with the
            // event. The same order is used in the other async calls.
            int cbIdx = IAPCallbackHandler.Instance.AddCallback(aCallback);
            // The item is sent under the key "itemId".
            IAPEventParam eventParam = new IAPEventParam.Builder(cbIdx, IAPEvent.REQUEST_PURCHASE).Add("itemId", itemId).Build();

            // The full event parameter is logged on every request.
            UnityEngine.Debug.Log("Call RequestPurchase = " + eventParam.ToString());
            IAPManager.Instance.NativePlugin.RequestAsyncEvent(eventParam);
        }

        /**
         * Asynchronous Query rest product which is not comumsed.<br>
         *
         * @param aCallback - request quest purchases callback which will be run after query.
         * */
        public static void AsyncQueryPurchases(IAPCallbackHandler.OnResponsePurchase aCallback)
        {
            int cbIdx = IAPCallbackHandler.Instance.AddCallback(aCallback);
            IAPEventParam eventParam = new IAPEventParam.Builder(cbIdx, IAPEvent.QUERY_PURCHASES).Build();
            UnityEngine.Debug.Log("Call QueryPurchases = " + eventParam.ToString());
            IAPManager.Instance.NativePlugin.RequestAsyncEvent(eventParam);
        }

        /**
         * Request information which have been processed. If default is consumable, it will auto consume
         * after purchase.
         *
         * @param aCallback - request query items callback which will be run after query.
         **/
        public static void AsyncQueryItems(IAPCallbackHandler.OnResponsePurchase aCallback)
        {
            int cbIdx = IAPCallbackHandler.Instance.AddCallback(aCallback);
            IAPEventParam eventParam = new IAPEventParam.Builder(cbIdx, IAPEvent.QUERY_ITEMS).Build();
            UnityEngine.Debug.Log("Call QueryItems = " + eventParam.ToString());
            IAPManager.Instance.NativePlugin.RequestAsyncEvent(eventParam);
        }
    }

    /// <summary>
    /// Holds a success flag, a numeric code and an optional string. The public fields and the
    /// read-only properties expose the same values.
    /// </summary>
    public class Result
    {
        public bool isSuccessful;
        public int resultCode;
        public string resultString;

        public Result(bool isSuccessful, int resultCode, string resultString)
        {
            this.isSuccessful = isSuccessful;
            this.resultCode = resultCode;
            this.resultString = resultString;
        }

        public bool IsSuccessful
        {
            get
            {
                return this.isSuccessful;
            }
        }

        public int ResultCode
        {
            get
            {
                return this.resultCode;
            }
        }

        public string ResultString
        {
            get
            {
                return this.resultString;
            }
        }

        public override string ToString()
        {
            // A null resultString prints as empty.
            return "isSuccessful=" + isSuccessful + ", resultCode=" + resultCode + ", resultString=" + resultString;
        }
    }
}
