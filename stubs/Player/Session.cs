// Stands in for the Unity player (not Unity itself): the typed commands that press, move, call
// and show what a player would, on the scenes that the registry builds.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static class Session
    {
        public const string FirstScene = "chinAbt_01_logIn";

        /// <summary>A command that names what is not there.</summary>
        class CommandError : Exception
        {
            public CommandError(string message) : base(message) { }
        }

        /// <summary>Runs the game from the first scene until quit or the end of the input.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            Engine.Reset(output);
            Registry.Install();
            SceneManager.LoadScene(FirstScene);
            Engine.Step();
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                try
                {
                    Command(words);
                }
                catch (CommandError e)
                {
                    Engine.Log("error " + e.Message);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    Engine.Log("error bad command: " + line.Trim());
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        static void Command(string[] w)
        {
            switch (w[0])
            {
                case "click":
                    GameObject shown = Engine.Find(w[1], true);
                    BoxCollider2D box = shown?.GetComponent<BoxCollider2D>();
                    if (box == null || !box.enabled) Engine.Log("nothing to click: " + w[1]);
                    else Press(shown);
                    break;
                case "clickat":
                    float x = Number(w[1]), y = Number(w[2]);
                    // The world point becomes a pixel at a fixed ten per unit from the screen's
                    // centre, whereas Unity takes that mapping from a camera.
                    Point(x, y);
                    GameObject hit = Engine.HitAt(x, y);
                    if (hit != null) Press(hit);
                    else Engine.Step();
                    break;
                case "mouse":
                    Point(Number(w[1]), Number(w[2]));
                    Engine.Step();
                    break;
                case "key":
                    Engine.PressKey(w[1]);
                    Engine.Step();
                    break;
                case "call":
                    Call(Named(w[1]), w[2], w.Length > 3 ? w[3] : null);
                    Engine.Step();
                    break;
                case "type":
                    Named(w[1]).GetComponent<InputField>().text = string.Join(' ', w.Skip(2));
                    break;
                case "slide":
                    GameObject slider = Named(w[1]);
                    slider.GetComponent<Slider>().value = Number(w[2]);
                    // Setting value on a Unity Slider raises onValueChanged, which reaches a
                    // script only through a listener; here sliderFillMove is called directly once
                    // the value is set.
                    Engine.Call(slider.GetComponent<customizeSlider_script>(), "sliderFillMove");
                    break;
                case "move":
                    Named(w[1]).transform.localPosition = new Vector3(Number(w[2]), Number(w[3]), 0);
                    break;
                case "wait":
                    // Time passes in equal steps of Engine.deltaTime, where Unity's frame time
                    // varies. The wait is rounded to whole steps, so a wait shorter than half a
                    // step runs none.
                    for (int i = (int)Math.Round(Number(w[1]) / Engine.deltaTime); i > 0 && !Engine.QuitRequested; i--) Engine.Step();
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(w[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    if (w.Length == 1)
                    {
                        foreach (GameObject root in Engine.Roots.ToList()) Show(root, "", true);
                    }
                    else
                    {
                        GameObject named = Named(w[1]);
                        Transform parent = named.transform.parent;
                        string path = "";
                        for (; parent != null; parent = parent.parent) path = parent.gameObject.name + "/" + path;
                        Show(named, path, false);
                    }
                    break;
                default:
                    throw new CommandError("unknown command: " + string.Join(' ', w));
            }
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>Pixel = (world + screen size / 20) × 10, the mapping that the scripts invert.</summary>
        static void Point(float x, float y) =>
            Input.mousePosition = new Vector3((x + Screen.width / 20f) * 10, (y + Screen.height / 20f) * 10, 0);

        static void Press(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponents().OfType<MonoBehaviour>().ToList()) Engine.Call(b, "OnMouseDown");
            Engine.Step();
        }

        /// <summary>An object by name, whether active or not, as a button's onClick holds it.</summary>
        static GameObject Named(string name) =>
            Engine.Find(name, false) ?? throw new CommandError("no object " + name);

        /// <summary>A method of the object itself or of one of its components, with one argument or none.</summary>
        static void Call(GameObject go, string method, string argument)
        {
            int count = argument == null ? 0 : 1;
            foreach (object target in new object[] { go }.Concat(go.GetComponents()))
            {
                MethodInfo m = Engine.FindMethod(target.GetType(), method, count);
                if (m == null) continue;
                object[] args = count == 0 ? Array.Empty<object>()
                    : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                Engine.Call(target, method, args);
                return;
            }
            throw new CommandError($"no method {method} on {go.name}");
        }

        static void Show(GameObject go, string path, bool activeOnly)
        {
            if (activeOnly && !go.activeInHierarchy) return;
            path += go.name;
            Engine.Log(path + Describe(go));
            foreach (Transform child in go.transform.Children.ToList()) Show(child.gameObject, path + "/", activeOnly);
        }

        static string Text(float f) => f.ToString(CultureInfo.InvariantCulture);

        static string Describe(GameObject go)
        {
            Vector3 p = go.transform.localPosition;
            var line = new StringBuilder($" ({Text(p.x)}, {Text(p.y)})");
            if (!go.activeInHierarchy) line.Append(" inactive");
            SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
            Sprite sprite = renderer?.sprite ?? go.GetComponent<Image>()?.sprite;
            if (sprite != null) line.Append(" sprite=" + sprite.name);
            if (renderer != null && renderer.color.a != 1) line.Append(" alpha=" + Text(renderer.color.a));
            string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
            if (text != null) line.Append($" text=\"{text}\"");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) line.Append(" value=" + Text(slider.value));
            Animator animator = go.GetComponent<Animator>();
            if (animator?.state != null) line.Append(" state=" + animator.state);
            if (animator != null) foreach (string parameter in animator.parameters) line.Append(" " + parameter);
            if (go.GetComponent<BoxCollider2D>()?.enabled == false) line.Append(" collider=off");
            return line.ToString();
        }
    }
}
