/*
 * Lazily supplies one instance per component type T. Instance() reuses an object already in the
 * scene or creates a GameObject named after T. Awake, OnDestroy and quit handling keep the shared
 * static field in step with that object.
 */
using UnityEngine;

public abstract class SingletonMono<T> : MonoBehaviour, IApplicationQuit where T : SingletonMono<T>
{

	#region Instance

	protected static T instance = null;

	protected SingletonMono() { }

	public static bool InstanceExist()
	{
		return instance != null;
	}

	public static T Instance()
	{
		if (instance == null) 
		{
			System.Type _template = typeof(T);
			instance = (T)FindObjectOfType(_template);
			if (instance == null)
			{
				instance = new GameObject(_template.Name, _template).GetComponent<T>();
			}
			instance.Init ();
			instance.name = _template.Name;
		}
		return instance;
	}

	protected virtual void Init()
	{
		if (instance == null) {
			instance = this as T;
			instance.name = GetType().Name;
		}
	}

	#endregion

	public virtual void Reset() { }

	public virtual void Clear() { }

	#region 挂接事件.

	void Awake()
	{
		Init();
	}

	void OnDestroy()
	{
		StopAllCoroutines();

		// Clearing the field lets the next Instance() call find or create a fresh object.
		instance = null;
	}

	public virtual void OnApplicationQuit()
	{
		if(instance != null)
		{
			RPrefab.Delete(instance.gameObject);
			instance = null;
		}
	}

	#endregion

}
