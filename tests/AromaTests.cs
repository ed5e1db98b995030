/*
 * Exercises the aroma popups for buying and levelling up. Each test saves prefs through Open, taps
 * through the popups, and checks the coins, the saved aroma_time and aroma_lv, the scheduled push
 * line, and the countdown in both the popup and AromaTimer. Saved times come from TonicTests.Ago,
 * and the countdown follows the wall clock, so tests that need it to run out must sleep real time.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class AromaTests : GameTest
{
    /// <summary>
    /// Aroma is the footer tap command; Buy and Level are the popup clone paths, used as prefixes
    /// for their children.
    /// </summary>
    const string Aroma = "tap FooterCanvas/Footer/Aroma", Buy = "AromaPopup(Clone)", Level = "AromaLevelingPopup(Clone)";

    [Fact]
    public void TooFewCoinsCantBuyAndTheBackKeyCloses()
    {
        // 14 coins is one short of the 15 that the next test spends to reach 0, so OK stays
        // disabled.
        Open("tutorial_step", 99, "money", 14);
        string shown = Run(Aroma, "wait 0.5", "tap " + Buy + "/OK", "show");
        Assert.Contains(Buy + "/OK (off)", shown);
        Assert.Contains("硬币不足", shown);
        Assert.Equal(14, Prefs("money"));
        // Nothing was bought, so no buy time was stored.
        Assert.Equal("", PlayerPrefs.GetString("aroma_time"));
        Assert.DoesNotContain(Buy, Run("back", "wait 0.5", "show"));
    }

    [Fact]
    public void BuyingPaysSavesTheTimeSchedulesThePushAndCountsDown()
    {
        Open("tutorial_step", 99, "money", 15);
        string shown = Run(Aroma, "wait 0.5", "tap " + Buy + "/OK", "wait 0.5", "show");
        // With 15 coins, the aroma's price of 15 leaves exactly 0.
        Assert.Equal(0, Prefs("money"));
        Assert.Contains("Header/Money \"0\"", shown);
        DateTime bought = DateTime.Parse(PlayerPrefs.GetString("aroma_time"));
        // aroma_time holds the buy time as a parseable string; the 5-second window allows for the
        // time the test itself takes.
        Assert.InRange(DateTime.Now - bought, TimeSpan.Zero, TimeSpan.FromSeconds(5));
        // The push is scheduled 30 minutes after the saved time, formatted to the second.
        Assert.Contains("push: " + bought.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss") + " 芳香剂设置完毕了！快点确认下效果吧！！", shown);
        Assert.Contains(Level + "/Title \"芳香剂设置中\"", shown);
        Assert.Contains(Level + "/Time \"00:", shown);
        Assert.Contains("AromaTimer/Time \"00:", shown);
    }

    [Fact]
    public void AdFinishesItAndLevelUpRaisesTheLevelAndTheCoins()
    {
        // Bought 60 seconds ago, so the 30-minute countdown shows 29 minutes and some seconds.
        Open("tutorial_step", 99, "aroma_time", TonicTests.Ago(60));
        string shown = Run(Aroma, "wait 0.5", "show");
        Assert.Contains(Level + "/Time \"00:29:", shown);
        Assert.Contains("AromaTimer/Time \"00:29:", shown);
        shown = Run("tap " + Level + "/Ad", "wait 0.5", "show");
        Assert.Contains("ad: rewarded ad watched", shown);
        Assert.Contains(Level + "/Title \"芳香剂设置完毕\"", shown);
        shown = Run("tap " + Level + "/OK", "wait 0.5", "show");
        // Finishing the level-up clears the scheduled push and the saved time.
        Assert.Contains("push: cleared", shown);
        Assert.DoesNotContain("AromaTimer", shown);
        Assert.DoesNotContain(Level, shown);
        Assert.Equal(2, Prefs("aroma_lv"));
        Assert.Equal("", PlayerPrefs.GetString("aroma_time"));
        Run("wait 10.5");
        // About 10 seconds after the tutorial a hair grows; this picks whichever of Hair0 to
        // Hair19 exists.
        string hair = Enumerable.Range(0, 20).Select(i => "BackGround/UnwantedHair/Hair" + i).First(p => Program.Find(p) != null);
        Run("tap " + hair);
        // At aroma level 2 a plucked hair pays 15, 50 or 150, depending on its kind.
        Assert.Contains(Prefs("money"), new[] { 15, 50, 150 });
    }

    [Fact]
    public void CountdownLeftOpenOffersTheLevelUpOnceOver()
    {
        // 1798 of the 1800 seconds have passed, so the Ad button is still offered for 2 more
        // seconds.
        Open("tutorial_step", 99, "aroma_time", TonicTests.Ago(1798));
        Assert.Contains(Level + "/Ad", Run(Aroma, "wait 0.5", "show"));
        // The countdown reads the clock, not game time, so 2.1 real seconds must pass for it to
        // end.
        Thread.Sleep(2100);
        string shown = Run("wait 0.5", "show");
        Assert.Contains(Level + "/OK", shown);
        Assert.DoesNotContain(Level + "/Ad", shown);
        Assert.DoesNotContain("AromaTimer", shown);
    }

    [Fact]
    public void TopLevelSaysSoAndOffersNothing()
    {
        // aroma_lv 5 is the top level, so even 5000 coins get only the top-level message and no
        // OK.
        Open("tutorial_step", 99, "money", 5000, "aroma_lv", 5);
        string shown = Run(Aroma, "wait 0.5", "show");
        Assert.Contains(Buy + "/Detail \"芳香剂已经是最高等级了！\"", shown);
        Assert.DoesNotContain(Buy + "/OK", shown);
    }
}
