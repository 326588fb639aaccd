// Stand-in for the Unity engine's cameras, renderers and effects: Camera, Canvas, Renderer,
// SkinnedMeshRenderer, SpriteRenderer, LineRenderer, ParticleSystem, GUIText, LayerMask. Nothing
// is drawn. Not Unity: just enough to run the project.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float depth;
        public float aspect = Screen.width / (float)Screen.height;
        public float nearClipPlane = 0.3f;

        public void ResetAspect()
        {
            aspect = Screen.width / (float)Screen.height;
        }

        /// <summary>A perspective camera looking down its forward axis.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = 2f * position.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (position.x / Screen.width - 0.5f) * h * aspect;
            float y = (position.y / Screen.height - 0.5f) * h;
            return transform.TransformPoint(new Vector3(x, y, position.z));
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public RenderMode renderMode;
    }

    public class Renderer : Component
    {
        private Material instance;
        public bool enabled = true;
        public Material sharedMaterial;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;

        public Material material
        {
            get
            {
                if (instance == null)
                    instance = sharedMaterial != null ? Object.Instantiate(sharedMaterial) : new Material();
                return instance;
            }
            set { instance = value; }
        }

        public Material[] materials
        {
            get { return new[] { material }; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        private readonly System.Collections.Generic.Dictionary<int, Vector3> positions = new System.Collections.Generic.Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    /// <summary>An effect with no particles: it is alive for no time.</summary>
    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;

        public bool IsAlive(bool withChildren)
        {
            // This is always false, so code that waits for the effect to finish moves on at once.
            // In Unity, IsAlive stays true while the system is emitting or still has live
            // particles.
            return false;
        }
    }

    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Color color;
        public Vector2 pixelOffset;
    }

    public struct LayerMask
    {
        public static string LayerToName(int layer)
        {
            switch (layer)
            {
                case 0:
                    return "Default";
                case 5:
                    return "UI";
                // Layers 1, 2 and 4 also give an empty string here, though Unity names them
                // TransparentFX, Ignore Raycast and Water by default.
                default:
                    return string.Empty;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class UnityException : System.Exception
    {
    }
}
