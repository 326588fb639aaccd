using UnityEngine;

public class LoaderController : SingletonMono<LoaderController>
{
    protected override void Init()
    {
        base.Init();
        LoaderWindow.Instance();
    }

	// Use this for initialization
	void Start ()
	{
		// Initialise only when no instance exists yet. Init also creates the loader window.
		if (null == instance)
            Init();
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    void OnDestroy ()
    {
        if (null != instance)
        {
            instance = null;
        }
       // The window is deleted along with this controller, so the next Instance call creates a new
       // one.
       LoaderWindow.Clear();
    }
}
