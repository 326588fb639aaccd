/*
 * Null-tolerant helpers for GameObjects, Components, Transforms and MonoBehaviours. Overloads for
 * the different target types forward to a shared version that does the work, and each forwarding
 * overload returns null or does nothing for a null target. GetComponent is get-or-add: it adds the
 * component when none exists, and its child overloads locate the child by name through FindChild.
 * SetActive and SetEnable write only when the state differs. Delete hands destruction to
 * RPrefab.Delete and logs any exception instead of letting it escape.
 */
using System;
using UnityEngine;


/// <summary>
/// MonoBehaviour 引用 
/// </summary>
public class BehaviourRef
{
    /// <summary>
    /// MonoBehaviour 获取 组件
    /// </summary>
    public static T GetComponent<T>(MonoBehaviour behaviour) where T : Component
    {
        if (behaviour != null)
        {
            return GetComponent<T>(behaviour.gameObject);
        }
        return default(T);
    }

    /// <summary>
    /// GameObject 获取 组件
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        if (go != null)
        {
            // Get-or-add: a missing component is added, so callers get a component back even when
            // the object had none.
            T _component = go.GetComponent<T>();
            if (_component == null)
            {
                _component = go.AddComponent<T>();
            }
            return _component;
        }
        return default(T);
    }

    /// <summary>
    /// Transform 获取 组件
    /// </summary>
    public static T GetComponent<T>(Transform transform) where T : Component
    {
        if (transform != null)
        {
            return GetComponent<T>(transform.gameObject);
        }
        return default(T);
    }

    /// <summary>
    /// MonoBehaviour 获取 子级的 组件
    /// </summary>
    public static T GetComponent<T>(MonoBehaviour behaviour, string childName) where T : Component
    {
        if (behaviour != null)
        {
            return GetComponent<T>(behaviour.transform, childName);
        }
        return default(T);
    }

    /// <summary>
    /// GameObject 获取 子级的 组件
    /// </summary>
    public static T GetComponent<T>(GameObject gameObject, string childName) where T : Component
    {
        if (gameObject != null)
        {
            return GetComponent<T>(gameObject.transform, childName);
        }
        return default(T);
    }

    /// <summary>
    /// Transform 获取 子级的 组件
    /// </summary>
    public static T GetComponent<T>(Transform transform, string childName) where T : Component
    {
        if (transform != null)
        {
            // FindChild searches the transform itself and every descendant, inactive ones
            // included, and returns the first name match.
            Transform _transform = FindChild(transform, childName);
            if (_transform != null)
            {
                T _component = _transform.gameObject.GetComponent<T>();
                if (_component == null)
                {
                    return _transform.gameObject.AddComponent<T>();
                }
                else
                {
                    return _component;
                }
            }

            // Reached only when no match exists; the missing child name is logged and null
            // returned.
            Print.LogError("the transform[" + transform.name + "] does not contains child[" + childName + "]");
        }
        return default(T);
    }

    /// <summary>
    /// MonoBehaviour 设置激活
    /// </summary>
    public static void SetActive(MonoBehaviour behaviour, bool active)
    {
        if (behaviour != null)
        {
            SetActive(behaviour.gameObject, active);
        }
    }

    /// <summary>
    /// Component 设置激活
    /// </summary>
    public static void SetActive(Component component, bool active)
    {
        if (component != null)
        {
            SetActive(component.gameObject, active);
        }
    }

    /// <summary>
    /// GameObject 设置激活
    /// </summary>
    public static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            // activeSelf is the object's own flag, so a child of an inactive parent counts as
            // already set when its own flag matches.
            if (go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Transform 设置 激活
    /// </summary>
    public static void SetActive(Transform transform, bool active)
    {
        if (transform != null)
        {
            SetActive(transform.gameObject, active);
        }
    }

    /// <summary>
    /// MonoBehaviour 设置组件可执行
    /// </summary>
    public static void SetEnable(MonoBehaviour behaviour, bool enable)
    {
        if (behaviour != null)
        {
            if (behaviour.enabled != enable)
            {
                behaviour.enabled = enable;
            }
        }
    }

    /// <summary>
    /// MonoBehaviour 设置可见
    /// </summary>
    public static void SetVisible(MonoBehaviour behaviour, bool visible)
    {
        if (behaviour != null)
        {
            SetVisible(behaviour.transform, visible);
        }
    }

    /// <summary>
    /// GameObject 设置可见
    /// </summary>
    public static void SetVisible(GameObject go, bool visible)
    {
        if (go != null)
        {
            SetVisible(go.transform, visible);
        }
    }

    /// <summary>
    /// Transform 设置可见
    /// </summary>
    public static void SetVisible(Transform transform, bool visible)
    {
        // The transform is passed to RendererRef.SetEnable as is, with no null check here.
        RendererRef.SetEnable(transform, visible);
    }

    /// <summary>
    /// 设置 父级
    /// </summary>
    public static void SetParent(MonoBehaviour behaviour, Transform parent, bool origin)
    {
        if (behaviour != null)
        {
            SetParent(behaviour.transform, parent, origin);
        }
    }

    /// <summary>
    /// 设置 父级
    /// </summary>
    public static void SetParent(GameObject go, Transform parent, bool origin)
    {
        if (go != null)
        {
            SetParent(go.transform, parent, origin);
        }
    }

    /// <summary>
    /// 设置 父级
    /// </summary>
    public static void SetParent(Transform transform, Transform parent, bool origin)
    {
        if (transform != null)
        {
            // The one-argument SetParent keeps the world position, rotation and scale. origin then
            // resets the local values so the object sits at the parent's origin with unit scale.
            transform.SetParent(parent);
            if (origin)
            {
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// 获取 子对象
    /// </summary>
    public static Transform FindChild(MonoBehaviour behaviour, string childName)
    {
        if (behaviour != null)
        {
            return FindChild(behaviour.transform, childName);
        }
        return null;
    }

    /// <summary>
    /// 获取 子对象
    /// </summary>
    public static Transform FindChild(GameObject go, string childName)
    {
        if (go != null)
        {
            return FindChild(go.transform, childName);
        }
        return null;
    }

    /// <summary>
    /// 获取 子对象
    /// </summary>
    public static Transform FindChild(Transform transform, string childName)
    {
        // A null or empty childName returns null without searching.
        if (transform == null || string.IsNullOrEmpty(childName))
        {
            return null;
        }

        // The result includes this transform and inactive descendants. With duplicate names, the
        // first one in traversal order wins.
        Transform[] _transforms = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform _transform in _transforms)
        {
            if (_transform.name == childName)
            {
                return _transform;
            }
        }
        return null;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public static void Delete(MonoBehaviour behaviour, bool deleteGameObject)
    {
        if (behaviour != null)
        {
			try
			{
				// deleteGameObject chooses between deleting the whole GameObject and deleting only
				// this component.
				if (deleteGameObject)
				{
					//自定义销毁方法
					RPrefab.Delete(behaviour.gameObject);
				}
				else
				{
					//自定义销毁方法
					RPrefab.Delete(behaviour);
				}
			}
			catch (Exception e)
			{
				// The object's name is logged ahead of the exception so the failing object can be
				// found; the exception is not rethrown.
				Print.LogError(behaviour.name);
				Print.LogException(e);
			}
        }
    }
}
