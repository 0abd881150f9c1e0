// Stand-in for the Unity engine: what draws, sounds or signs in. Nothing is drawn or heard; sprites
// and textures keep their sizes, sounds print what starts and stops, GUI labels keep their text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public enum TextureFormat
    {
        RGBA32,
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Takes the size from a PNG's header; nothing is decoded.
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public float pixelsPerUnit = 100f;
        public Bounds bounds;
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite { texture = texture };
            Vector3 size = new Vector3(rect.width / sprite.pixelsPerUnit, rect.height / sprite.pixelsPerUnit, 0f);
            sprite.bounds = new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size);
            return sprite;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        // The sprite's box in world space.
        public Bounds bounds
        {
            get
            {
                float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
                Bounds b = sprite.bounds;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 corner = b.center + new Vector3(b.size.x * (i % 2 - 0.5f), b.size.y * (i / 2 - 0.5f), 0f);
                    Vector3 p = transform.TransformPoint(corner);
                    minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
                    minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
                }
                return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, 0f), new Vector3(maxX - minX, maxY - minY, 0f));
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Console.WriteLine("audio: play " + (clip != null ? clip.name : "nothing")); }

        public void Pause() { Console.WriteLine("audio: pause " + (clip != null ? clip.name : "nothing")); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) { state = stateName; }
    }

    public class ParticleSystem : Component
    {
        public MainModule main;

        public struct MainModule
        {
            public float duration;
        }
    }

    public enum TextAnchor
    {
        UpperLeft,
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // The labels of the frame's OnGUI, for the host.
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { Console.WriteLine("screen capture: " + filename + " (nothing is drawn)"); }
    }

    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.GameCenter.LocalUser();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // The phone's sign-in: there is no account here, so it always answers false.
    public class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) { callback(false); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame the scene's objects go, but those kept by DontDestroyOnLoad, and
        // the host's builder makes the new scene.
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        // The click's targets as the Inspector wires them: a component, its method by name and the
        // argument that it takes, if any.
        public Component[] clickTargets = new Component[0];
        public string[] clickMethods = new string[0];
        public Object[] clickArguments = new Object[0];

        public void AddClick(Component target, string method, Object argument)
        {
            int n = clickTargets.Length;
            Array.Resize(ref clickTargets, n + 1);
            Array.Resize(ref clickMethods, n + 1);
            Array.Resize(ref clickArguments, n + 1);
            clickTargets[n] = target;
            clickMethods[n] = method;
            clickArguments[n] = argument;
        }

        // Runs the targets only while the button is interactable and active.
        internal void Click()
        {
            if (!interactable || !isActiveAndEnabled)
                return;
            for (int i = 0; i < clickTargets.Length; i++)
                Host.Send(clickTargets[i], clickMethods[i], clickArguments[i]);
        }
    }
}
