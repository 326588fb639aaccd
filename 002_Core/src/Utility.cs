/*
 * Static helpers with no shared state. They build platform-dependent path and SQLite prefixes,
 * instantiate prefabs under a parent with a reset local transform, and search hierarchies
 * depth-first by name or component. They also read an attribute off an enum member, convert screen
 * points to world points and make weighted random picks from delimited config strings;
 * RandomAnimOrEmo reuses the index RandomByTheWeight picks.
 */
using System;
using UnityEngine;


public static class Utility
{
    public static string GetInterPath()
    {
        string path = string.Empty;
         // Builds a jar: URL into the assets folder of the archive at Application.dataPath, ending
         // in a slash so a relative asset path can be appended.
         path = "jar:file://" + Application.dataPath + "!/assets/";
        return path;
    }
    /// <summary>
    /// 返回外部资源另存路径
    /// </summary>
    /// <returns></returns>
    public static string GetExterPath()
    {
        return Application.persistentDataPath + "/";
    }

    /// <summary>
    /// 返回获取数据文件SQLite的路径
    /// </summary>
    /// <returns></returns>
    public static string GetSqlitePath()
    {
        string path = string.Empty;
        // Returns only a prefix ending in a slash, with no file name. Windows reads from
        // StreamingAssets and other platforms from the persistent data path; only Android uses the
        // URI=file: form.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            path = "data source=" + Application.dataPath + "/StreamingAssets/";
            
        }
        else if ( Application.platform == RuntimePlatform.Android)
        {
            path = "URI=file:" + Application.persistentDataPath + "/";
        }
        else
        {
            path = "data source=" + Application.persistentDataPath + "/";
        }
         
        
        return path;
    }

    /// <summary>
    /// 获取外部资源文件夹
    /// </summary>
    /// <returns></returns>
    public static string GetDir(string url)
    {
        // Drops a fixed count of leading characters: 8 on Windows, 12 on Android, 7 elsewhere. A
        // shorter url makes Substring throw ArgumentOutOfRangeException.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return  url.Substring(8);
        }
        else if ( Application.platform == RuntimePlatform.Android)
        {
            return url.Substring(12);
        }
        else
        {
            return url.Substring(7);
        }
    }
    /// <summary>
    /// 创建GameObject并加载指定父类
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="parent">指定父类</param>
    /// <returns></returns>
    public static GameObject Create(UnityEngine.Object obj, GameObject parent)
    {
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        // Copying the name drops the "(Clone)" suffix Instantiate adds, so name-based searches
        // such as FindChildGameObject still match.
        go.name = obj.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        // Assigning transform.parent keeps the world pose, so the locals are reset afterwards to
        // place the clone at the parent's origin with unit scale. Resetting before parenting would
        // leave it at the world origin.
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static GameObject Create<T>(UnityEngine.Object obj, GameObject parent) where T : Component
    {
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        go.name = obj.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        // After the shared setup, makes sure the clone's root carries a T, reusing one already on
        // the prefab.
        GetOrAddComponent<T>(go);
        return go;
    }

    /// <summary>
    /// 得到组件的引用
    /// </summary>
    /// <typeparam name="T">组件类型</typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T GetOrAddComponent<T>(GameObject go) where T : Component
    {
        T t = go.GetComponent<T>();
        if (t == null)
            t = go.AddComponent<T>();
        return t;
    }
    //查找子对象
    public static GameObject FindChildGameObject(GameObject parent, string childName)
    {
        if (parent == null)
            return null;

        // Pre-order depth-first: the node is tested before its children, children go in index
        // order, the first match wins, and null means none.
        if (parent.name == childName)
            return parent;

        GameObject found = null;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            found = Utility.FindChildGameObject(child, childName);

            if (found != null)
                break;
        }
        return found;
    }

    public static T FindChildGameObject<T>(GameObject parent, string childName) where T : Component
    {
        if (parent == null)
            return null;

        // A name match ends this branch even without a T: GetComponent returns null, the node's
        // children are skipped, and the caller's loop moves on to the next sibling.
        if (parent.name == childName)
            return parent.GetComponent<T>();

        T found = null;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            found = Utility.FindChildGameObject<T>(child, childName);

            if (found != null)
                break;
        }
        return found;
    }
    //从一个父节点遍历寻找到第一个含有某个组件的GameObject
    public static T FindChildGameObject<T>(GameObject parent) where T : Component
    {
        if (parent == null)
            return null;
        T found = null;
        // Tests parent before descending, so a component on parent itself wins over any child's.
        found = parent.GetComponent<T>();
        if (found != null)
            return found;
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            found = Utility.FindChildGameObject<T>(child);

            if (found != null)
                break;
        }
        return found;
    }

    /// <summary>
    /// 获取枚举项其上的特性
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="value"></param>
    /// <returns></returns>
    public static T GetEnumAttribute<T>(this Enum value) where T : Attribute
    {
        var type = value.GetType();
        var name = Enum.GetName(type, value);
        // GetName returns null for a value that is not a defined member, such as combined flags or
        // a cast integer.
        if (name == null)
            return null;

        var field = type.GetField(name);
        return Attribute.GetCustomAttribute(field, typeof(T)) as T;
    }

    /// <summary>
    /// 屏幕坐标转世界坐标
    /// </summary>
    /// <param name="camera"></param>
    /// <param name="mousePosition"></param>
    /// <param name="offset">相机相对物体的距离</param>
    /// <returns></returns>
    public static Vector3 ScreenToWorldPoint(Camera camera, Vector3 mousePosition, float offset)
    {
        Vector3 screenPoint = mousePosition;
        // z is the distance in front of the camera: with nearClipPlane 0.3 and offset 10 the point
        // lies 10.3 units out.
        screenPoint.z = camera.nearClipPlane + offset;
        return camera.ScreenToWorldPoint(screenPoint);
    }

    //根据配置文件中的百分比转换为权重序号的比较
    public static int RandomByTheWeight(string percentStr, string paramStr, char split)
    {
        string[] percentArray = percentStr.Split(split);
        string[] paramarray = paramStr.Split(split);
        // Weights and values must pair one to one; on a mismatch -1 is returned and nothing is
        // drawn.
        if (percentArray.Length != paramarray.Length || percentArray.Length == 0)
        {
            Debug.Log("data erro!!!!!!!!!!!");
            return -1;
        }
        //判断是否存在所有权重全部相等的情况
        bool isAllSamePercent = true;
        string first = percentArray[0];
        for (int i = 1; i < percentArray.Length; i++)
        {
            if (!first.Equals(percentArray[i]))
            {
                isAllSamePercent = false;
                break;
            }
        }
        if (isAllSamePercent)
        {
            return UnityEngine.Random.Range(0, percentArray.Length);
        }

        //生成权重数组
        int[] noramlizePercent = new int[percentArray.Length];
        int roll = 0;
        int sum = 0;
        int runningSum = 0;
        for (int i = 0; i < noramlizePercent.Length; i++)
        {
            // int.Parse throws FormatException on a non-numeric weight. Weights need not total
            // 100, because roll is drawn against their sum.
            noramlizePercent[i] = int.Parse(percentArray[i]);
            sum += noramlizePercent[i];
        }
        // A roll in 0..sum-1 lands in an entry's share: weights "30,70" give index 0 for rolls
        // 0..29 and index 1 for rolls 30..99.
        roll = UnityEngine.Random.Range(0, sum);
        int index = 0;
        for (int i = 0; i < noramlizePercent.Length; i++)
        {
            runningSum += noramlizePercent[i];
            if (roll < runningSum)
            {
                index = i;
                break;
            }
        }
        return index;
    }

    //解析动作或者表情，读取配置文件数据
    public static int RandomAnimOrEmo(string percentValues, string valueStr, char split)
    {
        int itemIndex = RandomByTheWeight(percentValues, valueStr, split);
        int id = 0;
        if (itemIndex != -1)
        {

            // Splits valueStr again with the same separator, so the chosen index picks the
            // matching value: weights "30,70" with values "5,8" give 8 for rolls of 30 or more.
            if (int.TryParse(valueStr.Split(split)[itemIndex], out id))
            {
                return id;
            }
            Debug.Log("data erro!!!!!!!!!!!");
            return -1;
        }
        Debug.Log("data erro!!!!!!!!!!!");
        return -1;
    }
}
