/*
 * Holds static state shared across scenes: the current unit and stage, volume levels, per-unit
 * treasure and crown counts, the student key that names the save file, and several UI flags.
 */
using UnityEngine;

public static class GameData
{
    public static int unitNum;
    public static int stageNum;
    public static int bgmAudVal_num;
    public static int soundEffectAudVal_num;
    public static int[][] treasure_num_array;
    public static int[][] crown_num_array;
    public static string studentNum;
    public static bool[] playerState_bool_array;
    public static string abtCode = "0001020304050607";
    public static bool showMap_bool;
    public static bool playMapAni_bool;
    public static bool challengeDifficulty_bool;
    public static bool setUpBox_bool;
    public static bool scoreStageAni_bool;
}
