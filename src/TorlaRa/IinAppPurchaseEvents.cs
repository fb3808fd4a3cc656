/*
 * Declares a callback that receives the SKU string of a successful purchase.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace TorlaRa
{
    public interface IinAppPurchaseEvents
    {
        void PurchaseSuccessful(string SKU);
    }
}
