/*
 * Lazily creates one shared instance of T per generic type with Activator, calls its Init once,
 * and marks the type as initialized.
 */
using UnityEngine;

public abstract class BaseManager<T> 
    where T : IManager
{
	protected BaseManager()
	{
	}

	static private T instance = default(T);
    protected static bool m_sbInited = false;
	static public T Instance()
	{
        if (BaseManager<T>.instance == null)
        {
            instance = System.Activator.CreateInstance<T>();
            instance.Init();

            m_sbInited = true;
        }

		return instance;
	}

	public void Reset()
	{
	}

	public void Clear()
	{
	}
}
