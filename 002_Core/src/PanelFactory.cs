/*
 * Instantiates panel prefabs by path and name, names each new object after its prefab, makes sure
 * it carries a BasePanel component and parents it with BasePanel.SetParent. Generate<T> is the
 * shortcut for prompt panels, which are placed under kTipsRoot.
 */
using UnityEngine;
using UnityEngine.Events;

public static class PanelFactory
{
    /// <summary>
    /// Parent for panels made by Generate&lt;T&gt;; it must be assigned before that call.
    /// </summary>
    public static Transform kTipsRoot;
  
    public static T Generate<T>() where T : BasePanel 
    {
        System.Type type = typeof(T);
        // The prefab name and the class name are the same string, typeof(T).Name.
        GameObject panelObject = GenerateObject(ResourcePath.kUIPromptPath, type.Name);

        if (panelObject != null)
        {
            T panel = BehaviourRef.GetComponent<T>(panelObject);
            panel.SetParent(kTipsRoot);
            return panel;
        }
        return null;
    }


    public static Transform kSceneRoot = null;

    public static GameObject GenerateObject(string panelPath, string panelName)
    {
        GameObject panelObject = RPrefab.Generate(panelPath, panelName);

        if (panelObject != null)
        {
            // The name matters, because Generate(GameObject, Transform) reads it to choose the
            // component to add.
            panelObject.name = panelName;
        }
        else
        {
            // Failure is logged and null is returned, so callers have to check for null.
            Print.LogError("panelObject is null! name = " + panelName);
        }

        return panelObject;
    }

    [System.Obsolete("please use GenerateObject(string panelPath, string panelName) and Panel.SetParent(parent) instead! ")]
    public static GameObject GenerateObject(string panelPath, string panelName, Transform parent)
    {
        GameObject panelObject = RPrefab.Generate(panelPath, panelName, parent);

        if (panelObject != null)
        {
            panelObject.name = panelName;

            // Repeats the fit that BasePanel.SetParent performs, for an object that may not carry
            // a panel component.
            panelObject.transform.SetParent(parent, false);
            RectTransform rt = panelObject.transform as RectTransform;
            rt.sizeDelta = Vector2.zero;
            rt.anchoredPosition = Vector2.zero;
            rt.localScale = Vector3.one;
        }
        else
        {
            Print.LogError("panelObject is null! name = " + panelName);
        }

        return panelObject;
    }

    public static BasePanel Generate(string panelPath, string panelName, Transform parent)
    {
        GameObject panelObject = GenerateObject(panelPath, panelName);

        if (panelObject == null)
        {
            return null;
        }

        // A failed instantiation has already returned null above, before the object is touched.
        return PanelFactory.Generate(panelObject, parent);
    }

    public static BasePanel Generate(string panelPath, string panelName, Transform parent, bool visible)
    {
        BasePanel panel = Generate(panelPath, panelName, parent);
        if (panel != null)
        {
            // Visibility is applied after parenting, so a hidden panel still sits under the right
            // parent.
            panel.SetVisible(visible);
        }
        return panel;
    }

    
    public static BasePanel Generate(GameObject panelObject, Transform parent)
    {
        string panelName = panelObject.name;
        // The component to add is chosen by the object's name, which GenerateObject has set to
        // panelName.
        BasePanel panel = panelObject.GetComponent<BasePanel>();
        if (panel == null)
            panel = ComponentRef.AddComponent(panelObject, panelName) as BasePanel;

        // A null result from AddComponent is returned without parenting.
        if (panel != null)
            panel.SetParent(parent);

        return panel;
    }
}
