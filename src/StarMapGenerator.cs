/*
 * Builds star map node trees in memory, without any scene objects. GenerateStarMap returns an
 * empty map. GenerateDebugStarMap returns one group holding one member per name in its princesses
 * array, each member with four category children. Every node gets a Parent link so it can reach
 * its parent's Size and transforms. StarObject stays unset until StarMapManager instantiates
 * prefabs and initialises the nodes.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarMapGenerator
{
    /// <summary>
    /// Generates the Star Map from data
    /// </summary>
    public static Dictionary<string, StarMapGroupNode> GenerateStarMap()
    {
        return new Dictionary<string, StarMapGroupNode>();
    }

    public static Dictionary<string, StarMapGroupNode> GenerateDebugStarMap()
    {
        Dictionary<string, StarMapGroupNode> starMap = new Dictionary<string, StarMapGroupNode>();

        string[] princesses = new string[] { "Belle", "Jasmine", "Cinderella" };
        // Read in parallel with princesses by index, so it must be at least as long.
        RealmID[] realms = new RealmID[] { RealmID.Belle, RealmID.Cinderella, RealmID.Cinderella };

        StarMapGroupNode cyteraPrincesses = new StarMapGroupNode();
        cyteraPrincesses.Text = "Cytera Princess";
        cyteraPrincesses.Scale = new Vector2(1f, 1f);

        for (int i = 0; i < princesses.Length; i++)
        {
            StarMapMemberNode princess = new StarMapMemberNode();
            princess.Parent = cyteraPrincesses;

            StarMapCategoryNode bio = new StarMapCategoryNode();
            StarMapCategoryNode trailerMarketing = new StarMapCategoryNode();
            StarMapCategoryNode realm = new StarMapCategoryNode();
            StarMapCategoryNode storyBook = new StarMapCategoryNode();

            bio.Parent = princess;
            trailerMarketing.Parent = princess;
            realm.Parent = princess;
            storyBook.Parent = princess;

            bio.Text = "Bio";
            trailerMarketing.Text = "Trailer/Marketing";
            realm.Text = "Realm";
            storyBook.Text = "Storybook";

            bio.NodeType = NodeType.Bio;
            trailerMarketing.NodeType = NodeType.Marketing;
            realm.NodeType = NodeType.Realm;
            storyBook.NodeType = NodeType.Storybook;

            // Only the realm category gets a Realm; the others keep the default.
            realm.Realm = realms[i];

            bio.Scale = new Vector2(0.75f, 0.75f);
            trailerMarketing.Scale = new Vector2(0.75f, 0.75f);
            realm.Scale = new Vector2(0.75f, 0.75f);
            storyBook.Scale = new Vector2(0.75f, 0.75f);

            princess.Text = princesses[i];
            princess.Scale = new Vector2(0.8f, 0.8f);
            // The order of adding decides where each category lands, since
            // SetChildrenPositionAndRotation alternates sides by index.
            princess.CategoryNodes.Add(bio);
            princess.CategoryNodes.Add(trailerMarketing);
            princess.CategoryNodes.Add(realm);
            princess.CategoryNodes.Add(storyBook);

            cyteraPrincesses.MemberNodes.Add(princess);
        }

        // The key must match the name StarMapManager passes to SetCurrentGroup, and Add throws on
        // a duplicate key.
        starMap.Add("Cytera Princess", cyteraPrincesses);

        return starMap;
    }
}
