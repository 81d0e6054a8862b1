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
            ["chinAbt_01_logIn"] = Scenes.LogIn,
            ["chinAbt_02_menu_intro"] = Scenes.MenuIntro,
            ["chinAbt_02_menu"] = Scenes.Menu,
            ["chinAbt_03_reading_intro"] = Scenes.ReadingIntro,
            ["chinAbt_03_reading"] = Scenes.Reading,
            ["chinAbt_04_multyChoice_intro"] = Scenes.QuizIntro,
            ["chinAbt_04_multyChoice"] = Scenes.Quiz,
            ["chinAbt_05_pair_intro"] = Scenes.PairIntro,
            ["chinAbt_05_pair"] = Scenes.Pair,
            ["chinAbt_06_catchBall_intro"] = Scenes.CatchBallIntro,
            ["chinAbt_06_catchBall"] = Scenes.CatchBall,
            ["chinAbt_07_puzzle_intro"] = Scenes.PuzzleIntro,
            ["chinAbt_07_puzzle"] = Scenes.Puzzle,
            ["chinAbt_08_scoreBoard_intro"] = Scenes.ScoreBoardIntro,
            ["chinAbt_08_scoreBoard"] = Scenes.ScoreBoard,
        };

        public static readonly Dictionary<string, Func<GameObject>> prefabs = new()
        {
            ["abtImg_res"] = Prefabs.AbtImg,
            ["obj_res"] = Prefabs.ObjRes,
            ["star_res"] = Prefabs.Star,
            ["slate_res"] = Prefabs.Slate,
        };

        public static void Install()
        {
            // Only names in these tables can be built, and any other name gives the engine null,
            // where Unity would need the scene in its build settings.
            Engine.SceneBuilder = name => scenes.GetValueOrDefault(name);
            Engine.PrefabBuilder = name => prefabs.TryGetValue(name, out Func<GameObject> build) ? build() : null;
        }
    }
}
