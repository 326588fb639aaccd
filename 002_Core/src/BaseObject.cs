/*
 * Base for scene components: it tracks a flag set by Initialize, reports visibility as the
 * GameObject's activeSelf, and sets the layer on a single object or on a whole hierarchy.
 */
using UnityEngine;

public abstract class BaseObject : MonoBehaviour 
{
	private bool initialize = false;
	
	protected bool Initialized
	{
		get { return initialize; }
	}
	
	protected bool Uninitialized
	{
		get { return !initialize; }
	}
	
	protected virtual void Initialize()
	{
		initialize = true;
	}
	
	public bool visible
	{
		get { return this.gameObject.activeSelf; }
	}
	
	public virtual void SetVisible( bool _visible )
	{
        // SetActive is called only on a real change, so repeated calls with the same value do
        // nothing.
        if (this.gameObject.activeSelf != _visible)
        {
            this.gameObject.SetActive(_visible);
        }
	}

    public void SetLayer(int layer, bool all)
    {
        SetLayer(this.gameObject, layer, all);
    }

    public static void SetLayer(Transform _transform, int layer, bool all)
    {
        // A null transform is ignored.
        if (_transform != null)
        {
            if (all)
            {
                // Passing true includes inactive descendants, and the result also holds the root
                // transform itself, so every object in the hierarchy gets the layer.
                Transform[] transforms = _transform.GetComponentsInChildren<Transform>(true);
                foreach (var item in transforms)
                {
                    item.gameObject.layer = layer;
                }
            }
            else
            {
                _transform.gameObject.layer = layer;
            }
        }
    }

    public static void SetLayer(GameObject _gameObject, int layer, bool all)
    {
        if (_gameObject != null)
        {
            if (all)
            {
                Transform[] transforms = _gameObject.GetComponentsInChildren<Transform>(true);
                foreach (var item in transforms)
                {
                    item.gameObject.layer = layer;
                }
            }
            else
            {
                _gameObject.layer = layer;
            }
        }
    }
}
