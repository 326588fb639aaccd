/*
 * Manages the panels of one UI window: it keeps a name-to-prefab-path table and a name-to-instance
 * cache, loads panels on demand either directly or through coroutines, and tracks the current
 * panel. Lookups go Find, then Load, where Load reuses a like-named canvas child or instantiates
 * the prefab, then registers path and instance through AppendPath and AppendPanel. Open methods
 * find or load a panel, parent it to the canvas, show it and hide the old current panel.
 * Type-based variants key by class name. Initialize must run before loading, since it sets
 * rootParent.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;

public abstract class BaseWindow : BaseObject 
{
    /// <summary>
    /// The panel most recently opened; the open methods hide it when switching, and RemovePanel
    /// clears it.
    /// </summary>
    protected BasePanel currentPanel;
    public BasePanel CurrentPanel
    {
        get { return currentPanel; }
        set { currentPanel = value; }
    }

    protected Canvas rootCanvas;
    public Canvas RootCanvas
    {
        get { return rootCanvas; }
    }

    protected RectTransform rootParent;
    public RectTransform RootParent
    {
        get { return rootParent; }
    }

    protected Camera rootCamera;

    public Camera RootCamera
    {
        get { return rootCamera; }
    }

    /// <summary>
    /// Used as the previous panel by the ByRoot openers and as the parent by OpenPanelByRootPanel;
    /// it is not assigned in this class, so a subclass has to set it before those calls.
    /// </summary>
    protected BasePanel rootPanel;

    public BasePanel RootPanel
    {
        get { return rootPanel; }
    }
    

    // paths for all the panels
    protected Dictionary<string, string> panelPaths = new Dictionary<string, string>();
    /// <summary>
    /// Instance cache keyed by panel name; an entry is never replaced, only removed by RemovePanel.
    /// </summary>
    protected Dictionary<string, BasePanel> panels = new Dictionary<string, BasePanel>();

    protected override void Initialize()
    {
        base.Initialize();

        // Takes the first active Canvas on this object or its children; without one the next line
        // throws, so the window must contain a Canvas.
        if (rootCanvas == null)
        {
            rootCanvas = transform.GetComponentInChildren<Canvas>();
            rootParent = rootCanvas.transform as RectTransform;
        }

        if (rootCamera == null)
        {
            rootCamera = transform.GetComponentInChildren<Camera>();
            // A camera is optional; when one is present, its AutoAdjustCamerSize component is
            // switched on.
            if (rootCamera != null)
            {
                BehaviourRef.GetComponent<AutoAdjustCamerSize>(rootCamera.gameObject).m_bUse = true;
            }
        }
    }

    public virtual void Open()
    {
        // show the current panel in case many panels
        // for optiomization in the future
        if (currentPanel != null)
        {
            currentPanel.Show();
        }
    }

    public virtual void Close()
    {
        // hide the current panel in case many panels
        // for optiomization in the future
        if (currentPanel != null)
        {
            currentPanel.Hide();
        }
    }

    #region FindPanel without async

    public BasePanel FindPanel(string panelName)
    {
        return FindPanel(panelName, false);
    }

    /// <summary>
    /// Reads the cache first; on a miss it loads only when create is true, which the one-argument
    /// form above passes as false.
    /// </summary>
    public BasePanel FindPanel(string panelName, bool create)
    {
        if (panels.ContainsKey(panelName))
            return panels[panelName];
        else if (create)
            return LoadPanel(panelName);
        else
            return null;
    }

    public T FindPanelByType<T>() where T : BasePanel 
    {
        return FindPanelByType<T>(true);
    }

    /// <summary>
    /// Keys by typeof(T).Name, so a class LoginPanel is looked up as "LoginPanel"; unlike
    /// FindPanel, the short form above creates by default.
    /// </summary>
    public T FindPanelByType<T>(bool create) where T : BasePanel 
    {
        Type type = typeof(T);
        if (panels.ContainsKey(type.Name))
            return panels[type.Name] as T;
        else if (create)
            return LoadPanelByType<T>();
        else
            return null;
    }

    #endregion

    #region FindPanel with async

    public IEnumerator FindPanelAsync(string panelName, UnityAction<BasePanel> callback)
    {
        return FindPanelAsync(panelName, false,  callback);
    }

    /// <summary>
    /// The callback fires immediately, before the caller iterates anything, when the panel is
    /// cached or create is false; only the load path defers it until the returned enumerator is
    /// run, for example with StartCoroutine.
    /// </summary>
    public IEnumerator FindPanelAsync(string panelName, bool create, UnityAction<BasePanel> callback) 
    {
        if (panels.ContainsKey(panelName))
        {
            if (callback != null)
                callback(panels[panelName]);
            // An already-finished enumerator lets callers always start or yield the result,
            // whichever branch was taken.
            return FunctionEmpty();
        }
        else if (create)
            return LoadPanelAsync(panelName, callback);
        else
        {
            if (callback != null)
                callback(null);
            return FunctionEmpty();
        }
    }

    public IEnumerator FindPanelAsyncByType<T>(UnityAction<T> callback) where T : BasePanel 
    {
        return FindPanelAsyncByType<T>(true, callback);
    }

    public IEnumerator FindPanelAsyncByType<T>(bool create, UnityAction<T> callback) where T : BasePanel
    {
        Type type = typeof(T);
        if (panels.ContainsKey(type.Name))
        {
            T panel = panels[type.Name] as T;
            if (callback != null)
                callback(panel);
            return FunctionEmpty();
        }
        else if (create)
            return LoadPanelAsyncByType<T>(callback);
        else
        {
            if (callback != null)
                callback(null);
            return FunctionEmpty();
        }
    }

    #endregion

    #region LoadPanel without async

    public BasePanel LoadPanel(string panelName)
    {
        // Without a registered path nothing is loaded, even if a matching child already exists
        // under the canvas.
        if (panelPaths.ContainsKey(panelName))
            return LoadPanel(panelPaths[panelName], panelName);
        else
            return null;
    }

    protected BasePanel LoadPanel(string panelPath, string panelName)
    {
        BasePanel panel = null;
        // A direct child of the canvas with the panel's name is reused before the prefab is
        // instantiated, so a panel already placed there is adopted.
        Transform tran = rootParent.FindChild(panelName);
        GameObject panelObject = tran != null ? tran.gameObject : null;
        if (panelObject == null)
            panelObject = RPrefab.Generate(panelPath, panelName);
        if (panelObject != null)
        {
            // An object without a BasePanel component gets one added by name through ComponentRef.
            panel = panelObject.GetComponent<BasePanel>();
            if (panel == null)
                panel = ComponentRef.AddComponent(panelObject, panelName) as BasePanel;

            panel.RootWindow = this;

            // append the path and paenl to dictionary
            AppendPath(panelPath, panelName);
            // Registering the path lets later loads by name alone succeed; AppendPanel also
            // reparents the panel under the canvas.
            AppendPanel(panelName, panel);
        }

        return panel;
    }

    public T LoadPanelByType<T>() where T : BasePanel 
    {
        Type type = typeof(T);
        if (panelPaths.ContainsKey(type.Name))
            return LoadPanel(panelPaths[type.Name], type.Name) as T;
        else
            return null;
    }

    private IEnumerator FunctionEmpty() 
    {
        yield break;
    }
    #endregion

    #region LoadPanel with async

    public IEnumerator LoadPanelAsync(string panelName, UnityAction<BasePanel> callback)
    {
        if (panelPaths.ContainsKey(panelName))
            return LoadPanelAsync(panelPaths[panelName], panelName, callback);
        else if (callback != null)
        {
            callback(null);
            return FunctionEmpty();
        }
        else
            return FunctionEmpty();
    }

    protected IEnumerator LoadPanelAsync(string panelPath, string panelName, UnityAction<BasePanel> callback)
    {
        // If the panel already exists under the canvas, it is registered and the callback runs
        // before this method returns; otherwise the returned enumerator drives
        // RPrefab.GenerateAsync, and registration happens in its completion delegate.
        Transform tran = rootParent.FindChild(panelName);
        GameObject panelObject = tran != null ? tran.gameObject : null;
        if (panelObject == null)
        {
            return RPrefab.GenerateAsync(panelPath, panelName, delegate(GameObject _panelObject)
            {
                _LoadPanel(_panelObject, panelPath, panelName, callback);
            });
        }
        else
        {
            _LoadPanel(panelObject, panelPath, panelName, callback);
            return FunctionEmpty();
        }
    }

    /// <summary>
    /// Shared tail of async loading: a null object skips registration but still reports null to the
    /// callback, and RootWindow is set inside AppendPanel rather than here.
    /// </summary>
    void _LoadPanel(GameObject panelObject, string panelPath, string panelName, UnityAction<BasePanel> callback)
    {
        BasePanel panel = null;
        if (panelObject != null)
        {
            panel = panelObject.GetComponent<BasePanel>();
            if (panel == null)
                panel = ComponentRef.AddComponent(panelObject, panelName) as BasePanel;

            // append the path and paenl to dictionary
            AppendPath(panelPath, panelName);
            AppendPanel(panelName, panel);
        }

        if (callback != null)
            callback(panel);
    }

    public IEnumerator LoadPanelAsyncByType<T>(UnityAction<T> callback) where T : BasePanel 
    {
        Type type = typeof(T);
        if (panelPaths.ContainsKey(type.Name))
            return LoadPanelAsync(panelPaths[type.Name], type.Name, delegate(BasePanel _panel)
                {
                    // The wrapper casts the loaded BasePanel to T, so a panel of another type
                    // arrives as null.
                    T panel = _panel as T;
                    if (callback != null)
                        callback(panel);
                });
        else if (callback != null)
        {
            callback(null);
            return FunctionEmpty();
        }
        else
            return FunctionEmpty();
    }

    #endregion

    public void AppendPath(string panelPath, string panelName)
    {
        // The first path registered for a name wins; later calls with a different path are
        // ignored.
        if (panelPaths.ContainsKey(panelName))
            return;
        panelPaths.Add(panelName, panelPath);
    }

    /// <summary>
    /// Registers the panel under its class name.
    /// </summary>
    public void AppendPanel(BasePanel panel)
    {
        string panelName = panel.GetType().Name;
        AppendPanel(panelName, panel);
    }

    protected void AppendPanel(string panelName, BasePanel panel)
    {
        if (panel != null)
        {
            // Reparenting and owner assignment happen even when the name is already cached,
            // although the cache entry itself is not replaced.
            if (panel.transform.parent != rootParent)
                panel.SetParent(rootParent);

            if (panel.RootWindow != this)
                panel.RootWindow = this;
        }

        // A null panel is still stored when the name is new, so later lookups for that name return
        // null without reloading.
        if (panels.ContainsKey(panelName))
            return;
        panels.Add(panelName, panel);
    }

    public void RemovePanel(BasePanel panel)
    {
        // Lookup uses the class name, so a panel registered under another name keeps its cache
        // entry; it is hidden only when its entry was found, but its GameObject is deleted through
        // RPrefab.Delete in every case.
        string panelName = panel.GetType().Name;
        if (panels.ContainsKey(panelName))
        {
            panels.Remove(panelName);
            panel.Hide();
        }
        if (currentPanel == panel)
        {
            currentPanel = null;
        }
        RPrefab.Delete(panel.gameObject);
    }

    #region OpenPanel without async

    public BasePanel OpenPanel(string panelName)
    {
        return OpenPanel(panelName, true);
    }

    public BasePanel _OpenPanel(string panelName)
    {
        // Passes no previous panel, and OpenPanel(panel, null) hides whatever panel is current.
        BasePanel panel = FindPanel(panelName, true);
        OpenPanel(panel, null);

        return panel;
    }
    
    public BasePanel _OpenPanel(string panelPath, string panelName)
    {
        // FindPanel loads only when a path is already registered; on a miss the given path is
        // used, which also registers it for later calls.
        BasePanel panel = FindPanel(panelName, true);

        if (panel == null)
        {
             panel = LoadPanel(panelPath, panelName);
        }

        OpenPanel(panel, null);

        return panel;
    }

    public BasePanel OpenPanelByRoot(string panelName)
    {
        return OpenPanelByRoot(panelName, true);
    }

    /// <summary>
    /// rootPanel is only handed to panel.Show as the previous panel; rootHide decides whether the
    /// current panel is hidden, not whether rootPanel is.
    /// </summary>
    public BasePanel OpenPanelByRoot(string panelName, bool rootHide)
    {
        BasePanel panel = FindPanel(panelName, true);
        OpenPanel(panel, rootPanel, rootHide);
        return panel;
    }

    public BasePanel OpenPanel(string panelName, bool currentHide)
    {
        BasePanel panel = FindPanel(panelName, true);
        OpenPanel(panel, currentPanel, currentHide);
        return panel;
    }

    public BasePanel OpenPanelByPrevious(string panelName, string prevName)
    {
        return OpenPanelByPrevious(panelName, prevName, true);
    }

    public BasePanel OpenPanelByPrevious(string panelName, string prevName, bool prevHide)
    {
        BasePanel panel = FindPanel(panelName, true);
        // As in the root variant, prevHide governs hiding currentPanel; prevPanel is only passed
        // to Show, yet it may be loaded here just for that.
        BasePanel prevPanel = FindPanel(prevName, true);
        OpenPanel(panel, prevPanel, prevHide);
        return panel;
    }

    /// <summary>
    /// A type-based open always creates on a miss and hides the current panel.
    /// </summary>
    public T OpenPanelByType<T>() where T : BasePanel 
    {
        T panel = FindPanelByType<T>(true);
        OpenPanel(panel, null);
        return panel;
    }

    #endregion

    #region OpenPanel with async

    /// <summary>
    /// The returned enumerator must be run for an uncached panel to open; callback receives the
    /// panel after OpenPanel, possibly null.
    /// </summary>
    public IEnumerator _OpenPanelAsync(string panelName, UnityAction<BasePanel> callback)
    {
        return FindPanelAsync(panelName, true, delegate(BasePanel panel)
        {
            OpenPanel(panel, null);
            if (callback != null)
                callback(panel);
        });
    }

    public IEnumerator _OpenPanelAsync(string panelPath, string panelName, UnityAction<BasePanel> callback)
    {
        // If the async lookup yields null, the fallback load here is synchronous, inside the
        // callback.
        return FindPanelAsync(panelName, true, delegate(BasePanel panel)
        {
            if (panel == null)
            {
                panel = LoadPanel(panelPath, panelName);
            }
            OpenPanel(panel, null);
            if (callback != null)
                callback(panel);
        });
    }
    public IEnumerator OpenPanelAsyncByRoot(string panelName, UnityAction<BasePanel> callback)
    {
        return OpenPanelAsyncByRoot(panelName, true, callback);
    }

    public IEnumerator OpenPanelAsyncByRoot(string panelName, bool rootHide, UnityAction<BasePanel> callback)
    {
        return FindPanelAsync(panelName, true, delegate(BasePanel panel)
        {
            OpenPanel(panel, rootPanel, rootHide);
            if (callback != null)
                callback(panel);
        });
    }

    public IEnumerator OpenPanelAsync(string panelName, UnityAction<BasePanel> callback)
    {
        return OpenPanelAsync(panelName, true, callback);
    }

    public IEnumerator OpenPanelAsync(string panelName, bool currentHide, UnityAction<BasePanel> callback)
    {
        return FindPanelAsync(panelName, true, delegate(BasePanel panel)
        {
            // currentPanel is read when the callback runs, not when this method is called, so a
            // panel opened in the meantime is the one that gets hidden.
            OpenPanel(panel, currentPanel, currentHide);
            if (callback != null)
                callback(panel);
        });
    }

    public IEnumerator OpenPanelAsyncByPrevious(string panelName, string prevName, UnityAction<BasePanel> callback)
    {
        return OpenPanelAsyncByPrevious(panelName, prevName, true, callback);
    }

    public IEnumerator OpenPanelAsyncByPrevious(string panelName, string prevName, bool prevHide, UnityAction<BasePanel> callback)
    {
        return FindPanelAsync(panelName, true, delegate(BasePanel panel)
        {
            // The second lookup runs as its own coroutine on this window, so only the first lookup
            // is tied to the returned enumerator; the open happens once both have resolved.
            StartCoroutine(
            FindPanelAsync(prevName, true, delegate(BasePanel prevPanel)
            {
                OpenPanel(panel, prevPanel, prevHide);
                if (callback != null)
                    callback(panel);
            })
            );
        }
        );
    }

    public IEnumerator OpenPanelAsyncByType<T>(UnityAction<T> callback) where T : BasePanel 
    {
        return FindPanelAsyncByType<T>(true, delegate(T panel)
        {
            OpenPanel(panel, null);
            if (callback != null)
                callback(panel);
        });
    }

    #endregion

    /// <summary>
    /// Show is called only when the panel is hidden, and even a null panel replaces the current one
    /// after hiding it.
    /// </summary>
    public virtual void OpenPanel(BasePanel panel)
    {
        if (panel != null)
        {
            if (panel.transform.parent != rootParent)
                panel.SetParent(rootParent);
            if (!panel.visible)
                panel.Show();
        }
        if (currentPanel != panel)
        {
            if (currentPanel != null)
                currentPanel.Hide();
            currentPanel = panel;
        }
    }

    protected virtual void OpenPanel(BasePanel panel, BasePanel prevPanel)
    {
        OpenPanel(panel, prevPanel, true);
    }

    /// <summary>
    /// A null panel does nothing here; Show(prevPanel) runs even if the panel is already visible,
    /// and the old current panel is hidden only when prevHide is true, though it is replaced either
    /// way.
    /// </summary>
    protected virtual void OpenPanel(BasePanel panel, BasePanel prevPanel, bool prevHide)
    {
        if (panel != null)
        {
            if (panel.transform.parent != rootParent)
                panel.SetParent(rootParent);

            panel.Show(prevPanel);

            if (currentPanel != panel)
            {
                if (currentPanel != null && prevHide)
                    currentPanel.Hide();
                currentPanel = panel;
            }
        }
    }

    #region OpenPanelByRootPanel without async

    public BasePanel OpenPanelByRootPanel(string panelName)
    {
        BasePanel panel = FindPanel(panelName, true);
        OpenPanelByRootPanel(panel);
        return panel;
    }

    /// <summary>
    /// Nests the panel under rootPanel instead of the canvas and leaves currentPanel unchanged;
    /// rootPanel must be set or this throws.
    /// </summary>
    protected virtual void OpenPanelByRootPanel(BasePanel panel)
    {
        if (panel != null)
        {
            if (panel.transform.parent != rootPanel.transform)
                panel.SetParent(rootPanel.transform);
            if (!panel.visible)
                panel.Show();
        }
    }

    #endregion

    #region ClosePanels
    /// <summary>
    /// Acts on cached panels only, never loads, and leaves currentPanel pointing at the hidden
    /// panel.
    /// </summary>
    public void ClosePanel(string panelName)
    {
        BasePanel panel = FindPanel(panelName);
        if (panel != null)
        {
            panel.Hide();
        }
    }

    public void ClosePanelByType<T>() where T : BasePanel
    {
        BasePanel panel = FindPanelByType<T>(false);
        if (panel != null)
        {
            panel.Hide();
        }
    } 

    #endregion

    //加载缓存面板
    public BasePanel QueryPanel(string name)
    {
        // Cache-only lookup that never loads.
        return FindPanel(name, false);
    }
}
