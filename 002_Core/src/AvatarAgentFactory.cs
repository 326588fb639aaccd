/*
 * Loads character prefabs by model id under a parent and hands back their initiated AvatarAgent
 * component. The synchronous path returns the agent directly, and the asynchronous path delivers
 * it through a callback. On a failed load both paths log an error and yield null. Part models come
 * from the player path instead and are attached under an existing avatar object. The async part
 * loader first clears skinned-mesh parts off that object, loads the new part without a parent,
 * then parents it under the object. The part loader calls its callback on every outcome, including
 * failure.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic;

public class AvatarAgentFactory 
{ 
    public static string GetFullname(string modelId) 
    { 
        // Character prefabs are resolved under ResourcePath.kCharacter, while the part methods use
        // kPlayerPath.
        return ResourcePath.Fullname(ResourcePath.kCharacter, modelId); 
    }
    /// <summary> 
    /// 创建对应形象模型 
    /// </summary> 
    /// <param name="parent">父对象</param> 
    /// <returns></returns> 
    public static AvatarAgent Generate(string modelId, Transform parent) 
    { 
        string path = GetFullname(modelId); 
        GameObject avatarObj = RPrefab.Generate(path, parent); 
        AvatarAgent mAvatarAgent = null;
        
        if (avatarObj != null) 
        { 
            // The instance takes the last segment of the model id as its name, as returned by
            // PathHelper.GetLastName.
            avatarObj.name = PathHelper.GetLastName(modelId); 
            // Zeroing the local position and rotation puts the model exactly at the parent's
            // origin, facing the parent's forward.
            avatarObj.transform.localPosition = Vector3.zero; 
            avatarObj.transform.localRotation = Quaternion.identity; 
            mAvatarAgent = BehaviourRef.GetComponent<AvatarAgent>(avatarObj); 
            // The agent is initiated before it is returned, so callers receive a ready agent.
            mAvatarAgent.Initiate(); 
        } 
        else 
        { 
            Print.LogError("load modelId (" + modelId + ") failure! "); 
        } 
        // This is null when the prefab failed to load, after the error has been logged.
        return mAvatarAgent; 
    }

    /// <summary> 
    /// 外观同步，指定部位 
    /// </summary> 
    /// <param name="go"></param> 
    /// <param name="modelId"></param> 
    public static void AppendModel(GameObject go, string modelId)
    { 
        string modelPath = ResourcePath.Fullname(ResourcePath.kPlayerPath, modelId);

        // The part is loaded under go, so it is attached to the avatar.
        GameObject avatarObj = RPrefab.Generate(modelPath, go.transform); 
        if (avatarObj == null) 
        { 
            Print.LogError("load modelPath (" + modelPath + ") failure! "); 
            return; 
        }
    } 

    /// <summary> 
    /// 空函数 
    /// </summary> 
    /// <returns></returns> 
    public static IEnumerator FunctionEmpty() 
    { 
        // Yields nothing, so running it as a coroutine ends at once. AppendModelAsync returns it
        // when no load is needed.
        yield break; 
    }

    /// <summary> 
    /// 创建对应形象模型 
    /// </summary> 
    /// <param name="parent">父对象</param> 
    /// <returns></returns> 
    public static IEnumerator GenerateAsync(string modelId, Transform parent, UnityEngine.Events.UnityAction<AvatarAgent> callback)
    { 
        string path = GetFullname(modelId);
        // The enumerator from RPrefab.GenerateAsync is returned for the caller to run. The setup
        // and the callback happen inside its completion delegate, in the same order as in
        // Generate.
        return RPrefab.GenerateAsync(path, parent, delegate(GameObject avatarObj) { 
            AvatarAgent mAvatarAgent = null;
            if (avatarObj != null) 
            { 
                avatarObj.name = PathHelper.GetLastName(modelId); 
                avatarObj.transform.localPosition = Vector3.zero; 
                avatarObj.transform.localRotation = Quaternion.identity; 
                mAvatarAgent = BehaviourRef.GetComponent<AvatarAgent>(avatarObj); 
                mAvatarAgent.Initiate(); 
            } 
            else 
            { 
                Print.LogError("load modelId (" + modelId + ") failure! "); 
            }
            if (callback != null)
            {
                // The callback is reached on both outcomes, so a failed load reports null and not
                // silence.
                callback(mAvatarAgent);
            }
        }); 
    } 

    /// <summary> 
    /// 异步外观同步，指定部位 
    /// </summary> 
    /// <param name="go"></param> 
    /// <param name="modelName"></param> 
    public static IEnumerator AppendModelAsync(GameObject go, string modelName, UnityEngine.Events.UnityAction callback) 
    { 
        string modelPath = ResourcePath.Fullname(ResourcePath.kPlayerPath, modelName); 

        // Passing true also collects renderers on inactive children, so hidden parts are checked
        // and removed too.
        SkinnedMeshRenderer[] skinnedMeshRendererAry = go.GetComponentsInChildren<SkinnedMeshRenderer>(true); 
        foreach (SkinnedMeshRenderer skinnedMeshRendererItem in skinnedMeshRendererAry) 
        { 
            // The name check and the deletion share one pass. Renderers listed before a matching
            // one are already removed when the match ends the method early.
            if (modelName == skinnedMeshRendererItem.name) 
            { 
                if (callback != null) 
                { 
                    callback(); 
                } 
                return FunctionEmpty(); 
            } 
            // Deactivating and detaching take the part out of go's hierarchy at once, whatever
            // RPrefab.Delete then does with it.
            skinnedMeshRendererItem.gameObject.SetActive(false); 
            skinnedMeshRendererItem.transform.SetParent(null); 
            RPrefab.Delete(skinnedMeshRendererItem.gameObject); 
        } 
        // This overload is given no parent. The loaded object is attached under go only inside the
        // delegate.
        return RPrefab.GenerateAsync(modelPath, delegate(GameObject avatarObj) 
                                    { 
                                        if (avatarObj == null) 
                                        { 
                                            Print.LogError("load modelPath (" + modelPath + ") failure! "); 
                                            if (callback != null) 
                                            { 
                                                callback(); 
                                            } 
                                            return; 
                                        } 
                                        // Every remaining skinned part is removed before the
                                        // loaded object is placed and then attached under go.
                                        RemoveModel(go, modelName); 
                                        avatarObj.transform.localPosition = Vector3.zero; 
                                        avatarObj.transform.localRotation = Quaternion.identity; 
                                        // Passing false keeps the zeroed local values, so the part
                                        // ends at go's origin with go's orientation, wherever it
                                        // was loaded.
                                        avatarObj.transform.SetParent(go.transform, false); 
                                        if (callback != null) 
                                        { 
                                            callback(); 
                                                        }
        }); 
    } 

    /// <summary> 
    /// 移除全部外观模型 
    /// </summary> 
    /// <param name="go"></param> 
    /// <param name="modelName"></param> 
    public static void RemoveModel(GameObject go, string modelName) 
    { 
        // modelName is not consulted here. Every skinned renderer under go, active or not, is
        // removed whatever its name.
        SkinnedMeshRenderer[] skinnedMeshRendererAry = go.GetComponentsInChildren<SkinnedMeshRenderer>(true); 
        foreach (SkinnedMeshRenderer skinnedMeshRendererItem in skinnedMeshRendererAry) 
        { 
            skinnedMeshRendererItem.gameObject.SetActive(false); 
            skinnedMeshRendererItem.transform.SetParent(null); 
            RPrefab.Delete(skinnedMeshRendererItem.gameObject); 
        } 
    } 
} 
