// Stand-in for the Unity engine's Time: a virtual clock that moves on by
// 1/Application.targetFrameRate each frame. Not Unity: just enough to run the project.
namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance()
        {
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            float step = 1f / fps;
            frameCount++;
            deltaTime = step * scale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }
    }
}
