// Stand-in for the Unity engine: a camera that maps screen pixels to world points, and the screen it draws to.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>
        /// Pixels of targetTexture, or of the Screen when none is set, around the camera's transform;
        /// z is the distance in front of it. A perspective camera sees 60 degrees from top to bottom.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float width = targetTexture != null ? targetTexture.width : Screen.width;
            float height = targetTexture != null ? targetTexture.height : Screen.height;
            float halfHeight = orthographic ? orthographicSize : p.z * Mathf.Sin(30 * Mathf.Deg2Rad) / Mathf.Cos(30 * Mathf.Deg2Rad);
            var local = new Vector3(
                (p.x / width * 2 - 1) * halfHeight * width / height,
                (p.y / height * 2 - 1) * halfHeight,
                p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class RenderTexture
    {
        public int width, height, depth;

        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        /// <summary>There is no play mode here.</summary>
        public static bool isPlaying { get { return false; } }
    }
}
