// Stands in for Unity's built-in components (not Unity itself): they hold what the scripts set,
// and the sound and animation calls print a line as they happen.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() => Engine.Log($"sound {name} {(clip == null ? "none" : clip.name)}");

        public void Stop()
        {
        }
    }

    public class Animator : Behaviour
    {
        public string state;
        /// <summary>The parameters in the order they were first set, as "NAME=VALUE".</summary>
        public System.Collections.Generic.List<string> parameters = new();

        public void Play(string stateName)
        {
            state = stateName;
            Engine.Log($"anim {name} {stateName}");
        }

        public void SetInteger(string parameter, int value) => Set(parameter, value.ToString());

        public void SetBool(string parameter, bool value) => Set(parameter, value ? "true" : "false");

        void Set(string parameter, string value)
        {
            int at = parameters.FindIndex(p => p.StartsWith(parameter + "="));
            if (at < 0) parameters.Add(parameter + "=" + value);
            else parameters[at] = parameter + "=" + value;
            Engine.Log($"anim {name} {parameter}={value}");
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
    }
}
