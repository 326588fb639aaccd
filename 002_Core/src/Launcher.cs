/*
 * Touches the GameController singleton on start so that it gets created; Update switches on a
 * launcher state but does nothing in either case.
 */
using UnityEngine;
public class Launcher : MonoBehaviour
{
    private LuancherState state;

    void Start()
    {
        Init();
    }

    void Init()
    {
        SingletonMono<GameController>.Instance();
    }

    void Update()
    {
        switch (state)
        {
            case LuancherState.Logo:
                {
                    
                }
                break;
            case LuancherState.DownLoad:
                {
                }
                break;
        }
    }
}
