// Stands in for the Unity engine: the phone's clock, touch screen, gyroscope and cameras,
// which the host sets, and the application's folders and log.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public class Gyroscope
    {
        public Quaternion attitude = Quaternion.identity;
        public bool enabled;
    }

    public static class Input
    {
        /// <summary>The touches of this frame, set by the host.</summary>
        public static Touch[] touches = new Touch[0];
        public static readonly Gyroscope gyro = new Gyroscope();

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public class Texture
    {
    }

    public struct WebCamDevice
    {
        public string name;
        public bool isFrontFacing;
    }

    /// <summary>A camera feed; it reports a 16 x 16 placeholder until frames arrive, the frame after Play.</summary>
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices = new WebCamDevice[0];

        private readonly int requestedWidth = 1280;
        private readonly int requestedHeight = 720;
        private int playFrame = -1;

        public WebCamTexture(string deviceName)
        {
        }

        public WebCamTexture(int requestedWidth, int requestedHeight)
        {
            this.requestedWidth = requestedWidth;
            this.requestedHeight = requestedHeight;
        }

        private bool isPlaying { get { return playFrame >= 0; } }
        public int width { get { return isPlaying && Engine.frame > playFrame ? requestedWidth : 16; } }
        public int height { get { return isPlaying && Engine.frame > playFrame ? requestedHeight : 16; } }
        public int videoRotationAngle { get { return 0; } }
        public bool videoVerticallyMirrored { get { return false; } }

        public void Play()
        {
            if (devices.Length > 0 && !isPlaying)
                playFrame = Engine.frame;
        }

        public void Stop()
        {
            playFrame = -1;
        }
    }

    /// <summary>A perspective camera with a 60 degree vertical field of view over the whole screen.</summary>
    public class Camera : Component
    {
        public float nearClipPlane = 0.3f;
        private readonly float fieldOfView = 60f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        /// <summary>x and y from 0 to 1 across the view, z the distance in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2f * position.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float width = height * Screen.width / Screen.height;
            Vector3 local = new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public static class Application
    {
        /// <summary>The folder that holds Resources/: the game's output folder.</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        /// <summary>A writable folder; the setting PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Hunt");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }
}
