/*
 * Generic base that gives each panel type one shared instance. Instance returns the cached
 * instance. Failing that, it uses an existing object of type T found in the scene, or a new one
 * from PanelFactory. Awake initializes the panel and registers the first awakened object as the
 * instance, naming it after its type. OnDestroy and OnApplicationQuit clear the reference, so the
 * next Instance call looks up or creates a new one.
 */
using System;
using UnityEngine;

public abstract class SingletonPanel<T> : BasePanel, IApplicationQuit where T : SingletonPanel<T>
{
    protected static T instance = null;

    protected SingletonPanel()
    {
    }

    public static bool InstanceExist()
    {
        return instance != null;
    }

    /// <summary>
    /// 无警告
    /// </summary>
    public static T Instance()
    {
        if (instance == null)
        {
            Type _Type = typeof(T);
            instance = GameObject.FindObjectOfType(_Type) as T;
            if (instance == null)
            {
                instance = PanelFactory.Generate<T>();
            }
        }
        return instance;
    }

    public static bool IsExist
    {
        get { return instance != null; }
    }

    private void Awake()
    {
        if (Uninitialized) Initialize();

        // A second object of the same type still initializes, but it does not replace the
        // registered instance.
        if (instance == null)
        {
            instance = this as T;
            instance.name = this.GetType().Name;
        }
    }

    public override void OnDestroy()
    {
        // Subclasses release their own state in Clear before the instance reference is dropped.
        Clear();
        instance = null;
        base.OnDestroy();
    }

    public void OnApplicationQuit()
    {
        if (instance != null)
        {
            RPrefab.Delete(instance.gameObject);
            instance = null;
        }
    }

    protected virtual void Clear()
    { }
}
