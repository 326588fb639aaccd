/*
 * Marker attribute with no data, allowed once per class.
 */
using System;

/// <summary>
/// 自动绑定脚本的变量类型，用[AutoLinkScript]标记
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
public sealed class AutoLinkScriptAttribute : Attribute
{
    public AutoLinkScriptAttribute()
    {
    }
}
