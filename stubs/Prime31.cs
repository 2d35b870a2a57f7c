// Stands in for the in-app billing plugin (namespace Prime31) and the store behind it.
// The billing service is not rebuilt, and it answers UNPAID: GoogleIAB.purchaseProduct raises
// GoogleIABManager.purchaseFailedEvent and grants nothing. No start, setting or host command can
// make a purchase succeed. Only a test's own call to GoogleIAB.SimulatePaidPurchaseForTest(sku)
// raises GoogleIABManager.purchaseSucceededEvent.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;

        /// <summary>
        /// The error text and the service's response code.
        /// </summary>
        public static event Action<string, int> purchaseFailedEvent;

        internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
        {
            if (purchaseSucceededEvent != null)
            {
                purchaseSucceededEvent(purchase);
            }
        }

        internal static void RaisePurchaseFailed(string error, int response)
        {
            if (purchaseFailedEvent != null)
            {
                purchaseFailedEvent(error, response);
            }
        }
    }

    public static class GoogleIAB
    {
        /// <summary>
        /// Response code sent with every refused purchase: billing unavailable.
        /// </summary>
        public const int BILLING_UNAVAILABLE = 3;

        /// <summary>
        /// Every product asked for, in order.
        /// </summary>
        public static readonly List<string> RequestedProducts = new List<string>();

        public static void purchaseProduct(string sku)
        {
            RequestedProducts.Add(sku);
            Debug.Log("Billing: purchase of " + sku + " refused (unpaid, billing unavailable)");
            GoogleIABManager.RaisePurchaseFailed("billing unavailable: " + sku, BILLING_UNAVAILABLE);
        }

        /// <summary>
        /// TEST HOOK ONLY: a test's own call marks this product paid and raises the success event.
        /// Internal, visible to the tests project only: nothing in the game or the host can call it.
        /// </summary>
        internal static void SimulatePaidPurchaseForTest(string sku)
        {
            GooglePurchase purchase = new GooglePurchase();
            purchase.productId = sku;
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }
    }
}
