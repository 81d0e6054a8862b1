// Stands in for the Unity editor's scene files (not Unity itself): each scene of the game built in
// code, its objects named as the design names them, clickable boxes apart where they rest.
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static class Scenes
    {
        /// <summary>
        /// No scene built here has a camera or a canvas, unlike a Unity scene, where clicks reach
        /// OnMouseDown through a camera and UI is drawn on a canvas; Session presses objects and
        /// places the mouse itself.
        /// </summary>
        public static void LogIn()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene1_formal_main_logIn_script>();
            Field(s, "studentNum_obj").With<InputField>();
        }

        public static void MenuIntro()
        {
            SoundManager();
            GameObject manager = Obj("intro_maneger").With<Animator>();
            var s = manager.Script<scene2_intro_main_script>(("main_audSor", manager.AddComponent<AudioSource>()));
            Field(s, "unit_scroll_obj", 0, 40);
        }

        public static void Menu()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene2_formal_main_menu_script>();
            Field(s, "map_obj").With<Animator>().Script<mapAniSound_script>();
            SetUpBox("chinAbt_02_menu");
        }

        public static void ReadingIntro()
        {
            SoundManager();
            Obj("intro_maniger").With<AudioSource>().With<Animator>().Script<scene3_Intro_main_reading_script>();
            Obj("btn_1", -40, -40).Button<scene3_Intro_btn_reading_script>("btnNum", 1);
            Obj("btn_2", 40, -40).Button<scene3_Intro_btn_reading_script>("btnNum", 2);
        }

        public static void Reading()
        {
            SoundManager();
            var s = Obj("scene_manager").With<AudioSource>().Script<scene3_formal_main_reading_script>();
            Field(s, "abtImg_obj", -40, 10).With<SpriteRenderer>().Script<abImgCtr_script>();
            Field(s, "abtOnly_obj", 40, 10).With<SpriteRenderer>().Script<abImgCtr_script>();
            Field(s, "nextBtn_obj", 70, -40).Button<scene3_formal_btn_reading_script>("btnNum", 2);
            Field(s, "preBtn_obj", -70, -40).Button<scene3_formal_btn_reading_script>("btnNum", 1).Off();
            Obj("btn_3", 0, -40).Button<scene3_formal_btn_reading_script>("btnNum", 3);
            Obj("btn_4", 80, 45).Button<scene3_formal_btn_reading_script>("btnNum", 4);
            Field(s, "pointer_obj", 80, 30).Off();
            Field(s, "setUpBtn_obj", -85, 45);
            SetUpBox("chinAbt_03_reading");
        }

        public static void QuizIntro()
        {
            SoundManager();
            var s = Obj("intro_Maniger").With<AudioSource>().With<Animator>().Script<scene4_Intro_main_multyChoice_script>();
            Field(s, "diamondObj", -50, 40).With<Animator>();
            Field(s, "nextBtnObj", 70, -40);
            Field(s, "meteorObj", 2.7f, 46.3f).With<Animator>();
            Obj("btn_1", -40, -40).Button<scene4_Intro_btn_multyChoice_script>("btn_num", 1);
            Obj("btn_2", 40, -40).Button<scene4_Intro_btn_multyChoice_script>("btn_num", 2);
        }

        /// <summary>The chips are made by the script, 22 apart from (5.6, 18.4).</summary>
        public static void Quiz()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene4_formal_main_multyChoice_script>();
            Field(s, "nextBtn_obj", -50, -30).Button<scene4_formal_btn_multyChoice_script>("btn_num", 1).Off();
            Field(s, "diamond_obj", -50, 40).With<Animator>();
            Field(s, "score_txt", -80, -60).With<Text>();
            Field(s, "scoreBox_img", -80, -60);
            Obj("btn_2", -50, -55, FinalScoreBox(s, "finalScoreBox_img")).Button<scene4_formal_btn_multyChoice_script>("btn_num", 2);
            Field(s, "meteor_obj", 2.7f, 46.3f).With<Animator>();
            Field(s, "menu_obj", -85, 45).Button<scene4_formal_btn_multyChoice_script>("btn_num", 2);
            Field(s, "setUpBtn_obj", -85, 30).Off();
            Field(s, "hold_obj").Off();
            SetUpBox("chinAbt_04_multyChoice");
        }

        public static void PairIntro()
        {
            SoundManager();
            var s = Obj("intro_maneger").With<AudioSource>().With<Animator>().Script<scene5_Intro_main_pair_script>();
            Field(s, "cursorCoin_obj", -100, -66);
            for (int i = 1; i <= 3; i++) Obj("btn_" + i, -60 + 40 * i, -40).Button<scene5_Intro_btn_pair_script>("btn_num", i);
        }

        /// <summary>The cards (from (-56, 26)) and coins (from (-79, -43)) are made by the script.</summary>
        public static void Pair()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene5_formal_main_pair_script>();
            Field(s, "nextBtn_obj", 85, 60).Button<scene5_formal_btn_pair_script>("btn_num", 1).Off();
            Field(s, "scoreBox_obj", -85, 60);
            Field(s, "timerArrow_obj", -13.4f, -6.2f);
            Field(s, "scoreText_obj", -85, 60).With<Text>();
            Obj("btn_2", 60, -70, FinalScoreBox(s, "finalScoreBox_obj")).Button<scene5_formal_btn_pair_script>("btn_num", 2);
            Field(s, "hold_obj").Off();
            Field(s, "setUp_btn", -85, 45).Off();
            SetUpBox("chinAbt_05_pair");
        }

        public static void CatchBallIntro()
        {
            SoundManager();
            var s = Obj("intro_maneger").With<AudioSource>().With<Animator>().Script<scene6_Intro_main_catchBall_script>();
            Field(s, "starObj", -83, 10).With<Animator>();
            GameObject ball = Field(s, "fallBall_obj", 24, 69).Box(21, 21, true);
            Field(s, "fallBallAbtObj", 0, 0, ball);
            Field(s, "nextBtnObj", 90, 45).Box(16, 10).Script<scene6_Intro_btn_catchBall_script>();
            Obj("collider", -49, -48).Box(20, 10).Script<scene6_Intro_collider_catchBall_script>();
        }

        /// <summary>Balls fall in lanes from x = -49 to 76; the middle line spawns, the bottom line removes.</summary>
        public static void CatchBall()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene6_formal_main_catchBall_script>();
            GameObject scroll = Field(s, "scroll_obj", 0, 60).With<Animator>();
            scroll.Script<scene6_formal_scroll_catchBall_script>();
            Field(s, "scrollImg_obj", 0, 0, scroll).With<SpriteRenderer>().Script<abImgCtr_script>();
            Field(s, "scoreTxt_obj", -85, 50).With<Text>();
            FinalScoreBox(s, "finalScoreBox_obj");
            Field(s, "scoreBox_obj", -85, 50);
            Field(s, "startBtn_obj", 0, 40).Off();
            Field(s, "hold_obj").Off();
            Obj("collider_1", 14, 0).Box(300, 2, true).Script<scene6_formal_collider_catchBall_script>(("collider_num", 1));
            Obj("collider_2", -49, -48).Box(20, 10).Script<scene6_formal_collider_catchBall_script>(("collider_num", 2));
            Obj("collider_3", 14, -70).Box(300, 2).Script<scene6_formal_collider_catchBall_script>(("collider_num", 3));
            Obj("btn_1", -90, 45).Box(16, 10).Script<scene6_formal_btn_catchBall_script>(("btnNum", 1));
            SetUpBox("chinAbt_06_catchBall");
        }

        public static void PuzzleIntro()
        {
            SoundManager();
            var s = Obj("intro_maneger").With<AudioSource>().With<Animator>().Script<scene7_Intro_main_puzzle_script>();
            Field(s, "slate_obj", -40, 20);
            for (int i = 1; i <= 4; i++) Obj("btn_" + i, -75 + 30 * i, -60).Button<scene7_Intro_btn_puzzle_script>("btn_num", i);
        }

        /// <summary>The slots (from (-17.3, -6.2)) and options (from (47, 35)) are made by the script.</summary>
        public static void Puzzle()
        {
            SoundManager();
            var s = Obj("scene_manager").Script<scene7_formal_main_puzzle_script>();
            Field(s, "treasureChest_obj", -60, 25).With<SpriteRenderer>();
            Field(s, "nextBtn_obj", 85, -60).Button<scene7_formal_btn_puzzle_script>("btn_num", 2).Off();
            Field(s, "keyHole_obj", -60, -20).With<SpriteRenderer>().Button<scene7_formal_btn_puzzle_script>("btn_num", 1)
                .GetComponent<BoxCollider2D>().enabled = false;
            Field(s, "scoreTxt_obj", -85, 50).With<Text>();
            Field(s, "scoreBox_obj", -85, 50);
            Obj("btn_3", 0, -55, FinalScoreBox(s, "finalScoreBox_obj")).Button<scene7_formal_btn_puzzle_script>("btn_num", 3);
            Field(s, "hold_obj").Off();
            SetUpBox("chinAbt_07_puzzle");
        }

        public static void ScoreBoardIntro()
        {
            SoundManager();
            ScoreRows(Obj("scene_manager").With<AudioSource>().Script<scene8_Intro_main_scoreBoard_script>());
        }

        public static void ScoreBoard()
        {
            SoundManager();
            var s = Obj("scene_manager").With<AudioSource>().With<Animator>().Script<scene8_formal_main_scoreBoard_script>();
            Field(s, "next_btn", 85, -60);
            Field(s, "pre_btn", -85, -60);
            Field(s, "unit_txt", 0, 60).With<Text>();
            Field(s, "finish_img", 60, 40);
            Field(s, "bg_obj").With<SpriteRenderer>();
            Field(s, "door_obj");
            ScoreRows(s);
        }

        /// <summary>The four stages' treasure and crown icons and counts.</summary>
        static void ScoreRows(MonoBehaviour s)
        {
            void Row<T>(string field, float y) where T : Component, new()
            {
                var row = new GameObject[4];
                for (int i = 0; i < 4; i++) row[i] = Obj($"{field}_{i}", -60 + 40 * i, y).With<T>();
                Link(s, field, row);
            }
            Row<Image>("treasureArray", 30);
            Row<Text>("treasureTextArray", 20);
            Row<Image>("crownArray", 0);
            Row<Text>("crownTextArray", -10);
        }
    }

    /// <summary>Stands in for the Unity editor's prefab files: each prefab built in code.</summary>
    public static class Prefabs
    {
        public static GameObject AbtImg()
        {
            GameObject go = Obj("abtImg_res").With<SpriteRenderer>();
            go.Script<abImgCtr_script>();
            return go;
        }

        public static GameObject ObjRes()
        {
            GameObject go = Obj("obj_res");
            var images = new GameObject[4];
            for (int i = 0; i < 4; i++) images[i] = Obj("img_" + i, 0, 0, go).With<SpriteRenderer>();
            images[2].Script<abImgCtr_script>();
            go.Script<objImgCtr_script>(("targetImg_obj_array", images));
            return go.Box(10, 10);
        }

        public static GameObject Star() => Obj("star_res").With<Animator>().With<SpriteRenderer>();

        /// <summary>Its box is smaller than the 16.9 between the answer slots.</summary>
        public static GameObject Slate()
        {
            GameObject go = Obj("slate_res");
            go.Script<scene7_formal_slate_puzzle_script>(("bg_obj", Obj("bg_obj", 0, 0, go).With<SpriteRenderer>()),
                ("slateTxt_obj", Obj("slateTxt_obj", 0, 0, go).With<SpriteRenderer>()));
            return go.Box(16, 16);
        }
    }
}
