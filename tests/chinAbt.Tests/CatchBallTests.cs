/*
 * Drives the catch-ball scene through the GameTest helpers. Student sets up a record, and Play
 * runs a list of commands (move, wait, call, show, key, click) and returns the printed lines,
 * which are checked with InOrder, NoError and Saved. The command lists from CatchEveryQuestion,
 * CatchAWrongBall and the local iterators are lazy, so they read the live scene each time the next
 * command is pulled. That lets them aim the catcher at balls as they fall. The waits are multiples
 * of 0.02 s, the stub's fixed frame length, so for example 0.62 s is 31 frames.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace chinAbt.Tests
{
    public class CatchBallTests : GameTest
    {
        const string CatchSeen = "1,1,1,1,1,1,1,1,0,0";
        /// <summary>
        /// The six x positions the catcher can stand at, 25 apart from -49 to 76; the intro test
        /// moves it between 76, -49 and -24 with the arrow keys.
        /// </summary>
        static readonly float[] Lanes = { -49, -24, 1, 26, 51, 76 };

        static scene6_formal_main_catchBall_script Stage => Named("scene_manager").GetComponent<scene6_formal_main_catchBall_script>();

        static int Answer => Named("scrollImg_obj").GetComponent<abImgCtr_script>().targetNum;

        /// <summary>The balls that can still be caught, lowest first.</summary>
        static List<GameObject> Balls => Shown("obj_res(Clone)").Where(b => b.GetComponent<BoxCollider2D>().enabled).OrderBy(Y).ToList();

        /// <summary>
        /// A ball is right when its assigned number equals the scroll image's targetNum.
        /// </summary>
        static bool Right(GameObject ball) => ball.GetComponent<objImgCtr_script>().assignAnswer_num == Answer;

        static float X(GameObject ball) => ball.transform.localPosition.x;

        static float Y(GameObject ball) => ball.transform.localPosition.y;

        /// <summary>
        /// Plays every question: the catcher waits under the lowest right ball where no wrong ball
        /// comes first, else in a lane with nothing in its lower half; a step at a time.
        /// </summary>
        static IEnumerable<string> CatchEveryQuestion(float step)
        {
            // The guard caps the run at 3000 commands; the loop normally ends once
            // finalScoreBox_obj becomes active.
            for (int guard = 0; guard < 3000 && !Named("finalScoreBox_obj").activeSelf; guard++)
            {
                // Between questions nothing falls, so the three scroll calls bring up the next
                // question and start it.
                if (!Stage.falling_bool)
                {
                    yield return "call scroll_obj changeImg";
                    yield return "call scroll_obj showStartBtn";
                    yield return "call scroll_obj startGame";
                    continue;
                }
                // Balls below y -51 are skipped, since they are already under the catcher's line
                // at y -48.
                List<GameObject> balls = Balls.Where(b => Y(b) >= -51).ToList();
                GameObject right = balls.FirstOrDefault(Right);
                // A right ball at x 26 is chosen only if no ball sits lower in lane 26. Otherwise
                // the first lane with no ball below y 10 is used. If every lane has one, the
                // catcher stays at its current x.
                float lane = right != null && !balls.Any(b => X(b) == X(right) && Y(b) < Y(right))
                    ? X(right) : Lanes.Where(x => !balls.Any(b => X(b) == x && Y(b) < 10)).DefaultIfEmpty(X(Named("collider_2"))).First();
                yield return $"move collider_2 {lane} -48";
                yield return $"wait {step}";
            }
        }

        /// <summary>Waits for a wrong ball with nothing below it, then puts the catcher under it.</summary>
        static IEnumerable<string> CatchAWrongBall(float step)
        {
            GameObject wrong;
            while ((wrong = Balls.FirstOrDefault(w => !Right(w) && !Balls.Any(b => X(b) == X(w) && Y(b) < Y(w)))) == null) yield return $"wait {step}";
            yield return $"move collider_2 {X(wrong)} -48";
            // Five seconds give the chosen ball time to reach the catcher.
            yield return "wait 5";
        }

        [Fact]
        public void TheCatchBallIntroCountsCatchesMovesTheCatcherAndOpensTheStage()
        {
            Student("8", TourDone);

            string[] lines = Play(Enter("8", 6).Concat(new[] { "move fallBall_obj -49 -48", "wait 0.02", "move fallBall_obj 0 -60",
                "call intro_maneger bottomBar", "show fallBall_obj", "wait 0.02", "move fallBall_obj -49 -48", "wait 0.02",
                "key left", "show collider", "key right", "show collider", "key right", "show collider", "click nextBtnObj" }));

            InOrder(lines, "scene chinAbt_06_catchBall_intro", "anim starObj star_spike5", "sound sub_audSor soundEffict_audClip_3",
                "anim intro_maneger S6_intro_04", "fallBall_obj (24, 69)", "anim intro_maneger S6_intro_05_wrong", "collider (76, -48)",
                "collider (-49, -48)", "collider (-24, -48)", "scene chinAbt_06_catchBall");
            Assert.Equal("1,1,1,1,1,1,0,1,0,0", Saved("8")[10]);
        }

        [Fact]
        public void BallsStepDownEvery31FramesSpawnAtTheMiddleLineAndLeaveAtTheBottom()
        {
            Student("8", CatchSeen);
            var seen = new List<string>();
            IEnumerable<string> Fall()
            {
                GameObject first = Balls[0];
                seen.Add($"{Y(first)} {Balls.Count}");
                yield return $"move collider_2 {Lanes.First(x => x != X(first))} -48";
                // 0.58 s is 29 frames and the ball is still at 69. One more 0.02 s frame brings it
                // to 54. Then 1.86 s, that is 93 frames or three steps of 31, lowers it by 3 × 15
                // to 9, when a second ball has appeared.
                yield return "wait 0.58";
                seen.Add($"{Y(first)} {Balls.Count}");
                yield return "wait 0.02";
                seen.Add($"{Y(first)} {Balls.Count}");
                yield return "wait 1.86";
                seen.Add($"{Y(first)} {Balls.Count}");
                yield return "wait 3.1";
                // After 3.1 s more the first ball is no longer among the shown clones.
                seen.Add($"{Shown("obj_res(Clone)").Contains(first)}");
                yield return "call setUp_box SetActive true";
                yield return "call setUp_box gameStop";
                // After gameStop the positions taken here must be unchanged two seconds later.
                float[] before = Balls.Select(Y).ToArray();
                yield return "wait 2";
                Assert.Equal(before, Balls.Select(Y).ToArray());
            }

            string[] lines = Play(Enter("8", 6).Concat(new[] { "show startBtn_obj", "call scroll_obj showStartBtn", "show startBtn_obj", "call scroll_obj startGame" })
                .Concat(Fall()));

            NoError(lines);
            InOrder(lines, "startBtn_obj (0, 40) inactive", $"sound main_audSor abt_audClip_{Answer}", "startBtn_obj (0, 40)", "sound main_audSor soundEffict_audClip_7");
            Assert.Equal(new[] { "69 1", "69 1", "54 1", "9 2", "False" }, seen);
        }

        [Fact]
        public void APracticeCatchFillsAStarAQuestionAndSavesTheTreasure()
        {
            Student("8", CatchSeen, treasures: "0,0,5,0");

            // A step of 0.62 s is 31 frames, one fall step in practice; the challenge tests use
            // 0.32 s, 16 frames.
            string[] lines = Play(Enter("8", 6).Concat(CatchEveryQuestion(0.62f)).Append("show scoreTxt_obj"));

            NoError(lines);
            Assert.Equal(8, lines.Count(l => l == "anim star_res(Clone) starSpikeNum=5"));
            Assert.Equal(7, lines.Count(l => l == "anim scroll_obj S6Scroll_toChange"));
            InOrder(lines, "anim finalScoreBox_obj finalScoreBox_practice", "scoreTxt_obj (-85, 50) text=\"13\"");
            // The third treasure field goes from 5 to 13, matching the eight star animations
            // counted above and the score text 13.
            Assert.Equal("0,0,13,0", Saved("8")[0]);
        }

        [Fact]
        public void AWrongBallCaughtPlaysTheWrongEffectAndTheQuestionGoesOnInPractice()
        {
            Student("8", CatchSeen);

            string[] lines = Play(Enter("8", 6).Concat(new[] { "call scroll_obj startGame" }).Concat(CatchAWrongBall(0.62f)));

            Assert.Contains("sound sub_audSor soundEffict_audClip_1", lines);
            Assert.True(Stage.falling_bool);
        }

        [Fact]
        public void AChallengeWaitsBehindTheHoldScreenFallsTwiceAsFastAndAWrongCatchEndsTheQuestion()
        {
            Student("8", CatchSeen);
            var seen = new List<float>();
            IEnumerable<string> TheFirstBall()
            {
                GameObject first = Balls[0];
                // In the challenge the first ball is still at 69 after 0.28 s and reaches 54 one
                // frame later.
                yield return "wait 0.28";
                seen.Add(Y(first));
                yield return "wait 0.02";
                seen.Add(Y(first));
            }

            string[] lines = Play(Enter("8", 6, challenge: true).Concat(new[] { "show hold_obj", "show scroll_obj", "call scene_manager startStage",
                "show hold_obj", "show startBtn_obj", "call scroll_obj startGame" }).Concat(TheFirstBall()).Concat(CatchAWrongBall(0.32f)));

            InOrder(lines, "sound main_audSor holdLines_audClip", "hold_obj (0, 0)", "scroll_obj (0, 60) inactive", "hold_obj (0, 0) inactive",
                "startBtn_obj (0, 40) inactive", "anim scroll_obj S6Scroll_toChange", "sound sub_audSor soundEffict_audClip_1");
            Assert.Equal(new[] { 69f, 54f }, seen);
            Assert.False(Stage.falling_bool);
            // A wrong catch in a challenge stops the fall and leaves no catchable ball.
            Assert.Empty(Balls);
        }

        [Fact]
        public void AStarOnEveryChallengeQuestionGivesACrown()
        {
            Student("8", CatchSeen);

            string[] lines = Play(Enter("8", 6, challenge: true).Append("call scene_manager startStage").Concat(CatchEveryQuestion(0.32f)));

            NoError(lines);
            // Both score box animations must appear, the fail one first.
            InOrder(lines, "anim finalScoreBox_obj finalScoreBox_fail", "anim finalScoreBox_obj finalScoreBox_success");
            Assert.Equal("0,0,8,0", Saved("8")[0]);
            // Field 0 of the save gets 8 in its third place, and field 5 gets a 1 there.
            Assert.Equal("0,0,1,0", Saved("8")[5]);
        }
    }
}
