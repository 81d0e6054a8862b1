// Stands in for the Unity editor's scene and prefab files (not Unity itself): helpers that make
// objects in code, named after the script fields that point at them, with blank placeholder art.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Build
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly string[] symbolArrays = { "abt_audClip", "onlyImg", "abtImg", "onlyAbt", "abtTxtP1", "abtTxtP2", "abtTxtP3", "abtTxtP4" };

        /// <summary>An object at (x, y), a root or a child of parent.</summary>
        public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        public static GameObject With<T>(this GameObject go) where T : Component, new()
        {
            go.AddComponent<T>();
            return go;
        }

        public static GameObject Off(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static GameObject Box(this GameObject go, float width, float height, bool trigger = false)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return go;
        }

        /// <summary>A script with the given fields set and its empty art fields filled.</summary>
        public static T Script<T>(this GameObject go, params (string field, object value)[] fields) where T : MonoBehaviour, new()
        {
            T script = go.AddComponent<T>();
            foreach (var (field, value) in fields) Link(script, field, value);
            Art(script);
            return script;
        }

        /// <summary>A clickable button: a box, and a script that knows its number.</summary>
        public static GameObject Button<T>(this GameObject go, string numberField, int number, float width = 16, float height = 10) where T : MonoBehaviour, new()
        {
            go.Box(width, height).Script<T>((numberField, number));
            return go;
        }

        public static void Link(object target, string field, object value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f == null) continue;
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        /// <summary>An object named after the script's field, which then points at it.</summary>
        public static GameObject Field(MonoBehaviour script, string field, float x = 0, float y = 0, GameObject parent = null)
        {
            GameObject go = Obj(field, x, y, parent);
            Link(script, field, go);
            return go;
        }

        /// <summary>
        /// Blank placeholder art: each empty Sprite or AudioClip field is named after the field, and
        /// element I of an array after FIELD_I; symbol arrays hold 37, others 10.
        /// </summary>
        static void Art(object script)
        {
            foreach (FieldInfo f in script.GetType().GetFields(Fields))
            {
                Type element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (f.GetValue(script) != null || (element != typeof(Sprite) && element != typeof(AudioClip))) continue;
                if (!f.FieldType.IsArray)
                {
                    f.SetValue(script, Activator.CreateInstance(element, f.Name));
                    continue;
                }
                var array = Array.CreateInstance(element, symbolArrays.Contains(f.Name) ? 37 : 10);
                for (int i = 0; i < array.Length; i++) array.SetValue(Activator.CreateInstance(element, $"{f.Name}_{i}"), i);
                f.SetValue(script, array);
            }
        }

        /// <summary>The sound manager of every scene, its three sources on children.</summary>
        public static void SoundManager()
        {
            GameObject go = Obj("soundManager");
            AudioSource Source(string name) => Obj(name, 0, 0, go).AddComponent<AudioSource>();
            go.Script<soundManager_script>(("main_audSor", Source("main_audSor")), ("sub_audSor", Source("sub_audSor")), ("bgm_audSor", Source("bgm_audSor")));
        }

        /// <summary>The settings box, hidden, with its effect and music sliders.</summary>
        public static void SetUpBox(string targetScene)
        {
            GameObject box = Obj("setUp_box");
            box.Script<setUp_script>(("targetScene", targetScene));
            VolumeSlider(box, "effect_slider", 1, 10);
            VolumeSlider(box, "music_slider", 2, -10);
            box.Off();
        }

        static void VolumeSlider(GameObject box, string name, int group, float y)
        {
            GameObject go = Obj(name, 0, y, box);
            go.Script<customizeSlider_script>(("audioGrp_num", group), ("target_sli", go.AddComponent<Slider>()), ("sliderFill_obj", Obj("fill", 0, 0, go)));
        }

        /// <summary>A stage's final score box, hidden, with its two hidden pointers.</summary>
        public static GameObject FinalScoreBox(MonoBehaviour script, string field)
        {
            GameObject box = Field(script, field).With<AudioSource>().With<Animator>();
            box.Script<finalScoreBox_script>(("pointer_obj1", Obj("pointer_obj1", -20, 0, box).Off()), ("pointer_obj2", Obj("pointer_obj2", 20, 0, box).Off()));
            return box.Off();
        }
    }
}
