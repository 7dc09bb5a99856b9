// Stand-in for the Unity engine, not the engine itself: texts, textures, renderers, particles,
// and the inspector's attributes. Nothing is drawn and no sound plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIText : Component { }

    public class GUITexture : Component
    {
        public Texture2D texture;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object { }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Texture2D mainTexture;

        public void SetColor(string name, Color color) { values[name] = color; }

        public void SetFloat(string name, float value) { values[name] = value; }

        public float GetFloat(string name) { object value; return values.TryGetValue(name, out value) ? (float)value : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set, since nothing here stops the system; in Unity it turns
        /// false when the system stops or finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
