/// <summary>
/// How AutoLinkHierarchyObject finds an array of children.
/// </summary>
public enum FindArrayChildType
{
}
