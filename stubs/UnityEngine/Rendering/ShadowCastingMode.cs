// Stand-in for the Unity engine's UnityEngine.Rendering.ShadowCastingMode. Not Unity: just enough
// to run the project.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
    }
}
