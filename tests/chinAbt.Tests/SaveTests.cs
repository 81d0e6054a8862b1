/*
 * Tests dataSave_script's file format and the log-in path. A save is five treasure rows, five
 * crown rows, one line of ten flags as 1 or 0, and one line with two volumes, joined by newlines
 * with no trailing one. saveAllData writes it from GameData's arrays, and loadAllData fills them
 * back.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace chinAbt.Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void SaveAllDataWritesTreasuresCrownsFlagsAndVolumesIntoAFolderItMakes()
        {
            // Removing Resources checks that saveAllData creates the folder it writes into.
            Directory.Delete(Path.Combine(folder, "Resources"), true);
            GameData.studentNum = "5";
            GameData.treasure_num_array = new[] { new[] { 0, 2, 1, 3 }, new int[4], new int[4], new int[4], new[] { 9, 0, 0, 999 } };
            GameData.crown_num_array = new[] { new int[4], new[] { 1, 0, 0, 0 }, new int[4], new int[4], new[] { 0, 0, 0, 99 } };
            GameData.playerState_bool_array = new[] { true, true, false, false, false, false, false, false, false, true };
            GameData.soundEffectAudVal_num = 40;
            GameData.bgmAudVal_num = 0;

            dataSave_script.saveAllData();

            // True flags are written as 1 and false as 0, and the two volumes come last as sound
            // effect, then music.
            Assert.Equal("0,2,1,3\n0,0,0,0\n0,0,0,0\n0,0,0,0\n9,0,0,999\n"
                + "0,0,0,0\n1,0,0,0\n0,0,0,0\n0,0,0,0\n0,0,0,99\n"
                + "1,1,0,0,0,0,0,0,0,1\n40,0", File.ReadAllText(FilePath("5")));
        }

        [Fact]
        public void LogInReadsTheSaveFileAndOpensTheMapMenuAfterTheTour()
        {
            // Rows listed cover only the first units; Student pads the rest with zero rows.
            Student("8", TourDone, treasures: "3,0,0,0|0,5,0,0", crowns: "0,0,0,2", volumes: "40,60");

            string[] lines = Play(LogIn("8"));

            // With the tour done, log-in goes straight to the map menu, picks unit 1 and leaves
            // showMap_bool false.
            Assert.Equal(new[] { "scene chinAbt_01_logIn", "scene chinAbt_02_menu" }, lines[..2]);
            NoError(lines);
            Assert.Equal("8", GameData.studentNum);
            Assert.Equal(new[] { 0, 5, 0, 0 }, GameData.treasure_num_array[1]);
            Assert.Equal(2, GameData.crown_num_array[0][3]);
            Assert.True(GameData.playerState_bool_array[5] && !GameData.playerState_bool_array[6]);
            Assert.Equal((40, 60), (GameData.soundEffectAudVal_num, GameData.bgmAudVal_num));
            Assert.Equal(1, GameData.unitNum);
            Assert.False(GameData.showMap_bool);
        }

        [Fact]
        public void AStudentWithNoFileIsNewAndStartsTheTour()
        {
            // No file for student 7 gives zero arrays, volumes of 100 and the menu intro.
            string[] lines = Play(LogIn("7"));

            Assert.Equal("scene chinAbt_02_menu_intro", lines[1]);
            Assert.All(GameData.treasure_num_array, unit => Assert.Equal(new int[4], unit));
            Assert.All(GameData.crown_num_array, unit => Assert.Equal(new int[4], unit));
            Assert.Equal(new bool[10], GameData.playerState_bool_array);
            Assert.Equal((100, 100), (GameData.soundEffectAudVal_num, GameData.bgmAudVal_num));
        }

        [Fact]
        public void AnEmptyNumberStaysOnTheLogInPage()
        {
            // An empty number leaves studentNum untouched, stays on log-in and writes no file.
            GameData.studentNum = "before";

            string[] lines = Run("type studentNum_obj", "call scene_manager logIn");

            Assert.Equal(new[] { "scene chinAbt_01_logIn" }, lines);
            Assert.Equal("before", GameData.studentNum);
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(FilePath("x"))));
        }

        [Fact]
        public void ASavedFileComesBackAsItWasSaved()
        {
            Student("3", "1,0,1,0,1,0,1,0,1,1", treasures: "1,2,3,4|5,6,7,8|9,10,11,12|13,14,15,16|17,18,19,999",
                crowns: "0,0,0,1|0,0,2,0|0,3,0,0|4,0,0,0|0,0,0,99", volumes: "25,0");
            GameData.studentNum = "3";
            // Loads the written file and deletes it, so the following save has to write it afresh
            // for the comparison.
            dataSave_script.loadAllData();
            string before = File.ReadAllText(FilePath("3"));
            File.Delete(FilePath("3"));

            dataSave_script.saveAllData();

            Assert.Equal(before, File.ReadAllText(FilePath("3")));
        }

        [Fact]
        public void LoadFromPlayerPrefsGivesTheStoredTextOrItsFallback()
        {
            PlayerPrefs.SetString("studentName", "Lin");

            Assert.Equal("Lin", dataSave_script.loadFromPlayerPrefs("studentName"));
            // A key that was never set returns the fallback text.
            Assert.Equal("someThingWentWRONG", dataSave_script.loadFromPlayerPrefs("noSuchKey"));
        }
    }
}
