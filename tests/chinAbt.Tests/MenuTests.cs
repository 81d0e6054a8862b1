/*
 * Tests the menu scene through the shared harness. Each test writes a save for student 8, logs in
 * with the harness's command lists, then sends scene_manager and button commands. It checks the
 * printed scene, show and anim lines against GameData's shared fields. Flags start from TourDone
 * with at most one entry switched, so only the flag under test differs between runs.
 */
using System.Linq;
using Xunit;

namespace chinAbt.Tests
{
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Goes through the map. TourDone leaves stage 5's flag (index 6) at 0, so the last scene
        /// is the intro. GameData keeps unit 2, stage 5 and challenge true.
        /// </summary>
        [Fact]
        public void TheMenuSetsUnitDifficultyAndStageAndOpensTheStage()
        {
            Student("8", TourDone);

            string[] lines = Play(LogIn("8").Concat(new[] { "call scene_manager showMap", "call scene_manager chooseUnit 2",
                "call scene_manager chooseDifficulty true", "call scene_manager enterStage 5" }));

            Assert.Equal("scene chinAbt_05_pair_intro", lines.Last(l => l.StartsWith("scene")));
            NoError(lines);
            Assert.Equal((2, 5, true), (GameData.unitNum, GameData.stageNum, GameData.challengeDifficulty_bool));
        }

        [Theory]
        [InlineData(4, 2, "chinAbt_04_multyChoice")]
        [InlineData(5, 6, "chinAbt_05_pair")]
        [InlineData(6, 7, "chinAbt_06_catchBall")]
        [InlineData(7, 8, "chinAbt_07_puzzle")]
        public void AStageOpensOnItsIntroUntilTheIntrosFlagIsSet(int stage, int flag, string scene)
        {
            // Runs each stage twice. With its flag at 0 the intro opens, and with it at 1 the
            // stage itself does. For example, stage 7 with index 8 unset gives
            // chinAbt_07_puzzle_intro.
            foreach (bool seen in new[] { false, true })
            {
                string[] flags = TourDone.Split(',');
                flags[flag] = seen ? "1" : "0";
                Student("8", string.Join(",", flags));

                string[] lines = Play(LogIn("8").Append($"call scene_manager enterStage {stage}"));

                Assert.Equal("scene " + scene + (seen ? "" : "_intro"), lines.Last(l => l.StartsWith("scene")));
            }
        }

        [Fact]
        public void TheMapIsShownExactlyWhenShowMapIsSet()
        {
            Student("8", TourDone);

            // The first run leaves map_obj inactive. The second run goes through toReading and
            // btn_4, and map_obj then prints active at (0, 0).
            Assert.EndsWith(" inactive", Play(LogIn("8").Append("show map_obj")).Last());
            Assert.Equal("map_obj (0, 0)", Play(LogIn("8").Concat(new[] { "call scene_manager toReading", "click btn_4", "show map_obj" })).Last());
        }

        [Fact]
        public void TheUnlockAnimationPlaysOnce()
        {
            Student("8", TourDone);
            // Set before logging in, so the first menu entry plays map_unlock and clears the flag.
            // Reopening the menu through setUp_box prints the menu scene a second time with no
            // second animation.
            GameData.playMapAni_bool = true;

            string[] lines = Play(LogIn("8").Append("call setUp_box question"));

            Assert.Equal(2, lines.Count(l => l == "scene chinAbt_02_menu"));
            Assert.Single(lines, "anim map_obj map_unlock");
            Assert.False(GameData.playMapAni_bool);
        }
    }
}
