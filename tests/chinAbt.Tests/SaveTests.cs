using System.IO;
using Xunit;

namespace chinAbt.Tests
{
    public class SaveTests : GameTest
    {
        [Fact]
        public void SaveAllDataWritesTreasuresCrownsFlagsAndVolumes()
        {
            GameData.studentNum = "5";
            GameData.treasure_num_array = new[] { new[] { 0, 2, 1, 3 }, new int[4], new int[4], new int[4], new[] { 9, 0, 0, 999 } };
            GameData.crown_num_array = new[] { new int[4], new[] { 1, 0, 0, 0 }, new int[4], new int[4], new[] { 0, 0, 0, 99 } };
            GameData.playerState_bool_array = new[] { true, true, false, false, false, false, false, false, false, true };
            GameData.soundEffectAudVal_num = 40;
            GameData.bgmAudVal_num = 0;

            dataSave_script.saveAllData();

            Assert.Equal("0,2,1,3\n0,0,0,0\n0,0,0,0\n0,0,0,0\n9,0,0,999\n"
                + "0,0,0,0\n1,0,0,0\n0,0,0,0\n0,0,0,0\n0,0,0,99\n"
                + "1,1,0,0,0,0,0,0,0,1\n40,0", File.ReadAllText(FilePath("5")));
        }
    }
}
