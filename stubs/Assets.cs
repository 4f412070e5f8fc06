// Stands in for the Unity engine: sound, sprites, physics bodies, saved preferences,
// Resources read from the game's output folder, JSON, and screen capture.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal readonly float length = 1f;

        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>No speaker here: a clip that starts playing is printed; each clip lasts a second.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        private float endTime = -1f;

        public bool isPlaying { get { return Time.time < endTime; } }

        public void Play()
        {
            endTime = Time.time + clip.length;
            Console.WriteLine("sound: " + clip.name);
        }

        public void Stop()
        {
            endTime = -1f;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>A 1 kg body; forces act over one 0.02 s physics step.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * 0.02f;
        }

        /// <summary>
        /// Move applies only gravity and velocity: angularVelocity is never used and nothing
        /// collides. Unity's physics also turns bodies by their angular velocity and resolves
        /// contacts.
        /// </summary>
        internal void Move(float deltaTime)
        {
            if (useGravity)
                velocity = velocity + new Vector3(0f, -9.81f, 0f) * deltaTime;
            transform.position = transform.position + velocity * deltaTime;
        }
    }

    public class Collision
    {
        public Transform transform { get; private set; }

        public Collision(Transform transform)
        {
            this.transform = transform;
        }
    }

    /// <summary>Kept in prefs.json under persistentDataPath, written at every change.</summary>
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        }

        private static void Set(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Read().TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void DeleteAll()
        {
            File.Delete(FilePath);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>A file of any extension at path under Resources/, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            // Any T other than TextAsset gets an empty Sprite, whatever the file holds. Unity's
            // Resources.Load returns the file's real asset of type T.
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : new Sprite();
            asset.name = Path.GetFileName(path);
            return (T)asset;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        /// <summary>Sets the public fields that the object's own class declares.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Type type = objectToOverwrite.GetType();
            // This builds a new instance from the JSON, so a field missing from the JSON gets the
            // new instance's initial value, not the one the object held. Unity's FromJsonOverwrite
            // leaves such fields unchanged.
            object read = JsonSerializer.Deserialize(json, type, options);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                field.SetValue(objectToOverwrite, field.GetValue(read));
        }
    }

    public static class ScreenCapture
    {
        /// <summary>No renderer here: the screen is written as a blank white PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            byte[] row = Enumerable.Repeat((byte)255, 1 + Screen.width * 3).ToArray();
            row[0] = 0;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int i = 0; i < Screen.height; i++)
                    zlib.Write(row);

            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, Screen.width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), Screen.height);
            header[8] = 8;
            header[9] = 2;
            using (FileStream file = File.Create(filename))
            {
                file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                WriteChunk(file, "IHDR", header);
                WriteChunk(file, "IDAT", pixels.ToArray());
                WriteChunk(file, "IEND", new byte[0]);
            }
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            stream.Write(number);
            stream.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0u - (crc & 1)));
            }
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            stream.Write(number);
        }
    }
}
