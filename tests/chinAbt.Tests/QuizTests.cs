using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace chinAbt.Tests
{
    public class QuizTests : GameTest
    {
        /// <summary>
        /// Enters the quiz through its intro from the menu. btn_2 turns inactive after a press, so
        /// the test reactivates it before each later press.
        /// </summary>
        static readonly string[] FromTheMenuIntro = { "call intro_maneger btnDown 4", "click btn_2", "call btn_2 SetActive true",
            "click btn_2", "call btn_2 SetActive true", "click btn_2" };

        static scene4_formal_main_multyChoice_script Quiz => Named("scene_manager").GetComponent<scene4_formal_main_multyChoice_script>();

        static List<GameObject> Chips(bool right) =>
            Shown("obj_res(Clone)").Where(c => (c.GetComponent<objImgCtr_script>().assignAnswer_num == Quiz.answerSerial_num) == right).ToList();

        static IEnumerable<string> RightChips()
        {
            foreach (GameObject chip in Chips(true)) yield return "clickat " + At(chip);
        }

        static IEnumerable<string> EveryQuestion()
        {
            for (int question = 0; question < 8; question++)
            {
                foreach (string click in RightChips()) yield return click;
                yield return "click nextBtn_obj";
            }
        }

        [Fact]
        public void TheQuizIntroStepsOnButtons1And2AndItsThirdPressOpensTheQuiz()
        {
            // Index 2 at 0 sends btnDown 4 to the quiz intro, and finishing it sets that index.
            Student("8", "1,1,0,0,0,0,0,0,0,0");

            string[] lines = Play(LogIn("8").Concat(new[] { "call intro_maneger btnDown 4", "click btn_1", "click btn_2", "show btn_2",
                "click btn_1", "call btn_2 SetActive true", "click btn_2", "call btn_2 SetActive true", "click btn_2" }));

            InOrder(lines, "scene chinAbt_04_multyChoice_intro", "anim diamondObj diamond_introIdle", "anim intro_Maniger S4_intro_03",
                "anim diamondObj acquireChip=5", "anim intro_Maniger S4_intro_04", "btn_2 (40, -40) inactive", "anim intro_Maniger S4_intro_05",
                "anim intro_Maniger S4_intro_06", "scene chinAbt_04_multyChoice");
            Assert.StartsWith("1,1,1,0,", Saved("8")[10]);
        }

        [Fact]
        public void APracticeQuizFillsADiamondAQuestionAndSavesTheTreasure()
        {
            // The saved 2 plus one per question gives score and treasure 10.
            Student("8", "1,1,1,0,0,0,0,0,0,0", treasures: "2,0,0,0");
            int chips = 0, rightChips = 0;
            IEnumerable<string> Check()
            {
                chips = Shown("obj_res(Clone)").Count;
                rightChips = Chips(true).Count;
                yield break;
            }

            string[] lines = Play(LogIn("8").Concat(FromTheMenuIntro).Concat(Check()).Concat(EveryQuestion())
                .Concat(new[] { "show score_txt", "show finalScoreBox_img", "click btn_2" }));

            NoError(lines);
            // Each question deals 12 chips, 5 of them right, and a full pick prints acquireChip=5.
            Assert.Equal((12, 5), (chips, rightChips));
            Assert.Equal(8, lines.Count(l => l == "anim diamond_obj acquireChip=5"));
            InOrder(lines, "anim finalScoreBox_img finalScoreBox_practice", "score_txt (-80, -60) text=\"10\"",
                "finalScoreBox_img (0, 0) state=finalScoreBox_practice", "scene chinAbt_02_menu_intro");
            Assert.Equal("10,0,0,0", Saved("8")[0]);
            Assert.StartsWith("1,1,1,1,0,", Saved("8")[10]);
        }

        [Fact]
        public void AChipCountsOnce()
        {
            Student("8", TourDone);
            string chip = null;
            IEnumerable<string> Twice()
            {
                // The same position twice: the already counted chip gives no second animation and
                // no second symbol sound.
                chip = "clickat " + At(Chips(true)[0]);
                yield return chip;
                yield return chip;
            }

            string[] lines = Play(Enter("8", 4).Concat(Twice()));

            Assert.Single(lines, l => l.StartsWith("anim diamond_obj acquireChip="));
            Assert.Single(lines, l => l.StartsWith("sound main_audSor abt_audClip_"));
        }

        [Fact]
        public void AChallengeWaitsBehindTheHoldScreenAndOneWrongPickEndsTheQuestion()
        {
            Student("8", TourDone);
            IEnumerable<string> WrongThenRight()
            {
                yield return "clickat " + At(Chips(false)[0]);
                yield return "clickat " + At(Chips(true)[0]);
            }

            // While holding, score_txt is empty. One wrong pick plays sound 1, hides hold_obj and
            // shows next, so the following right pick fills nothing.
            string[] lines = Play(Enter("8", 4, challenge: true).Concat(new[] { "show hold_obj", "show score_txt", "call scene_manager setUpStage" })
                .Concat(WrongThenRight()).Concat(new[] { "show hold_obj", "show nextBtn_obj" }));

            InOrder(lines, "sound main_audSor holdLines_audClip", "hold_obj (0, 0)", "score_txt (-80, -60) text=\"\"",
                "sound sub_audSor soundEffict_audClip_1", "hold_obj (0, 0) inactive", "nextBtn_obj (-50, -30)");
            Assert.DoesNotContain(lines, l => l.StartsWith("anim diamond_obj acquireChip"));
        }

        [Fact]
        public void TheMeteorEndsAChallengeQuestionAfterSixSecondsASymbol()
        {
            Student("8", TourDone);

            // 47.5 s without a pick leaves next hidden. One more second brings the meteor
            // explosion, gameOver_bool and the next button.
            string[] lines = Play(Enter("8", 4, challenge: true).Concat(new[] { "call scene_manager setUpStage", "wait 47.5", "show nextBtn_obj", "wait 1" }));

            InOrder(lines, "nextBtn_obj (-50, -30) inactive", "anim meteor_obj meteor_explode");
            Assert.True(Quiz.gameOver_bool);
            Assert.True(Named("nextBtn_obj").activeSelf);
        }

        [Fact]
        public void AFullDiamondOnEveryChallengeQuestionGivesACrownAndTheMapAnimation()
        {
            // 1 + 8 = 9 treasure and a first crown for stage 4, which also plays map_unlock on
            // returning to the menu.
            Student("8", TourDone, treasures: "1,0,0,0");

            string[] lines = Play(Enter("8", 4, challenge: true).Append("call scene_manager setUpStage").Concat(EveryQuestion()).Append("click btn_2"));

            NoError(lines);
            InOrder(lines, "anim finalScoreBox_img finalScoreBox_fail", "anim finalScoreBox_img finalScoreBox_success", "scene chinAbt_02_menu");
            Assert.Equal("9,0,0,0", Saved("8")[0]);
            Assert.Equal("1,0,0,0", Saved("8")[5]);
            Assert.True(GameData.showMap_bool);
            Assert.Contains("anim map_obj map_unlock", lines);
        }

        [Fact]
        public void TreasureStopsAt999AndCrownsAt99()
        {
            // 995 + 8 is held at 999, and a crown count already at 99 stays there without the map
            // animation.
            Student("8", TourDone, treasures: "995,0,0,0", crowns: "99,0,0,0");

            Play(Enter("8", 4, challenge: true).Append("call scene_manager setUpStage").Concat(EveryQuestion()));

            Assert.Equal("999,0,0,0", Saved("8")[0]);
            Assert.Equal("99,0,0,0", Saved("8")[5]);
            Assert.False(GameData.playMapAni_bool);
        }
    }
}
