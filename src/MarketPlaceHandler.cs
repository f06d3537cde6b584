/*
 * Reads and writes the in-app product catalogue as XML: a serializable dictionary from store
 * product ID to a list of InAppProduct entries. Load returns the stored catalogue; when the read
 * yields null, it writes an empty catalogue to SavePath and returns null. SaveTestData replaces
 * the static mInAppProducts with a one-entry catalogue and writes it out through
 * SaveMarketPlaceData.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// MarketPlaceManager compares Name with realm enum names and only reads the first entry of each
/// product's list.
/// </summary>
public class InAppProduct
{
    public string Name;
    public string Description;
}

public static class MarketPlaceHandler
{
    public static DictionarySerializable<string, List<InAppProduct>> mInAppProducts;

    /// <summary>
    /// Reads use LoadPath, which has no extension; writes use SavePath, which ends in .xml.
    /// </summary>
    private const string LoadPath = "XML/MarketPlace";
    private const string  SavePath = "XML/MarketPlace.xml";

    public static void SaveMarketPlaceData()
    {
        SerializationResources.WriteFileToXML(MarketPlaceHandler.mInAppProducts, MarketPlaceHandler.SavePath, typeof(MarketPlaceHandler), null, null);
    }

    public static void SaveTestData()
    {
        List<InAppProduct> product = new List<InAppProduct>();
        InAppProduct inAppProduct = new InAppProduct();
        inAppProduct.Name = "BeautyAndTheBeast";
        inAppProduct.Description = "Tale as old as time";
        product.Add(inAppProduct);
        string name = "com.examplestudio.prod.beautyandthebeast";

        MarketPlaceHandler.mInAppProducts = new DictionarySerializable<string, List<InAppProduct>>();
        MarketPlaceHandler.mInAppProducts.Add(name, product);

        MarketPlaceHandler.SaveMarketPlaceData();
    }

    public static DictionarySerializable<string, List<InAppProduct>> Load()
    {
        DictionarySerializable<string, List<InAppProduct>> dictionarySerializable = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<InAppProduct>>>(MarketPlaceHandler.LoadPath);

        if (dictionarySerializable == null)
        {
            Debug.Log("File doesnt exist, creating...");
            SerializationResources.WriteFileToXML(new DictionarySerializable<string, List<InAppProduct>>(), MarketPlaceHandler.SavePath, typeof(MarketPlaceHandler), null, null);
            // On this path the caller receives null rather than the empty catalogue just written.
            return null;
        }
        else
        {
            dictionarySerializable = SerializationResources.ReadFileFromXML<DictionarySerializable<string, List<InAppProduct>>>(MarketPlaceHandler.LoadPath);
            return dictionarySerializable;
        }
    }
}
