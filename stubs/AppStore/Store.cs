// Stand-in for the app store: no purchase can be made here, so every purchase answers "not paid".
// Only a test's own call sets att_answerPaid; a paid answer carries a receipt no server can verify.
using System;

namespace AppStoreStandIn
{
    public static class Store
    {
        public static bool att_answerPaid { get; set; }

        /// <summary>callback(paid, receipt)</summary>
        public static void Buy(string productID, Action<bool, string> callback)
        {
            if (!att_answerPaid)
            {
                callback(false, null);
                return;
            }
            callback(true, "receipt-" + productID + "-" + Guid.NewGuid().ToString("N"));
        }
    }
}
