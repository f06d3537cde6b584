/*
 * Scene singleton that builds the star map on Start. It takes the debug node tree and instantiates
 * one prefab per group, member and category, nested group → member → category. It then initialises
 * every node, picks the current group, and positions that group and its children. The order
 * matters: Initialise needs each StarObject, and layout reads node Size, positions and the canvas
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarMapManager : CalletorSingleton<StarMapManager>
{
    public StarMap CurrentStarMap { get; set; }

    /// <summary>
    /// One prefab serves nodes at every level.
    /// </summary>
    [SerializeField]
    private GameObject _NodePrefab;
    /// <summary>
    /// Holds only group objects; members and categories are parented to their parent's object, so
    /// moving a group moves its whole subtree.
    /// </summary>
    [SerializeField]
    private RectTransform _NodeParent;
    /// <summary>
    /// The current group is placed along this transform's up.
    /// </summary>
    [SerializeField]
    private RectTransform _StarMapRoot;
    [SerializeField]
    private Canvas _StarMapCanvas;

    private string mCurrentGroup;
    private string mLastGroup;

    private List<string> mGroupsInOrderOfImportance;

    private float mGroupNodeDistanceFromRoot;

    private float mAngleBetweenNodes;

    private void Start()
    {
        InitialiseStarMap();
    }

    private void Update()
    {
    }

    public void InitialiseStarMap()
    {
        CurrentStarMap = new StarMap();
        // Uses the debug tree, not GenerateStarMap.
        CurrentStarMap.StarMapNodes = StarMapGenerator.GenerateDebugStarMap();

        InstantiateStarMapObjects();
        InitialiseStarMapObjects();
        // The name must be a key of StarMapNodes, otherwise the lookups in SetStarMapPositions
        // throw KeyNotFoundException.
        SetCurrentGroup("Cytera Princess");
        SetStarMapPositions();
    }

    private void InstantiateStarMapObjects()
    {
        foreach (KeyValuePair<string, StarMapGroupNode> group in CurrentStarMap.StarMapNodes)
        {
            group.Value.StarObject = Instantiate(_NodePrefab, _NodeParent);
            // Zeroed so each new object starts on its parent.
            group.Value.StarObject.transform.localPosition = Vector3.zero;

            foreach (StarMapMemberNode member in group.Value.MemberNodes)
            {
                member.StarObject = Instantiate(_NodePrefab, group.Value.StarObject.transform);
                member.StarObject.transform.localPosition = Vector3.zero;

                foreach (StarMapCategoryNode category in member.CategoryNodes)
                {
                    category.StarObject = Instantiate(_NodePrefab, member.StarObject.transform);
                    category.StarObject.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    private void InitialiseStarMapObjects()
    {
        foreach (KeyValuePair<string, StarMapGroupNode> group in CurrentStarMap.StarMapNodes)
        {
            // Parents are initialised before their children.
            group.Value.Initialise();

            foreach (StarMapMemberNode member in group.Value.MemberNodes)
            {
                member.Initialise();

                foreach (StarMapCategoryNode category in member.CategoryNodes)
                {
                    category.Initialise();
                }
            }
        }
    }

    private void SetCurrentGroup(string groupName)
    {
        mLastGroup = mCurrentGroup;
        mCurrentGroup = groupName;
    }

    private void SetStarMapPositions()
    {
        // The group is placed before its children because their layout starts from its position.
        SetCurrentGroupNodePosition();

        SetGroupNodeChildrenPositionAndRotation(mCurrentGroup);
    }

    private void SetCurrentGroupNodePosition()
    {
        // The distance is the group's Size times the canvas scale, e.g. Size 100 at scale 0.01 is
        // 1 world unit.
        CurrentStarMap.StarMapNodes[mCurrentGroup].SetPosition(_StarMapRoot.position + _StarMapRoot.up * CurrentStarMap.StarMapNodes[mCurrentGroup].Size * _StarMapCanvas.transform.localScale.x);
    }

    private void SetGroupNodeChildrenPositionAndRotation(string group)
    {
        // Set members positions
        CurrentStarMap.StarMapNodes[group].SetMembersPositionAndRotation();

        //Set members categories positions
        CurrentStarMap.StarMapNodes[group].SetMembersCategoriesPositionAndRotation();
    }
}
