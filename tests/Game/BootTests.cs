/*
 * Checks two things. First, that the shared game boots through the launcher: what it asked
 * Android, the messages it sent, and that the main panel is on screen. Second, how the table
 * reader reads a binary table file. The table test writes its own pake.bytes in a temporary data
 * folder and points the engine at it. It unloads any cached copy so the file is read again. In the
 * finally block it restores the real data folder and unloads again, so later tests read the game's
 * own table.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void LauncherBootsToTheMainPanelAndTellsAndroid()
    {
        Session session = TestGame.Session;

        Assert.Contains("getUserId()", TestGame.Calls);
        // The role has loaded (2003), the side cards (1403) and open functions (1500) were pushed,
        // and the pet is not in an accompany mode (1404).
        Assert.NotEmpty(TestGame.Sent.WithId(2003));
        // The first 1403 message pushed at boot lists the side cards 1, 2 and 3 in its mList
        // field.
        Assert.Equal(new[] { 1, 2, 3 }, TestGame.Body(TestGame.Sent.WithId(1403)[0])["mList"].ToObject<int[]>());
        Assert.False((bool)TestGame.Body(TestGame.Sent.WithId(1404)[0])["IsAccompany"]);
        // Session.Show() lists what is on screen as path lines. Tests look for a panel by
        // searching for its path.
        Assert.Contains("SceneWindow/MainPanel/", Session.Show());
        Assert.Empty(TestGame.BootExceptions);
    }

    [Fact]
    public void TableReaderSkipsCommentsMinusOneAndRepeatedKeys()
    {
        string data = Path.Combine(Path.GetTempPath(), "table-test");
        Directory.CreateDirectory(Path.Combine(data, "Resources", "template"));
        // BinaryWriter writes each string with its length in front, as UTF-8, and each int as four
        // bytes. The file is the table name, the row count, the column count, then every cell row
        // by row.
        using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(data, "Resources", "template", "pake.bytes")), Encoding.UTF8))
        {
            string[][] rows =
            {
                new[] { "#id", "名字", "类型" },
                new[] { "1", "小猫", "2" },
                new[] { "-1", "x", "9" },
                new[] { "2", "小狗", "3" },
                new[] { "2", "重复", "4" },
            };
            w.Write("pake");
            w.Write(4); // the "-1" row is not counted
            w.Write(3);
            foreach (string[] row in rows)
            {
                foreach (string cell in row)
                    w.Write(cell);
            }
        }
        string before = Application.dataPath;
        // The data folder becomes the temporary one, so Resources/template/pake.bytes is read from
        // there. The persistent folder stays as it was.
        Engine.SetFolders(data, Application.persistentDataPath);
        // The table may already be cached from the real data, so it is unloaded before the read.
        RText.Unload("template", "pake");
        try
        {
            Dictionary<int, pakeData> table = new ExcelData().GetpakeDic();
            // Only keys 1 and 2 come back, in that order: the "#id" header row and the "-1" row
            // give no entry.
            Assert.Equal(new[] { 1, 2 }, new List<int>(table.Keys).ToArray());
            Assert.Equal("小猫", table[1].name);
            Assert.Equal(2, table[1].appear_genre);
            // The repeated key 2 keeps its first row (小狗, 3), not the later one.
            Assert.Equal("小狗", table[2].name);
            Assert.Equal(3, table[2].appear_genre);
        }
        finally
        {
            Engine.SetFolders(before, Application.persistentDataPath);
            RText.Unload("template", "pake");
        }
    }
}
