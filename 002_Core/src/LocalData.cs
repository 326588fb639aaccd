/*
 * Process-wide singleton holding a debug flag and scene indices; LoadNextScene records the target
 * scene and then loads the Loading scene by its enum name.
 */
using UnityEngine;
using System;

public class LocalData {

	private static LocalData ins = null;
	public static LocalData Instance { get { if(ins == null) { ins = new LocalData(); }return ins; } }
	
	public bool IsDebug = false;
	private int m_LastGameScene = 0;
	private int m_NextGameScene = 0;
	private int m_CurrGameScene = -1;

	public int LastGameScene
	{
		get{ return m_LastGameScene;}
		set{m_LastGameScene = value;}
	}
	public int NextGameScene
	{
		get{ return m_NextGameScene;}
		set{m_NextGameScene = value;}
	}
	public int CurrGameScene
	{
		get{ return m_CurrGameScene;}
		set
		{
			// Assigning the current scene shifts the old value into LastGameScene; because it
			// starts at -1, the first assignment makes LastGameScene -1.
			m_LastGameScene = m_CurrGameScene;
			m_CurrGameScene = value;
		}
	}
	
	public void LoadNextScene(int nextScene)
	{
		Instance.NextGameScene = nextScene;
		Application.LoadLevel(Enum.GetName(typeof(GAMESCENE),GAMESCENE.Loading));
	}
	
	public void LoadNextScene(GAMESCENE nextScene)
	{
		Instance.NextGameScene = (int)nextScene;
		Application.LoadLevel(Enum.GetName(typeof(GAMESCENE),GAMESCENE.Loading));
	}

}
