// Stands in for the Unity engine: camera, rendering, sound, animation components.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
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
        public Material(Shader shader) { name = shader != null ? shader.name : ""; }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        Material shared;
        [System.NonSerialized] bool instanced;
        public bool enabled = true;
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
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which never becomes false again, while Unity clears it when
        /// the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Plays nothing and always returns true, while Unity returns false when the clip cannot be
        /// played.
        /// </summary>
        public bool Play(string animation) { return true; }
    }
}
