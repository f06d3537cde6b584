/*
 * Holds the star map as group nodes keyed by group name.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarMap
{
    public Dictionary<string, StarMapGroupNode> StarMapNodes = new Dictionary<string, StarMapGroupNode>();
}
