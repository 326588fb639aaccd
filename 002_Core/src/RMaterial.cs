/*
 * Synchronously loads Material assets via AssetBundleRef and memoizes them by full name in a
 * static dictionary. LoadByRoot uses the fixed "Materials" folder and the path overload builds the
 * name; both end in Load(fullname).
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 材质加载类
/// </summary>
public class RMaterial : ResourcePath {

    /// <summary>
    /// 材质目录（指定）
    /// </summary>
    public static readonly string kMaterialPath = "Materials";

    public static Material LoadByRoot(string name)
	{
        string fullname = ResourcePath.Fullname(kMaterialPath, name);

		return Load(fullname);
	}

	public static Material Load(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name);

		return Load(fullname);
	}
	
	public static Material Load(string fullname)
	{
		if (string.IsNullOrEmpty (fullname)) {
			return null;
		}
		
        if (materialDict.ContainsKey(fullname))
		{
            return materialDict[fullname];
		}
		
        Material material = AssetBundleRef.LoadAsset<Material>(fullname);
        // Null results are cached as well, so a missing material logs its error only on the first
        // request.
        materialDict.Add(fullname, material);
		if(material == null){
			Print.LogError("load material failure! fullname = " + fullname);
		}
        return material;
	}
	
	public static void Unload(string path, string name)
	{
        string fullname = ResourcePath.Fullname(path, name);

        Unload(fullname);
	}
	
    public static void Unload(string fullname)
    {
        // Only the dictionary reference is removed here, and the next Load goes back to
        // AssetBundleRef.
        if (materialDict.ContainsKey(fullname))
        {
            materialDict.Remove(fullname);
        }
	}
	
	/// <summary>
	/// 释放缓存
	/// </summary>
	public static void UnloadAll()
	{
        materialDict.Clear();
	}
	
	/// <summary>
	/// 材质dictionary
	/// </summary>
    static Dictionary<string, Material> materialDict = new Dictionary<string, Material>();
}
