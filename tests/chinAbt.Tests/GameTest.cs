using System;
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
    /// drives the game through the Player's commands, as the start does.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "chinAbt_" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Resources", "textData"));
            Application.dataPath = folder;
            GameData.abtCode = "0001020304050607";
            GameData.showMap_bool = GameData.playMapAni_bool = GameData.challengeDifficulty_bool = false;
            GameData.setUpBox_bool = GameData.scoreStageAni_bool = false;
        }

        public void Dispose() => Directory.Delete(folder, true);

        protected string FilePath(string student) => Path.Combine(folder, "Resources", "textData", $"studentData_{student}.txt");

        /// <summary>A save file: units' lines split by '|', the rest of the five units zero.</summary>
        protected void Student(string student, string flags, string treasures = "", string crowns = "", string volumes = "100,100")
        {
            string Units(string units) => string.Join("\n", units.Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Concat(Enumerable.Repeat("0,0,0,0", 5)).Take(5));
            File.WriteAllText(FilePath(student), $"{Units(treasures)}\n{Units(crowns)}\n{flags}\n{volumes}");
        }

        protected string[] Saved(string student) => File.ReadAllText(FilePath(student)).Split('\n');

        /// <summary>The printed lines of a run: a fixed seed, then the commands, then quit.</summary>
        protected static string[] Run(params string[] commands)
        {
            var output = new StringWriter();
            Session.Run(new StringReader(string.Join("\n", new[] { "seed 1" }.Concat(commands))), output);
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
        }

        /// <summary>Logs student in; the run goes on with the commands.</summary>
        protected static string[] LogIn(string student, params string[] commands) =>
            Run(new[] { "type studentNum_obj " + student, "call scene_manager logIn" }.Concat(commands).ToArray());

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
