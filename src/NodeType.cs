/// <summary>
/// Node kinds; NotDefined is zero, so a default NodeType is NotDefined.
/// </summary>
public enum NodeType
{
    NotDefined,
    Realm,
    Bio,
    Marketing,
    Storybook
}
