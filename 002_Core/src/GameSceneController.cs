/*
 * Keeps one scene controller object, built from a prefab the first time Instance() is called and
 * parented under the GameController. Each frame while the game controller reports a scene is
 * active, it ticks the time, cartoon, life and mood managers. Awake records the Character child
 * for CharacterFactory and gives the InputController's ScreenRaycaster an empty one-slot camera
 * array. SetCameraData must run after that: it fills the slot with the tagged main camera, sets
 * the field of view from the current map's scene row and, in normal accompany mode, makes the
 * camera follow the player.
 */
using UnityEngine;

public class GameSceneController : MonoBehaviour
{			
	private static GameSceneController instance = null;
	public ScreenRaycaster mSceneRaycaster;
	public CameraFollow cameraFollow;
	public Camera mSceneCamera;

	public static GameSceneController Instance()
	{
		// The GameController singleton is fetched first so that the new object can be parented
		// under its transform.
		if (instance == null)
		{
            GameController gameController = SingletonMono<GameController>.Instance();
			instance = RPrefab.Generate<GameSceneController>(ResourcePath.kPrefab, "SceneController");
			instance.name = "SceneController";
			instance.transform.SetParent(gameController.transform);
		}
		return instance;
	}

	private void Awake()
	{
		Init();
	}

	void Start()
	{
		
	}

	private void Update()
	{
		if (SingletonMono<GameController>.Instance().IsScene)
		{
			BaseManager<TimeManager>.Instance().Tick();
			BaseManager<CartoonManager>.Instance().Tick();
			BaseManager<LifeManager>.Instance().Tick();
			BaseManager<MoodManager>.Instance().Tick();
		}
	}

	protected void Init()
	{
		CharacterFactory.kCharacterTransform = transform.Find("Character");
		if (mSceneRaycaster == null)
		{
			// The prefab's InputController child carries the gesture input, so the taps the player
			// listens to outlive scene loads with this controller.
			BehaviourRef.GetComponent<InputController>(transform.Find("InputController").gameObject);
			mSceneRaycaster = transform.Find("InputController").GetComponent<ScreenRaycaster>();
			if (mSceneRaycaster != null)
			{
				mSceneRaycaster.Cameras = new Camera[1];
			}
		}
	}
	public void SetCameraData()
	{
		var camObj = GameObject.FindGameObjectWithTag("MainCamera");
		if (camObj != null)
		{
			mSceneCamera = camObj.GetComponent<Camera>();
		}
		if (mSceneCamera != null)
		{
            scene_dataData data = ExcelData.Instance.Getscene_dataData(MapInfo.ResMapID);
            mSceneCamera.fieldOfView = float.Parse(data.fieldofview);         
			mSceneRaycaster.Cameras[0] = mSceneCamera;
			if (MapInfo.accompanyType != ACCOMPANY_TYPE.Normal)
				return;
            cameraFollow = BehaviourRef.GetComponent<CameraFollow>(mSceneCamera.gameObject);
			cameraFollow.target = PlayerDict.player.transform;
		}


	}
		
}
