/*
 * Checks the shared helpers on fixed inputs whose results can be worked out by hand: time and
 * string formats, character classes, weighted random picks, parsing under a foreign culture,
 * resource loading, path joining and table saving. Tests that load resources or paths first
 * require the shared game session. The table test points the singleton at a temporary file and
 * undoes every change afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The shared helpers: time and string formats, conversions, weighted picks, paths, tables.</summary>
public class UtilsTests
{
    [Fact]
    public void TimeFormatsPadEachFieldToTwoDigits()
    {
        // 93784 s is one day (86400) plus 7384 s, which is 2 h, 3 min and 4 s, so every field
        // comes out as two digits.
        Assert.Equal("01:02:03:04", TimeUtils.FormatDHMS(93784));
        Assert.Equal("01:02:03", TimeUtils.FormatHMS(3723));
        // 123 s is 2 min 3 s, and the remaining fields are padded the same way.
        Assert.Equal("02:03", TimeUtils.FormatMS(123));
        Assert.Equal("05", TimeUtils.FormatS(5));
    }

    [Fact]
    public void StringHelpersClassifyFullwidthCaseAndCutAtNul()
    {
        Assert.Equal(CharType.CAPITALLETTER, StringUtils.CheckDetailType('\uff21'));
        Assert.Equal(CharType.LITTLELETTER, StringUtils.CheckDetailType('\uff41'));
        // Everything from the first NUL on is dropped, as with a fixed-size buffer.
        Assert.Equal("Hello", StringUtils.TrimZero("Hello\0\0\0"));
    }

    [Fact]
    public void WeightedPicksFollowTheWeights()
    {
        // The picks are random, so they are repeated to catch any draw that ignores the weights.
        for (int i = 0; i < 30; i++)
        {
            // With a zero weight on the first entry, every draw must return index 1.
            Assert.Equal(1, Utility.RandomByTheWeight("0,100", "a,b", ','));

            int exclusive, phizId;
            // Both value lists are identical, so the two outputs match only when they come from
            // the same pick.
            StringUtils.RamdomValuesPhiz("50,50", "1,2", "1,2", 0, out exclusive, out phizId);
            Assert.Equal(exclusive, phizId);
        }
    }

    [Fact]
    public void ConversionsOfHexFloatsAndAssetNames()
    {
        // An odd-length string gets a leading zero nibble, so ABC becomes 0x0A, 0xBC.
        Assert.Equal(new byte[] { 0x0A, 0xBC }, ConvertUtils.HexStringToBytes("ABC"));

        CultureInfo culture = CultureInfo.CurrentCulture;
        // German uses a decimal comma, so the parsing below passes only if it ignores the current
        // culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal(1.5f, ConvertUtils.GetFloat("1.5"));
            Assert.Equal(new[] { 1.5f, 2.25f }, StringUtils.SpliteFloat("1.5,2.25", ','));
        }
        finally
        {
            // The culture is restored in finally because it is process-wide and later tests depend
            // on it.
            CultureInfo.CurrentCulture = culture;
        }

        Assert.NotNull(TestGame.Session);
        int index = 0;
        Assert.NotEmpty(ConvertUtils.GetObject<TextAsset>(new[] { "template/scene_data" }, ref index).bytes);
        index = 0;
        // One entry splits on '|' into two assets, and each must have loaded with content.
        TextAsset[] assets = ConvertUtils.GetObjectArray<TextAsset>(new[] { "template/scene_data|template/hint" }, ref index, new[] { '|' });
        Assert.All(assets, a => Assert.NotEmpty(a.bytes));
    }

    [Fact]
    public void MathOfAnEmptyRangeAndLargeCombinations()
    {
        Assert.Equal(5, Air_Mathf.GetRandom(5, 5));
        // The result, 137846528820, is larger than 32 bits and needs the ulong return.
        Assert.Equal(137846528820UL, Air_Mathf.Combination_n_m(40, 20));
    }

    [Fact]
    public void PathsJoinUnderTheRootWithOneSlash()
    {
        Assert.NotNull(TestGame.Session);
        // The relative path's leading slash is not doubled after the root.
        Assert.Equal(PathHelper.PersistentRoot + "/bundles/a", PathHelper.CombineRoot(RootType.Persistent, "/bundles/a"));
        Assert.Equal("Prefab/UI/Main", ResourcePath.Fullname("Prefab/UI/", "Main"));
    }

    [Fact]
    public void TableSavedByModifyReadsBack()
    {
        Assert.NotNull(TestGame.Session);
        OneSingleFileTransformClass table = OneSingleFileTransformClass.Instance;
        table.ReadAllFromDisk("scene_data");
        string[] row = table.ReadItem("1");
        row[1] = "Changed";
        // Modify writes to strPath, so the singleton is pointed at a scratch file under Resources
        // for the read-back.
        table.strPath = Path.Combine(Application.dataPath, "Resources", ResourcePath.kData, "utils_saved.bytes");
        try
        {
            table.Modify("1", row);
            Dictionary<string, string[]> read = table.ReadAllFromDisk("utils_saved");
            Assert.Equal(2, read.Count);
            Assert.Equal("Changed", read["1"][1]);
            // Row 2 is unchanged, which shows Modify writes the whole table and not just the
            // edited row.
            Assert.Equal("Sleep", read["2"][1]);
        }
        finally
        {
            File.Delete(table.strPath);
            // The file is deleted, the loaded text is unloaded from RText, and strPath is reset,
            // so no later test sees this singleton's changes.
            RText.Unload(ResourcePath.kData, "utils_saved");
            table.strPath = string.Empty;
        }
    }
}
