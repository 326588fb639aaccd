/*
 * Field attribute holding link settings: an object name, an array child-finding mode, start and
 * end numbers defaulting to 1, and an IsComprehensive flag.
 */
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class AutoLinkHierarchyObjectAttribute : Attribute
{
    public AutoLinkHierarchyObjectAttribute()
    {

    }
    public AutoLinkHierarchyObjectAttribute(string name)
    {
        LinkObjectName = name;
    }
    public AutoLinkHierarchyObjectAttribute(string linkObjectName, FindArrayChildType type, int startNum, int endNum)
    {
        LinkObjectName = linkObjectName;
        FindArrayChildType = type;
        OrderAllNameStartNum = startNum;
        OrderAllNameEndNum = endNum;
    }

    //名字除去前后字符的方式匹配
    public string LinkObjectName = null;
    /// <summary>
    /// No constructor sets this, so it is only set by a named argument.
    /// </summary>
    public bool IsComprehensive = false;
    public FindArrayChildType FindArrayChildType;
    public int OrderAllNameStartNum = 1;
    public int OrderAllNameEndNum = 1;
}
