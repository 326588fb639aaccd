/*
 * Static helpers find components in a Unity hierarchy, either by object name or by a
 * slash-separated child path. Several of them add the requested component when the matching object
 * lacks it. Name lookups go through FindByName on a GameObject, which checks the root first and
 * then every descendant, inactive ones included. FindInNode and FindAllInNode first find a node
 * that way and then collect components under it. Path lookups use Transform.FindChild relative to
 * the given root, and no state is kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Find component by path name
/// examples:
///     1. FindByPath[Transform]("SessionUI/PageFrame/TimeLabel"); find node is name ("SessionUI") contain component let gameObject has it
///        from parent to child the next node is in children
///     2. FindInNode[Transform]("OptionName"); find node is name("OptionName") contain component get component,
///        else "OptionName" gameObject in children to find 
/// </summary>
public class ComponentFinder
{
    /// <summary>
    /// Wrapper that swaps the argument order and calls the GameObject-first overload.
    /// </summary>
    public static T FindByName<T>(string name, GameObject go) where T : Component
    {
        return FindByName<T>(go, name);
    }

    public static T FindByName<T>(string name, Transform transform) where T : Component
    {
        return FindByName<T>(transform, name);
    }

    /// <summary>
    /// Checks the root first: a T on a root whose name matches is returned, and a matching root
    /// without T gets one added. Otherwise the first descendant named name, in
    /// GetComponentsInChildren order, is used and gets T added if it has none, so this call can
    /// change the scene. A null go or no match gives null.
    /// </summary>
    public static T FindByName<T>(GameObject go, string name) where T : Component
    {
        if (null != go)
        {
            T component = go.GetComponent<T>();
            if (component && component.name.Equals(name))
            {
                return component;
            }
            // Reached only when the root has no T; a root that has a T but a different name moves
            // the search on to its descendants.
            if (null == component && go.name.Equals(name))
            {
                return go.AddComponent<T>();
            }
            // The array holds the root itself plus inactive objects, but the root cannot match
            // here because its name was already handled above.
            Transform[] children = go.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in children)
            {
                if (child.name.Equals(name))
                {
                    component = child.GetComponent<T>();
                    if (null == component)
                    {
                        component = child.gameObject.AddComponent<T>();
                    }
                    return component;
                }
            }
        }                    
        
        return null;
    }
    
    public static T FindByName<T>(Transform transform, string name) where T : Component
    {
        if (null != transform)
        {
            return FindByName<T>(transform.gameObject, name);            
        }

        return null;
    }

    /// <summary>
    /// The node is looked up as a Transform, which every GameObject has, so this lookup never adds
    /// a component. The node's own T wins; otherwise the first T beneath it, inactive included, is
    /// returned.
    /// </summary>
    public static T FindInNode<T>(Transform obj, string nodeName) where T : Component
    {
        Transform node = FindByName<Transform>(obj, nodeName);
        if(null == node)
        {
            return null;
        }
        T component = node.GetComponent<T>();
        if(null != component)
        {
            return component;
        }
        T[] components = node.GetComponentsInChildren<T>(true);
        if(null != components && components.Length > 0)
        {
            return components[0];
        }
        return null;        
    }
    
    public static T FindInNode<T>(GameObject obj, string nodeName) where T : Component
    {
        return FindInNode<T>(obj.transform, nodeName);
    }

    /// <summary>
    /// Collects the node's own T first, then every other T in its subtree, inactive included. An
    /// unknown node gives an empty list, not null.
    /// </summary>
    public static List<T> FindAllInNode<T>(Transform obj, string nodeName) where T : Component
    {
        List<T> result = new List<T>();
        Transform node = FindByName<Transform>(obj, nodeName);
        if (null == node)
        {
            return result;
        }
        T component = node.GetComponent<T>();
        if (null != component)
        {
            result.Add(component);
        }
        // The array includes the node itself, so the component added above is skipped here.
        T[] components = node.GetComponentsInChildren<T>(true);
        if (null != components && components.Length > 0)
        {
            result.AddRange(System.Array.FindAll(components, item => item != component));
        }
        return result;
    }
    
    /// <summary>
    /// Matches the name of the object that holds the component, searching the root and all
    /// descendants, inactive included; no component is ever added.
    /// </summary>
    public static T FindInChildren<T>(GameObject obj, string name) where T : Component
    {
        T[] components = obj.GetComponentsInChildren<T>(true);        
        foreach (T com in components)
        {
            if(com.name.Equals(name))
            {
                return com;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the layer on obj and on every descendant, inactive ones included.
    /// </summary>
    public static void ChangeObjLayer(GameObject obj, int layer)
    {
        Transform root = obj.GetComponent<Transform>();
        root.gameObject.layer = layer;
        Transform[] transforms = obj.GetComponentsInChildren<Transform>(true);

        foreach (Transform trans in transforms)
        {
            trans.gameObject.layer = layer;
        }
    }

    // find parents
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        // Starts at the parent, so a T on trans itself is ignored; returns the nearest ancestor's
        // T, or null once the root is passed.
        for (Transform t = trans.parent; t != null; t = t.parent)
        {
            T result = t.GetComponent<T>();
            if(result != null)
            {
                return result;
            }
        }
        return null;
    }

    // Find By Path is use path to find child
    public static T FindByPath<T>(string path, GameObject go) where T : Component
    {
        if (null != go)
        {
            return FindByPath<T>(path, go.transform);
        }

        return null;
    }

    /// <summary>
    /// path is relative to transform with '/' between levels, for example "PageFrame/TimeLabel"; a
    /// found object that lacks T gets one added.
    /// </summary>
    public static T FindByPath<T>(string path, Transform transform) where T : Component
    {
        if (null != transform)
        {
            Transform t = transform.FindChild(path);
            if (null != t)
            {
                T com = t.GetComponent<T>();
                if (null == com)
                {
                    com = t.gameObject.AddComponent<T>();
                }

                return com;
            }
        }

        return null;
    }

    public static GameObject FindObjectByPath(string path, GameObject go)
    {
        if (null != go)
        {
            return FindObjectByPath(path, go.transform);
        }

        return null;
    }

    /// <summary>
    /// Same path lookup as FindByPath, but returns the GameObject without touching components.
    /// </summary>
    public static GameObject FindObjectByPath(string path, Transform transform)
    {
        if (null != transform)
        {
            Transform t = transform.FindChild(path);
            if (null != t)
            {
                return t.gameObject;
            }
        }

        return null;
    }
}
