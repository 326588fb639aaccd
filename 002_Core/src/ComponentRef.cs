/*
 * Adds a component to go by type name using Type.GetType. For a name without assembly
 * qualification, that lookup finds only types in the calling assembly or mscorlib. An unresolved
 * name or failed add logs the name and returns null.
 */
using System;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;


public class ComponentRef
{
    /// <summary>
    /// 获取 组件
    /// </summary>
    public static Component AddComponent(GameObject go, string componentName)
    {
        Component _component = null;
        System.Type _type = System.Type.GetType(componentName);
        //在actor,UI引用效果,代码中有放代码进去
        if (_type == null)
        {
            _type = System.Type.GetType(componentName);
        }
        if (_type != null)
        {
            _component = go.AddComponent(_type);
        }

        if (_component == null)
        {
            Print.LogError("componentName = " + componentName);
        }

        return _component;
    }
}
