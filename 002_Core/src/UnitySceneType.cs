/// <summary>
/// Next scene; the number is the build index, Scene loads the scene_data row by name.
/// </summary>
public enum UnitySceneType
{
    Scene = 2
}
