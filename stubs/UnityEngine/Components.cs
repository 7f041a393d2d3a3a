// Stands in for the Unity engine (part 6: camera, rendering, sound, animation components).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() is Camera cam) return cam;
                return null;
            }
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        Material shared;
        internal bool instanced;
        public bool enabled = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }
        // Unity gives each renderer its own copy of the material on first use.
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material((Shader)null) { name = "Default-Material (Instance)" }; instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool isPlaying { get { return playing != null; } }
        public bool Play() { return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) { playing = animation; }
        public void CrossFade(string animation, float fadeLength) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
        public void Stop() { playing = null; }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();
        T Get<T>(string name) { return values.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { values[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetTrigger(string name) { values[name] = true; }
        public void ResetTrigger(string name) { values.Remove(name); }
    }
}
