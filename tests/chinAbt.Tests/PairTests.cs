using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace chinAbt.Tests
{
    public class PairTests : GameTest
    {
        /// <summary>
        /// TourDone with index 6 set, so entering stage 5 skips its intro.
        /// </summary>
        const string PairSeen = "1,1,1,1,1,1,1,0,0,0";

        static List<GameObject> Pieces(int type) => Shown("obj_res(Clone)").Where(o => o.GetComponent<objImgCtr_script>().btnType_btn == type).ToList();

        static int Symbol(GameObject piece) => piece.GetComponent<objImgCtr_script>().assignAnswer_num;

        /// <summary>
        /// Image 2 holds the symbol picture whose names the practice test compares; image 0 is the
        /// coin face checked after a wrong drop.
        /// </summary>
        static string Sprite(GameObject piece, int image) =>
            piece.GetComponent<objImgCtr_script>().targetImg_obj_array[image].GetComponent<SpriteRenderer>().sprite.name;

        /// <summary>Each coin picked and dropped on the card of its symbol, then next.</summary>
        static IEnumerable<string> Rounds(int rounds)
        {
            for (int round = 0; round < rounds; round++)
            {
                foreach (GameObject coin in Pieces(1))
                {
                    yield return "clickat " + At(coin);
                    // The cards are looked up after the coin click has run, so positions belong to
                    // the current deal.
                    yield return "clickat " + At(Pieces(2).First(card => Symbol(card) == Symbol(coin)));
                }
                // Reached once every coin shown at the start of the round has been dropped.
                yield return "click nextBtn_obj";
            }
        }

        [Fact]
        public void ThePairIntroMovesTheCoinWithThePointerAndItsSecondPassOpensTheStage()
        {
            Student("8", TourDone);

            // After btn_1, mouse 10 20 puts the cursor coin at the pointer; after btn_2 it sits at
            // (-100, -66). The six presses step the intro from 03 to 07, and the sixth opens the
            // stage.
            string[] lines = Play(Enter("8", 5).Concat(new[] { "click btn_1", "mouse 10 20", "show cursorCoin_obj", "click btn_2", "show cursorCoin_obj",
                "click btn_3", "click btn_1", "click btn_2", "click btn_3" }));

            InOrder(lines, "scene chinAbt_05_pair_intro", "anim intro_maneger S5_intro_03", "cursorCoin_obj (10, 20)", "anim intro_maneger S5_intro_04",
                "cursorCoin_obj (-100, -66)", "anim intro_maneger S5_intro_05", "anim intro_maneger S5_intro_06", "anim intro_maneger S5_intro_07",
                "scene chinAbt_05_pair");
            // Leaving the intro sets flag index 6, turning TourDone into PairSeen.
            Assert.Equal(PairSeen, Saved("8")[10]);
        }

        [Fact]
        public void APracticePairingCountsEachMatchedCoinAndSavesTheTreasure()
        {
            Student("8", PairSeen, treasures: "0,4,0,0");
            var cards = new List<string>();
            var coins = new List<string>();
            IEnumerable<string> Start()
            {
                // Taken before any move. The cards' pictures come in a shuffled order under seed
                // 1, and the coins' pictures come in symbol order 0..7.
                cards.AddRange(Pieces(2).Select(card => Sprite(card, 2)));
                coins.AddRange(Pieces(1).Select(coin => Sprite(coin, 2)));
                GameObject first = Pieces(1)[0];
                yield return "clickat " + At(first);
                // A wrong drop first, which plays sound 1 while the score still shows the saved 4.
                yield return "clickat " + At(Pieces(2).First(card => Symbol(card) != Symbol(first)));
                yield return "show scoreText_obj";
                yield return "clickat " + At(first);
                yield return "clickat " + At(Pieces(2).First(card => Symbol(card) == Symbol(first)));
                // Drops the already matched first coin again; the counts below show it adds
                // nothing.
                yield return "clickat " + At(first);
                yield return "clickat " + At(Pieces(2).First(card => Symbol(card) == Symbol(first)));
            }

            // Rounds(3) starts with the 7 coins still shown in the first round, so 7 + 8 + 8 plus
            // the first coin gives 24 matches.
            string[] lines = Play(Enter("8", 5).Concat(Start()).Concat(Rounds(3)).Concat(new[] { "show scoreText_obj", "show finalScoreBox_obj", "click btn_2" }));

            NoError(lines);
            Assert.Equal(Enumerable.Range(0, 8).Select(i => "onlyImg_" + i), cards.OrderBy(c => c));
            Assert.NotEqual(cards.OrderBy(c => c), cards);
            Assert.Equal(Enumerable.Range(0, 8).Select(i => "onlyAbt_" + i), coins);
            InOrder(lines, "sound sub_audSor soundEffict_audClip_1", "scoreText_obj (-85, 60) text=\"4\"", "sound sub_audSor soundEffict_audClip_3",
                "scoreText_obj (-85, 60) text=\"28\"", "finalScoreBox_obj (0, 0) state=finalScoreBox_practice", "scene chinAbt_02_menu");
            // 24 right-drop sounds, so the saved 4 plus 24 gives the score and treasure 28.
            Assert.Equal(24, lines.Count(l => l == "sound sub_audSor soundEffict_audClip_3"));
            Assert.Equal("0,28,0,0", Saved("8")[0]);
            // Leaving practice through btn_2 sets showMap_bool.
            Assert.True(GameData.showMap_bool);
        }

        [Fact]
        public void PickingAnotherCoinPutsTheHeldOneBack()
        {
            Student("8", PairSeen);
            IEnumerable<string> TwoCoins()
            {
                yield return "clickat " + At(Pieces(1)[0]);
                yield return "clickat " + At(Pieces(1)[0]);
            }

            string[] lines = Play(Enter("8", 5).Concat(TwoCoins()));

            Assert.Equal("sound sub_audSor soundEffict_audClip_2", lines.Last());
            // Seven of the eight coins remain shown: the second coin is held and the first has
            // been put back.
            Assert.Equal(7, Pieces(1).Count);
            Assert.Equal(1, Named("scene_manager").GetComponent<scene5_formal_main_pair_script>().selectedAnswer_num);
        }

        [Fact]
        public void AChallengeRoundRunsOnATimerThatTintsTheCardsInFiveSteps()
        {
            Student("8", PairSeen);
            // Sampled 10 s into the round. The expected red channel of card image 1 is 0.71 - 0.49
            // × 0.8 = 0.318, and the timer arrow's x lies between -7.9 and -7.8.
            float tint = 0, arrow = 0;
            IEnumerable<string> Look()
            {
                tint = Pieces(2)[0].GetComponent<objImgCtr_script>().targetImg_obj_array[1].GetComponent<SpriteRenderer>().color.r;
                arrow = Named("timerArrow_obj").transform.localPosition.x;
                yield break;
            }

            // The test calls setUpStage itself to leave the hold screen; before it, hold_obj shows
            // and the score reads 0.
            string[] lines = Play(Enter("8", 5, challenge: true).Concat(new[] { "show hold_obj", "show scoreText_obj", "call scene_manager setUpStage", "wait 10" })
                .Concat(Look()).Concat(new[] { "show nextBtn_obj", "wait 39", "show nextBtn_obj" }));

            InOrder(lines, "hold_obj (0, 0)", "scoreText_obj (-85, 60) text=\"0\"", "nextBtn_obj (85, 60) inactive", "nextBtn_obj (85, 60)");
            Assert.Equal(0.71f - 0.49f * 0.8f, tint, 3);
            Assert.InRange(arrow, -7.9f, -7.8f);
            // Once the round ends after 49 s, the next button shows and the card's red channel is
            // back at 0.71.
            Assert.Equal(0.71f, Pieces(2)[0].GetComponent<objImgCtr_script>().targetImg_obj_array[1].GetComponent<SpriteRenderer>().color.r, 3);
        }

        [Fact]
        public void AWrongDropInAChallengeSpendsTheCoin()
        {
            Student("8", PairSeen);
            IEnumerable<string> Wrong()
            {
                GameObject first = Pieces(1)[0];
                yield return "clickat " + At(first);
                yield return "clickat " + At(Pieces(2).First(card => Symbol(card) != Symbol(first)));
                // Clicking the spent coin again picks nothing. The last line is still the wrong
                // drop's sound, and nothing is selected.
                yield return "clickat " + At(first);
            }

            string[] lines = Play(Enter("8", 5, challenge: true).Append("call scene_manager setUpStage").Concat(Wrong()));

            Assert.Equal("sound sub_audSor soundEffict_audClip_1", lines.Last());
            Assert.Equal("S5spr_array_4", Sprite(Pieces(1)[0], 0));
            Assert.False(Named("scene_manager").GetComponent<scene5_formal_main_pair_script>().selected_bool);
        }

        [Fact]
        public void EveryCoinOfTheThreeChallengeRoundsMatchedGivesACrown()
        {
            // 2 + 24 = 26 treasure, a first crown in row 5, and playMapAni_bool is set for the
            // menu.
            Student("8", PairSeen, treasures: "0,2,0,0");

            string[] lines = Play(Enter("8", 5, challenge: true).Append("call scene_manager setUpStage").Concat(Rounds(3)));

            NoError(lines);
            InOrder(lines, "anim finalScoreBox_obj finalScoreBox_fail", "anim finalScoreBox_obj finalScoreBox_success");
            Assert.Equal("0,26,0,0", Saved("8")[0]);
            Assert.Equal("0,1,0,0", Saved("8")[5]);
            Assert.True(GameData.playMapAni_bool);
        }

        [Fact]
        public void PairingTreasureStopsAt999AndCrownsAt99()
        {
            // 990 + 24 is held at 999, the crown count stays at 99, and playMapAni_bool stays
            // false.
            Student("8", PairSeen, treasures: "0,990,0,0", crowns: "0,99,0,0");

            Play(Enter("8", 5, challenge: true).Append("call scene_manager setUpStage").Concat(Rounds(3)));

            Assert.Equal("0,999,0,0", Saved("8")[0]);
            Assert.Equal("0,99,0,0", Saved("8")[5]);
            Assert.False(GameData.playMapAni_bool);
        }
    }
}
