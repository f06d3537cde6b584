using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// This class handles reading tracing patterns
/// </summary>
public class GestureGamePatternDataHandler : MonoBehaviour
{
    public GestureGamePatternContainer GestureGamePatterns;

    const string mPath = "XML/GestureGamePatterns";

    /// <summary>
    /// Load the tracing patterns
    /// </summary>
    public void Load()
    {
        // The path is relative and has no extension; the container is replaced completely on every
        // load.
        GestureGamePatterns = SerializationResources.ReadFileFromXML<GestureGamePatternContainer>(mPath);
    }
}
