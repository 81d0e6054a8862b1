using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace chinAbt.Tests
{
    /// <summary>
    /// Each test saves into a folder of its own, starts from GameData's shared state cleared and
    /// drives the game through the Player's commands, as the start does. A test's commands may
    /// be an iterator, which looks at the scene before it gives the next command.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "chinAbt_" + Guid.NewGuid().ToString("N"));
        StringWriter output = new();

        protected GameTest()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Resources", "textData"));
            Application.dataPath = folder;
            GameData.abtCode = "0001020304050607";
            GameData.unitNum = GameData.stageNum = 0;
            GameData.showMap_bool = GameData.playMapAni_bool = GameData.challengeDifficulty_bool = false;
            GameData.setUpBox_bool = GameData.scoreStageAni_bool = false;
        }

        public void Dispose() => Directory.Delete(folder, true);

        protected const string TourDone = "1,1,1,1,1,1,0,0,0,0";

        protected string FilePath(string student) => Path.Combine(folder, "Resources", "textData", $"studentData_{student}.txt");

        /// <summary>A save file: units' lines split by '|', the rest of the five units zero.</summary>
        protected void Student(string student, string flags, string treasures = "", string crowns = "", string volumes = "100,100")
        {
            string Units(string units) => string.Join("\n", units.Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Concat(Enumerable.Repeat("0,0,0,0", 5)).Take(5));
            File.WriteAllText(FilePath(student), $"{Units(treasures)}\n{Units(crowns)}\n{flags}\n{volumes}");
        }

        protected string[] Saved(string student) => File.ReadAllText(FilePath(student)).Split('\n');

        /// <summary>What the run has printed so far.</summary>
        protected string[] Output => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();

        class Commands(IEnumerator<string> commands) : TextReader
        {
            public override string ReadLine() => commands.MoveNext() ? commands.Current : null;
        }

        /// <summary>The printed lines of a run: a fixed seed, then the commands, then the end of the input.</summary>
        protected string[] Play(IEnumerable<string> commands)
        {
            output = new StringWriter();
            Session.Run(new Commands(new[] { "seed 1" }.Concat(commands).GetEnumerator()), output);
            return Output;
        }

        protected string[] Run(params string[] commands) => Play(commands);

        protected static IEnumerable<string> LogIn(string student) => new[] { "type studentNum_obj " + student, "call scene_manager logIn" };

        /// <summary>Logs the student in and opens a stage in practice or challenge.</summary>
        protected static IEnumerable<string> Enter(string student, int stage, bool challenge = false) => LogIn(student)
            .Concat(new[] { "call scene_manager chooseUnit 1", $"call scene_manager chooseDifficulty {challenge}", $"call scene_manager enterStage {stage}" });

        /// <summary>The active objects of that name in the scene.</summary>
        protected static List<GameObject> Shown(string name) => Engine.AllObjects().Where(go => go.name == name && go.activeInHierarchy).ToList();

        protected static GameObject Named(string name) => Engine.Find(name, false);

        protected static string At(GameObject go) => string.Format(CultureInfo.InvariantCulture, "{0} {1}",
            go.transform.WorldPosition.x, go.transform.WorldPosition.y);

        protected static void NoError(string[] lines) => Assert.DoesNotContain(lines, l => l.StartsWith("error"));

        /// <summary>Asserts that the lines hold these in this order, with others between.</summary>
        protected static void InOrder(string[] lines, params string[] expected)
        {
            int at = 0;
            foreach (string e in expected)
            {
                while (at < lines.Length && lines[at] != e) at++;
                Assert.True(at < lines.Length, $"missing in order: {e}\n{string.Join("\n", lines)}");
                at++;
            }
        }
    }
}
