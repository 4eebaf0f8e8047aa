/*
 * Describes one purchasable product: a shared ID, Android and iOS store IDs, and its Unity IAP
 * product type.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Garnodor
{
    [Serializable]
    public class ProductData
    {
        [SerializeField] public string ProductID;
        [SerializeField] public string AndroidProductId;
        [SerializeField] public string iOSProductId;
        [SerializeField] public ProductType ProductType;
    }
}
