using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A realm's story: its pages in reading order, each a background picture and its text boxes. One
/// per realm, loaded from Resources (StoryBooks/&lt;Realm&gt;).
/// </summary>
public class StoryBookData : MonoBehaviour
{
    public const string cResourcePath = "StoryBooks/";

    public List<StoryBookPageData> Pages;
}
