/*
 * Plain holder for a build number string, with no behaviour.
 */
using UnityEngine;

public class BuildVersion
{
    public string BuildNumber;
}
