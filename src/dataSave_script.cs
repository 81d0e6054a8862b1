/*
 * Saves and loads a student's progress as a text file under Application.dataPath in
 * Resources/textData, named by GameData.studentNum. saveAllData writes twelve lines: five lines of
 * comma-separated treasure counts, five of crown counts, one of ten 0/1 player flags, and one
 * holding the effect volume and then the music volume. loadAllData reads the same layout by fixed
 * line index, so the two methods must change together. loadAllData also allocates the GameData
 * arrays, so it must run before saveAllData or any scene that reads those arrays.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public static class dataSave_script 
{
    public static void saveAllData()
    {
        string copyStr="";
        
        // Row i holds unit i, so counts 3, 0, 1, 2 are written as the line "3,0,1,2".
        for(int i=0;i<5;i++)
        {
            for(int j=0;j<4;j++)
            {
                if(j!=0)
                {
                    copyStr+=",";
                }
                copyStr+=GameData.treasure_num_array[i][j];
            }
            copyStr+="\n";
        }
        for(int i=0;i<5;i++)
        {
            for(int j=0;j<4;j++)
            {
                if(j!=0)
                {
                    copyStr+=",";
                }
                copyStr+=GameData.crown_num_array[i][j];
            }
            copyStr+="\n";
        }
        // The flags line has no trailing newline, because the volume line that follows begins with
        // its own "\n".
        for(int i=0;i<10;i++)
        {
            if(i!=0)
            {
                copyStr+=",";
            }
            if(GameData.playerState_bool_array[i])
            {
                copyStr+="1";
            }
            else
            {
                copyStr+="0";
            }
        }
        copyStr+="\n"+GameData.soundEffectAudVal_num+","+GameData.bgmAudVal_num;

        // One file per studentNum. The folder is made first where it is missing, as in a built player.
        Directory.CreateDirectory(Application.dataPath+"/Resources/textData");
        File.WriteAllText(Application.dataPath+"/Resources/textData/studentData_"+GameData.studentNum+".txt",copyStr);
    }
    /// <summary>
    /// Reads back the file that saveAllData writes for GameData.studentNum. A student with no file
    /// yet is new: zero counts, ten unset flags and both volumes at 100.
    /// </summary>
    public static void loadAllData()
    {
        GameData.treasure_num_array = new int[5][];
        GameData.crown_num_array = new int[5][];
        for(int i=0;i<5;i++)
        {
            GameData.treasure_num_array[i] = new int[4];
            GameData.crown_num_array[i] = new int[4];
        }
        GameData.playerState_bool_array = new bool[10];
        GameData.soundEffectAudVal_num = 100;
        GameData.bgmAudVal_num = 100;

        string path_str = Application.dataPath+"/Resources/textData/studentData_"+GameData.studentNum+".txt";
        if(!File.Exists(path_str))
        {
            return;
        }
        string[] line_str_array = File.ReadAllText(path_str).Split('\n');
        for(int i=0;i<5;i++)
        {
            string[] treasure_str_array = line_str_array[i].Split(',');
            string[] crown_str_array = line_str_array[i+5].Split(',');
            for(int j=0;j<4;j++)
            {
                GameData.treasure_num_array[i][j] = int.Parse(treasure_str_array[j]);
                GameData.crown_num_array[i][j] = int.Parse(crown_str_array[j]);
            }
        }
        string[] flag_str_array = line_str_array[10].Split(',');
        for(int i=0;i<10;i++)
        {
            // Any text other than exactly "1" reads as false.
            GameData.playerState_bool_array[i] = flag_str_array[i]=="1";
        }
        string[] vol_str_array = line_str_array[11].Split(',');
        GameData.soundEffectAudVal_num = int.Parse(vol_str_array[0]);
        GameData.bgmAudVal_num = int.Parse(vol_str_array[1]);
    }
    /// <summary>
    /// Returns the PlayerPrefs string stored under key, or the fixed fallback text when that key is
    /// absent.
    /// </summary>
    public static string loadFromPlayerPrefs(string key)
    {
        return PlayerPrefs.GetString(key,"someThingWentWRONG");
    }
}
