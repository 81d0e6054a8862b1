/*
 * Tests stage 7, where slates each carrying one section of a symbol go into four slots and the key
 * hole checks them. Hint reads targetNum from the shown symbol picture. Options are the loose
 * slates (chast_bool false), and Slot picks the nth slate with chast_bool set. Slots gives the
 * click positions for slots 0..3. Solve fills slot n with the option whose enterAbt_num equals the
 * hint and whose enterSection_num equals n. EveryQuestion adds the key hole and next for eight
 * questions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace chinAbt.Tests
{
    public class PuzzleTests : GameTest
    {
        /// <summary>
        /// TourDone with index 8 set, so stage 7 opens without its intro.
        /// </summary>
        const string PuzzleSeen = "1,1,1,1,1,1,1,1,1,0";
        /// <summary>
        /// World positions as At formats them: slots 0 and 1 share y -6.2, and slots 2 and 3 share
        /// y -23.1.
        /// </summary>
        static readonly string[] Slots = { "-17.3 -6.2", "-0.4 -6.2", "-17.3 -23.1", "-0.4 -23.1" };

        static int Hint => Shown("abtImg_res(Clone)")[0].GetComponent<abImgCtr_script>().targetNum;

        static List<scene7_formal_slate_puzzle_script> Options =>
            Shown("slate_res(Clone)").Select(s => s.GetComponent<scene7_formal_slate_puzzle_script>()).Where(s => !s.chast_bool).ToList();

        static scene7_formal_slate_puzzle_script Slot(int slot) =>
            Shown("slate_res(Clone)").Select(s => s.GetComponent<scene7_formal_slate_puzzle_script>()).Where(s => s.chast_bool).ElementAt(slot);

        /// <summary>
        /// Gives null when the renderer has no sprite.
        /// </summary>
        static string Sprite(GameObject go) => go.GetComponent<SpriteRenderer>().sprite?.name;

        /// <summary>Each slot takes the section of the hint's symbol that it asks for.</summary>
        static IEnumerable<string> Solve()
        {
            for (int slot = 0; slot < 4; slot++)
            {
                // Options is read again for every slot, and a placed slate turns inactive, so it
                // is no longer offered.
                yield return "clickat " + At(Options.First(o => o.enterAbt_num == Hint && o.enterSection_num == slot).gameObject);
                yield return "clickat " + Slots[slot];
            }
        }

        static IEnumerable<string> EveryQuestion()
        {
            for (int question = 0; question < 8; question++)
            {
                foreach (string click in Solve()) yield return click;
                yield return "click keyHole_obj";
                yield return "click nextBtn_obj";
            }
        }

        [Fact]
        public void ThePuzzleIntroMovesTheSlateWithThePointerAndItsSecondPassOpensTheStage()
        {
            Student("8", TourDone);

            // Eight presses step the intro from 03 to 09. The slate follows the pointer after
            // btn_1, rests at (55, 0) after btn_2, and the eighth press opens the stage.
            string[] lines = Play(Enter("8", 7).Concat(new[] { "click btn_1", "mouse 10 20", "show slate_obj", "click btn_2", "show slate_obj",
                "click btn_3", "click btn_4", "click btn_1", "click btn_2", "click btn_3", "click btn_4" }));

            InOrder(lines, "scene chinAbt_07_puzzle_intro", "anim intro_maneger S7_intro_03", "slate_obj (0, 30)", "anim intro_maneger S7_intro_04",
                "slate_obj (55, 0)", "sound sub_audSor soundEffict_audClip_4", "anim intro_maneger S7_intro_05", "anim intro_maneger S7_intro_06",
                "anim intro_maneger S7_intro_07", "anim intro_maneger S7_intro_08", "sound sub_audSor soundEffict_audClip_1",
                "anim intro_maneger S7_intro_09", "scene chinAbt_07_puzzle");
            // Only index 8 changes from TourDone.
            Assert.Equal("1,1,1,1,1,1,0,0,1,0", Saved("8")[10]);
        }

        [Fact]
        public void APracticePuzzleOpensTheChestForEachRightAnswerAndSavesTheTreasure()
        {
            // Each right check adds one to the saved 7, so eight questions leave 15.
            Student("8", PuzzleSeen, treasures: "0,0,0,7");
            var dealt = new List<string>();
            string hintSprite = null;
            IEnumerable<string> Look()
            {
                // Keeps the picture's name with targetNum so the test can check they carry the
                // same number.
                hintSprite = Sprite(Shown("abtImg_res(Clone)")[0]) + " " + Hint;
                // Groups the loose slates by symbol. One group matches the hint and one is a
                // decoy, and each holds sections 0 to 3.
                dealt.AddRange(Options.GroupBy(o => o.enterAbt_num).Select(g => (g.Key == Hint) + ":" + string.Join(",", g.Select(o => o.enterSection_num).OrderBy(n => n))));
                foreach (string click in Solve()) yield return click;
                yield return "show slate_res(Clone)";
                yield return "click keyHole_obj";
                yield return "show treasureChest_obj";
                yield return "show scoreTxt_obj";
                yield return "click nextBtn_obj";
            }

            // Skip(10) drops the first question's ten commands (four slot pairs, key hole, next),
            // which Look has already sent.
            string[] lines = Play(Enter("8", 7).Concat(Look()).Concat(EveryQuestion().Skip(10)).Append("show finalScoreBox_obj"));

            NoError(lines);
            Assert.Equal($"onlyImg_{hintSprite.Split(' ')[1]} {hintSprite.Split(' ')[1]}", hintSprite);
            Assert.Equal(new[] { "False:0,1,2,3", "True:0,1,2,3" }, dealt.OrderBy(d => d));
            InOrder(lines, "sound sub_audSor soundEffict_audClip_3", "treasureChest_obj (-60, 25) sprite=chestOpen_img", "scoreTxt_obj (-85, 50) text=\"8\"",
                "anim finalScoreBox_obj finalScoreBox_practice", "finalScoreBox_obj (0, 0) state=finalScoreBox_practice");
            // One chest-opening sound per question, 8 in all.
            Assert.Equal(8, lines.Count(l => l == "sound sub_audSor soundEffict_audClip_3"));
            Assert.Equal("0,0,0,15", Saved("8")[0]);
        }

        [Fact]
        public void AnOptionFollowsThePointerUntilASlotTakesItAndAnEmptyClickEmptiesTheSlot()
        {
            Student("8", PuzzleSeen);
            var seen = new List<string>();
            IEnumerable<string> Place()
            {
                scene7_formal_slate_puzzle_script option = Options[0];
                yield return "clickat " + At(option.gameObject);
                // A pointer at (30, -60) puts the held slate at (20, -50), and its collider is off
                // while it is held.
                yield return "mouse 30 -60";
                seen.Add(At(option.gameObject) + " " + option.GetComponent<BoxCollider2D>().enabled);
                yield return "clickat " + Slots[1];
                // Slot 1 now shows sprite abtTxtP{section + 1}_{symbol} at alpha 1, and the slate
                // itself is inactive.
                seen.Add($"{option.gameObject.activeSelf} {Sprite(Slot(1).slateTxt_obj)} {Slot(1).slateTxt_obj.GetComponent<SpriteRenderer>().color.a}");
                seen.Add($"abtTxtP{option.enterSection_num + 1}_{option.enterAbt_num} 1");
                // A click on the filled slot with nothing held brings the slate back and leaves
                // the slot empty at alpha 0.
                yield return "clickat " + Slots[1];
                seen.Add($"{option.gameObject.activeSelf} {Slot(1).haveAnswer_bool} {Slot(1).slateTxt_obj.GetComponent<SpriteRenderer>().color.a}");
            }

            Play(Enter("8", 7).Concat(Place()));

            Assert.Equal("20 -50 False", seen[0]);
            Assert.Equal("False " + seen[2], seen[1]);
            Assert.Equal("True False 0", seen[3]);
        }

        [Fact]
        public void AWrongSlotAndAHeldSlateGoBackAtTheCheckInPractice()
        {
            Student("8", PuzzleSeen);
            string back = null;
            IEnumerable<string> Decoy()
            {
                // The decoy goes into slot 0 and a second slate is held. The practice check plays
                // sound 1 and sends both back: the decoy returns to its Xpos_flo/Ypos_flo, and the
                // next click on slot 1 finds nothing to place.
                scene7_formal_slate_puzzle_script decoy = Options.First(o => o.enterAbt_num != Hint);
                yield return "clickat " + At(decoy.gameObject);
                yield return "clickat " + Slots[0];
                yield return "clickat " + At(Options[1].gameObject);
                yield return "click keyHole_obj";
                yield return "clickat " + Slots[1];
                back = $"{decoy.gameObject.activeSelf} {At(decoy.gameObject) == $"{decoy.Xpos_flo} {decoy.Ypos_flo}"} {Slot(0).haveAnswer_bool} {Slot(1).haveAnswer_bool}";
            }

            string[] lines = Play(Enter("8", 7).Concat(Decoy()).Append("show nextBtn_obj"));

            Assert.Equal("True True False False", back);
            Assert.Contains("sound sub_audSor soundEffict_audClip_1", lines);
            // A wrong check in practice leaves the next button hidden.
            Assert.Equal("nextBtn_obj (85, -60) inactive", lines.Last());
        }

        [Fact]
        public void AChallengeWaitsBehindTheHoldScreenAndAWrongCheckBreaksTheKeyHoleUntilNext()
        {
            Student("8", PuzzleSeen);
            int answer = -1;
            IEnumerable<string> Check()
            {
                // Read before the check, because the sound printed after the wrong check is named
                // abt_audClip_ with this number.
                answer = Hint;
                yield return "click keyHole_obj";
            }

            // While the hold screen shows, the key hole's collider is off. The check with empty
            // slots breaks it until next restores the normal sprite.
            string[] lines = Play(Enter("8", 7, challenge: true).Concat(new[] { "show hold_obj", "show keyHole_obj", "call scene_manager setUpStage" })
                .Concat(Check()).Concat(new[] { "show keyHole_obj", "show nextBtn_obj", "click nextBtn_obj", "show keyHole_obj" }));

            InOrder(lines, "sound main_audSor holdLines_audClip", "hold_obj (0, 0)", "keyHole_obj (-60, -20) collider=off",
                $"sound main_audSor abt_audClip_{answer}", "keyHole_obj (-60, -20) sprite=brokenKeyHole_img collider=off", "nextBtn_obj (85, -60)",
                "keyHole_obj (-60, -20) sprite=normalKeyHole_img");
        }

        [Theory]
        [InlineData("", "scene chinAbt_02_menu", false)]
        [InlineData("0,0,0,2", "scene chinAbt_08_scoreBoard", false)]
        [InlineData("0,0,0,2|0,0,0,3|0,0,0,3|0,0,0,3|0,0,0,3", "scene chinAbt_08_scoreBoard", true)]
        public void EveryChallengeQuestionRightGivesACrownAndTheThirdOpensTheFinish(string crowns, string scene, bool everyUnit)
        {
            // Row 5 is the first unit's crowns. Stage 7's column goes from 0 to 1, or from 2 to 3,
            // and the third crown leads through btn_3 to the score board and the finish animation.
            Student("8", PuzzleSeen, crowns: crowns);

            string[] lines = Play(Enter("8", 7, challenge: true).Append("call scene_manager setUpStage").Concat(EveryQuestion()).Append("click btn_3"));

            NoError(lines);
            InOrder(lines, "anim finalScoreBox_obj finalScoreBox_fail", "anim finalScoreBox_obj finalScoreBox_success", scene);
            Assert.Equal(crowns == "" ? "0,0,0,1" : "0,0,0,3", Saved("8")[5]);
            // [^1..] takes the last flag. It is 1 in the case where the other four units already
            // hold 3 crowns there, and 0 otherwise.
            Assert.Equal(everyUnit ? "1" : "0", Saved("8")[10][^1..]);
            if (crowns != "") Assert.Contains("anim scene_manager finish=true", lines);
            else Assert.True(GameData.showMap_bool);
        }
    }
}
