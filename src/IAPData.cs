using System;
using UnityEngine.Events;
using UnityEngine.Purchasing;

/// <summary>
/// One store product: its keys on each store, its type, the price the store gives and what a
/// successful purchase does.
/// </summary>
[Serializable]
public class IAPData
{
    public string Name;
    public string StoreKeyAndroid;
    public string StoreKeyIos;
    public ProductType ProductType;
    public string Price = string.Empty;
    public UnityEvent SuccessEvent;
}
