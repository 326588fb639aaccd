/// <summary>
/// 自动文件：游戏逻辑类泛型基类
/// 
/// </summary>
public abstract class GameCtrl<T> where T : class, new()
{
    protected bool m_IsInited;

    private static T instance;
    public static T Instance
    {
        get
        {
            if (null == instance)
            {
                // Creates the shared object on first access through T's parameterless constructor;
                // every later call returns that same object.
                instance = new T();
            }
            return instance;
        }
    }
    public abstract void Init();
    public abstract void Register();
    public abstract void UnRegister();
    protected GameCtrl()
    {

    }

}
