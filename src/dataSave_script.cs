using UnityEngine;
using System.IO;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public static class dataSave_script 
{
    /// <summary>
    /// Writes five lines of treasure counts, then five lines of crown counts, each as four
    /// comma-separated values such as "0,2,1,3". Next comes one line of ten 0/1 flags, and last a
    /// line "effect,music" with no trailing newline.
    /// </summary>
    public static void saveAllData()
    {
        string copyStr="";
        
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

        // One file per studentNum. The folder must already exist, or WriteAllText throws.
        File.WriteAllText(Application.dataPath+"/Resources/textData/studentData_"+GameData.studentNum+".txt",copyStr);
    }
    public static string loadFromPlayerPrefs(string key)
    {
        // Returns the fallback text when the key is absent.
        return PlayerPrefs.GetString(key,"someThingWentWRONG");
    }
}
