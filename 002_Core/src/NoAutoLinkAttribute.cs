/*
 * Marker attribute with no data, allowed once per field.
 */
using System;

/// <summary>
/// 避免自动绑定某个类成员，用[NoAutoLink]标记
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class NoAutoLinkAttribute : Attribute
{
    public NoAutoLinkAttribute()
    {
    }
}
