/*
 * Holds the colour palette for the current realm, black and white by default. It replaces that
 * palette with the realm's list from the shared table when a key matches the manager's RealmID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class PaintingGameRealmSpecificColor : MonoBehaviour
{
    [HideInInspector]
    public List<Color32> Colors = new List<Color32>
                {
                    Color.black,
                    Color.white
                };

    private DictionarySerializable<string, List<Color32>> mRealmColors;

    public void LoadColorsFromXml()
    {
        mRealmColors = new DictionarySerializable<string, List<Color32>>();
        mRealmColors = PaintingGameRealmColorHandler.Load();
        // With no table, the default palette stays.
        if (mRealmColors == null)
        {
            return;
        }

        foreach (var keyValuePair in mRealmColors)
        {
            if (keyValuePair.Key == CalletorSingleton<PaintingGameManager>.Get.RealmID)
            {
                Colors = keyValuePair.Value;
            }
        }
    }
}
