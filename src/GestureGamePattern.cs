using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class GestureGamePattern
{
    /// <summary>
    /// Name is read from an XML attribute; the other fields are read from elements.
    /// </summary>
    [XmlAttribute("name")]   
    public string Name;
    public bool IsLooping;

    [XmlArray("PatternPoints"), XmlArrayItem("PatternPoint")]
    public List<Vector3> PatternPoints;
}

[XmlRoot("GestureGamePatterns")]
public class GestureGamePatternContainer
{
    [XmlArray("Patterns"), XmlArrayItem("Pattern")]
    public List<GestureGamePattern> Patterns;

    /// <summary>
    /// Get a pattern by looking up the name
    /// </summary>
    public GestureGamePattern GetPattern(string name)
    {
        // The first pattern whose name matches wins when names are repeated; null is returned when
        // none matches.
        foreach(var p in Patterns)
        {
            if(p.Name == name)
            {
                return p;
            }
        }

        return null;
    }

    /// <summary>
    /// Gets a pattern by index, will return null if out of range
    /// </summary>
    public GestureGamePattern GetPattern(int index)
    {
        if(index > -1 && index < Patterns.Count )
        {
            return Patterns[index];
        }

        return null;
    }
}
