/*
 * Covers the main screen once the tutorial is over: the saved game at start, plucking and what
 * each hair kind pays, the coin cap, hair growth while open, closed and paused, the tonic button
 * and the timers. Hairs() parses the "show" dump into path and sprite pairs, and Motion() reads
 * the character's current animation. Ago() turns a number of seconds into a past timestamp for the
 * saved time prefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Evolve.Util;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5: the main screen after the tutorial (start, plucking, hair growth, the tonic button).
/// </summary>
public class MainScreenTests : GameTest
{
    protected static string Ago(int seconds)
    {
        // Local time in the default string form, the same form TonicTests.Ago produces.
        return DateTime.Now.AddSeconds(-seconds).ToString();
    }

    /// <summary>
    /// The hairs on screen: path and sprite.
    /// </summary>
    private string[][] Hairs()
    {
        // Only hairs whose sprite is printed in brackets match; each match gives the path and the
        // sprite name.
        return Regex.Matches(Run("show"), @"(BackGround/UnwantedHair/Hair\d+) \[(\w+)\]")
            .Select(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).ToArray();
    }

    private static string Motion()
    {
        return Get<SpineGameObjectHelper>("BackGround/Chara/CharaSpine(Clone)").GetNowAnimation();
    }

    [Fact]
    public void StartBringsBackTheSavedGame()
    {
        // The start music plays during Open, which Run does not capture, so Open's output is
        // collected separately.
        TextWriter was = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Open("tutorial_step", 99, "money", 1234, "chara_evo_id", 4);
        Console.SetOut(was);
        Assert.Contains("sound: bgm_0000001", printed.ToString());
        string shown = Run("show");
        // Coins are shown with thousands separators.
        Assert.Contains("Header/Money \"1,234\"", shown);
        Assert.Contains("Spine/HairFront [hair_4]", shown);
        Assert.Contains("AdBar/Title \"广告\"", shown);
        Assert.Equal("wait", Motion());
    }

    [Fact]
    public void PluckingPaysEachHairAndCountsBananaAndGold()
    {
        // 1000 seconds closed grows the full 20 hairs, and aroma level 5 sets the pay checked
        // below.
        Open("tutorial_step", 99, "aroma_lv", 5, "unwanted_hair_time", Ago(1000));
        string[][] hairs = Hairs();
        Assert.Equal(20, hairs.Length);
        // Pressing the character or a hair plays sad while held, and release returns it to wait.
        Run("press BackGround/Chara/CharaTap");
        Assert.Equal("sad", Motion());
        Run("release");
        Assert.Equal("wait", Motion());
        Run("press " + hairs[0][0]);
        Assert.Equal("sad", Motion());
        Run("release");
        Assert.Equal("wait", Motion());
        foreach (string[] hair in hairs.Skip(1))
        {
            Run("tap " + hair[0]);
        }
        // unwanted_2 hairs are counted as bananas and unwanted_3 as gold, matching the saved
        // counters.
        int bananas = hairs.Count(h => h[1] == "unwanted_2"), golds = hairs.Count(h => h[1] == "unwanted_3");
        Assert.True(bananas > 0 && golds > 0);
        Assert.Equal(bananas, Prefs("banana_count"));
        Assert.Equal(golds, Prefs("gold_count"));
        // At aroma level 5 a plain hair pays 60, a banana 200 and a gold 600. For example, 16
        // plain, 3 bananas and 1 gold give 960 + 600 + 600 = 2160.
        Assert.Equal((20 - bananas - golds) * 60 + bananas * 200 + golds * 600, Prefs("money"));
        Assert.Empty(Hairs());
        // With every hair plucked, pressing the character stays on wait.
        Run("press BackGround/Chara/CharaTap");
        Assert.Equal("wait", Motion());
    }

    [Fact]
    public void CoinsStopAt9999999()
    {
        // 15 seconds grows one hair, which pays more than the 4 coins left under the cap, so coins
        // stop at 9999999.
        Open("tutorial_step", 99, "money", 9999995, "unwanted_hair_time", Ago(15));
        Run("tap " + Hairs()[0][0]);
        Assert.Equal(9999999, Prefs("money"));
        Assert.Contains("Header/Money \"9,999,999\"", Run("show"));
    }

    [Fact]
    public void HairsGrowOnePerIntervalOnlyAfterTheTutorial()
    {
        Open("tutorial_step", 99);
        // After the tutorial one hair grows every 10 seconds: none at 9 seconds, one at 10.
        Run("wait 9");
        Assert.Empty(Hairs());
        Run("wait 1");
        Assert.Single(Hairs());
        // In step 1 only the four tutorial hairs are there, and 30 seconds adds none.
        Open("tutorial_step", 1);
        Run("wait 30");
        Assert.Equal(4, Hairs().Length);
    }

    [Fact]
    public void HairsGrownWhileClosedAreThereAtStartAndARestartKeepsTheCount()
    {
        // 35 seconds closed grows 3 hairs, at one per 10 seconds rounded down.
        Open("tutorial_step", 99, "unwanted_hair_time", Ago(35));
        Assert.Equal(3, Hairs().Length);
        Run("tap " + Hairs()[0][0]);
        // The pluck is remembered across the restart, so 2 hairs come back.
        Open();
        Assert.Equal(2, Hairs().Length);
        // Only unwanted_hair_time is overwritten; the saved tutorial step stays. 20 hairs is the
        // most there can be.
        Open("unwanted_hair_time", Ago(1000));
        Run("wait 30");
        Assert.Equal(20, Hairs().Length);
    }

    [Fact]
    public void ComingBackFromTheTonicScreenKeepsTheHairs()
    {
        Open("tutorial_step", 99, "money", 100, "aroma_lv", 5, "unwanted_hair_time", Ago(1000));
        // The path and sprite pairs are sorted, so only the set of hairs matters, not their order.
        string before = string.Join(",", Hairs().Select(h => h[0] + h[1]).OrderBy(h => h));
        Run("tap FooterCanvas/Footer/Tonic", "wait 2", "tap FooterCanvas/Footer/Back", "wait 3");
        Assert.Equal(before, string.Join(",", Hairs().Select(h => h[0] + h[1]).OrderBy(h => h)));
    }

    [Fact]
    public void ResumeAddsTheHairsGrownInTheBackground()
    {
        Open("tutorial_step", 99, "unwanted_hair_time", Ago(15));
        Run("pause");
        // The saved time is moved back while paused; resume recounts from it, and 35 seconds gives
        // 3 hairs.
        PlayerPrefs.SetString("unwanted_hair_time", Ago(35));
        Run("resume");
        Assert.Equal(3, Hairs().Length);
    }

    [Fact]
    public void TonicButtonTurnsOnWhenPluckingReachesTonic1sPrice()
    {
        // With 0 coins Tonic is off; the pay for one hair reaches tonic 1's price.
        Open("tutorial_step", 99, "money", 0, "unwanted_hair_time", Ago(15));
        Assert.Contains("Footer/Tonic (off)", Run("show"));
        Run("tap " + Hairs()[0][0]);
        // Carriage returns are stripped so the newline check works with either line ending.
        Assert.Contains("Footer/Tonic\n", Run("show").Replace("\r", ""));
    }

    [Fact]
    public void TimersShowTheTimeLeftAndHideOnceOver()
    {
        Open("tutorial_step", 99, "aroma_time", Ago(60), "tonic_limit_start_time", Ago(60));
        string shown = Run("show");
        // 60 seconds into the 30-minute aroma shows 28 or 29 minutes, and into the 5-minute tonic
        // cooldown 3 or 4, allowing for the clock ticking on.
        Assert.Matches("AromaTimer/Time \"00:2[89]:", shown);
        Assert.Matches("TonicTimer/Time \"00:0[34]:", shown);
        // One second past each length, both timers are hidden.
        Open("aroma_time", Ago(1801), "tonic_limit_start_time", Ago(301));
        Assert.DoesNotContain("Timer/", Run("show"));
    }
}
