/*
 * Field attribute holding prefab-link settings: one name, a list of names, or a name with a
 * numbered range and mode. The name-array constructor sets the mode to Names, and the numbers
 * default to 1.
 */
using System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class AutoLinkPrefabAttribute : Attribute
{
    public AutoLinkPrefabAttribute()
    {
    }
    public AutoLinkPrefabAttribute(string linkObjectName)
    {
        LinkObjectName = linkObjectName;
    }
    public AutoLinkPrefabAttribute(string[] linkObjectNames)
    {
        LinkObjectNames = linkObjectNames;
        FindPrefabArrayChildType = FindPrefabArrayChildType.Names;
    }

    public AutoLinkPrefabAttribute(string linkObjectName, FindPrefabArrayChildType findChildType, int startNum, int endNum)
    {
        LinkObjectName = linkObjectName;
        FindPrefabArrayChildType = findChildType;
        OrderAllNameStartNum = startNum;
        OrderAllNameEndNum = endNum;
    }

    //名字除去前后字符的方式匹配
    public string LinkObjectName = null;
    public string[] LinkObjectNames = null;
    public FindPrefabArrayChildType FindPrefabArrayChildType;
    public int OrderAllNameStartNum = 1;
    public int OrderAllNameEndNum = 1;
}
