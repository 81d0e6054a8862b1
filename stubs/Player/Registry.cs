// Stands in for the Unity player's build (not Unity itself): the scenes and prefabs that it can
// build by name, in code, as the editor's scene and prefab files would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class Registry
    {
        public static readonly Dictionary<string, Action> scenes = new()
        {
        };

        public static readonly Dictionary<string, Func<GameObject>> prefabs = new()
        {
        };

        public static void Install()
        {
            Engine.SceneBuilder = name => scenes.GetValueOrDefault(name);
            Engine.PrefabBuilder = name => prefabs.TryGetValue(name, out Func<GameObject> build) ? build() : null;
        }
    }
}
