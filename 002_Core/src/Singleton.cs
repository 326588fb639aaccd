/*
 * Two lazily created single-instance accessors. The plain one builds T with new T() on the first
 * GetInstance call. The MonoBehaviour one, on first Instance access, adopts an instance already in
 * the scene or creates its own GameObject.
 */
using UnityEngine;

// 通用类单例 
public class Singleton<T> where T : new()
{
	protected static T sInstance = default(T);
	
    public Singleton()
    {
    }
    public static T GetInstance()
    {
		if(sInstance == null)
		{
            sInstance = new T();
		}
        return sInstance;
    }
}

// Mono类单例
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{		
    private static volatile T instance;	
	private static object syncRoot = new Object();


	public static T Instance 
	{		        
		get 
		{			
			if (instance == null) 
			{				
				lock (syncRoot) 
				{					
					if (instance == null) 
					{						
						T[] instances = (T[])FindObjectsOfType(typeof(T));					
						// 处理找到多个实例情况
						if (instances != null && instances.Length > 0) 
						{
							// Every copy after the first one found is destroyed. An adopted scene
							// object is not passed to DontDestroyOnLoad; only an object created
							// below is.
							for (int i = 1; i < instances.Length; i++) 
							{								
								DestroyImmediate(instances[i].gameObject);
							} 
							instance = instances[0];
							return instance;						
						}					
						// 自动创建GameObject
						GameObject obj = new GameObject ();					
						obj.name = typeof(T).Name;					
						instance = obj.AddComponent<T>();					
						// 切换场景也不销毁
						DontDestroyOnLoad(obj);														
                    }			
                }			
            }						
            return instance;					
        }			
    }	
}
