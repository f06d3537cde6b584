/*
 * Singleton that loads the product catalogue in Awake and answers lookups by scanning it. It
 * returns all product IDs, the first InAppProduct of a product ID, or the product ID whose first
 * entry's Name equals a realm's enum name. Lookups that find nothing return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class MarketPlaceManager : CalletorSingleton<MarketPlaceManager>
{
    public bool UsingNewMonetizationMethod = true;


    private DictionarySerializable<string, List<InAppProduct>> mInAppProducts;

    protected override void Awake()
    {
        base.Awake();
        mInAppProducts = new DictionarySerializable<string, List<InAppProduct>>();
        // Load replaces the empty dictionary created just before, and Load can return null.
        mInAppProducts = MarketPlaceHandler.Load();
    }

    public List<string> ProductsId()
    {
        List<string> products = new List<string>();
        foreach (KeyValuePair<string, List<InAppProduct>> keyValue in mInAppProducts)
        {
            products.Add(keyValue.Key);
        }
        return products;
    }
    public InAppProduct Product(string productId)
    {
        foreach (KeyValuePair<string, List<InAppProduct>> keyValue in mInAppProducts)
        {
            if (keyValue.Key == productId)
            {
                // Only the first entry of the list is returned, so each product needs at least one
                // entry.
                return keyValue.Value[0] ;
            }
        }

        return null;
    }

    public string GetRealmId(RealmID realm)
    {
        foreach (KeyValuePair<string, List<InAppProduct>> keyValue in mInAppProducts)
        {
            // realm.ToString() yields the enum member name, so the entry's Name must match it
            // exactly, case included; the first matching product wins.
            if (keyValue.Value[0].Name == realm.ToString())
            {
                return keyValue.Key;
            }
        }
        return null;
    }
}
