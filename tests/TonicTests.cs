/*
 * Covers tonic mode. The Tonic footer button shows FakeLoading, then zooms the character to twice
 * its scale. Tapping a meter part spends the chosen tonic's price and adds points. A full meter
 * grows the form, shows telops and starts a five-minute cooldown, whose popup offers an ad. Seeds
 * passed to UnityEngine.Random.InitState fix the rolls for rare forms, and GetMCharaEvo is checked
 * directly for which part picks the next form.
 */
using System;
using System.Threading;
using Evolve.Util;
using UnityEngine;
using Xunit;

public class TonicTests : GameTest
{
    /// <summary>
    /// Meter is a path prefix, completed by a part name: Front, Left or Right.
    /// </summary>
    const string Tonic = "tap FooterCanvas/Footer/Tonic", Lock = "tap ButtonLock(Clone)", Meter = "tap BackGround/TonicMeter/";
    const string Spine = "BackGround/Chara/CharaSpine(Clone)", Popup = "TonicLimitPopup(Clone)";

    /// <summary>
    /// Also used by other test classes to seed saved times.
    /// </summary>
    public static string Ago(int seconds) { return DateTime.Now.AddSeconds(-seconds).ToString(); }

    [Fact]
    public void TonicButtonZoomsIntoTonicModeWithTonic1Selected()
    {
        Open("tutorial_step", 99, "money", 50);
        // The hair's size before zooming, to compare with afterwards.
        Vector2 hair = Get<RectTransform>("BackGround/Chara/Spine/HairFront").sizeDelta;
        Assert.Contains("FakeLoading(Clone)", Run(Tonic, "show"));
        string shown = Run("wait 2", "show");
        Assert.DoesNotContain("FakeLoading", shown);
        Assert.Contains("TonicMenu/Tonic1/Selected", shown);
        // Count is coins divided by the tonic's price, rounded down: 50 coins at tonic 1's price
        // of 2 give x25.
        Assert.Contains("TonicMenu/Tonic1/Count \"x25\"", shown);
        Assert.Contains("TonicMeter/Points \"0/10\"", shown);
        Transform chara = Get<Transform>(Spine);
        // The zoom doubles the character's scale and moves it down to y -1370.
        Assert.Equal(2f, chara.localScale.x, 3);
        Assert.Equal(-1370f, chara.localPosition.y, 3);
        Assert.Equal(hair * 2, Get<RectTransform>("BackGround/Chara/Spine/HairFront").sizeDelta);
    }

    [Fact]
    public void ARareFormsEyesZoomWithItsBody()
    {
        Open("tutorial_step", 99, "money", 50);
        // Form 12 is rare. Putting it on screen before tonic mode adds an EyeSpine, which must
        // zoom with the body.
        Get<CharaItemList>("BackGround/Chara").Init(12, true);
        Run(Tonic, "wait 2");
        Transform eye = Get<Transform>("BackGround/Chara/EyeSpine(Clone)");
        Assert.Equal(2f, eye.localScale.x, 3);
        Assert.Equal(-1370f, eye.localPosition.y, 3);
    }

    [Fact]
    public void UsingTheChosenTonicPaysItsPriceAndPlaysHappy()
    {
        Open("tutorial_step", 99, "money", 50);
        Run(Tonic, "wait 2", "tap BackGround/TonicMenu/Tonic4");
        // Tonic4 costs 20 (50 down to 30) and adds 5 of the meter's 10 points; 30 coins then
        // afford x1.
        string shown = Run(Meter + "Left", "show");
        Assert.Equal(30, Prefs("money"));
        Assert.Contains("HeaderCanvas/Header/Money \"30\"", shown);
        Assert.Contains("Tonic4/Count \"x1\"", shown);
        Assert.Contains("Tonic4/Selected", shown);
        Assert.Contains("Points \"5/10\"", shown);
        SpineGameObjectHelper spine = Get<SpineGameObjectHelper>(Spine);
        Assert.Equal("happy", spine.GetNowAnimation());
        // Happy lasts less than 2 seconds before wait returns.
        Run("wait 2");
        Assert.Equal("wait", spine.GetNowAnimation());
    }

    [Fact]
    public void TooFewCoinsReturnsToMain()
    {
        Open("tutorial_step", 99, "money", 4);
        // Tonic 1 at 2 coins each lets 4 coins pay for two taps, and tonic mode stays open; the
        // third tap, with 0 coins, returns to the main screen.
        string shown = Run(Tonic, "wait 2", Meter + "Front", Meter + "Front", "show");
        Assert.Contains("TonicMeter/Front", shown);
        shown = Run(Meter + "Front", "wait 2", "show");
        Assert.Equal(0, Prefs("money"));
        Assert.DoesNotContain("TonicMeter", shown);
        Assert.Contains("FooterCanvas/Footer/Tonic (off)", shown);
    }

    [Fact]
    public void BackButtonAndBackKeyReturnToMain()
    {
        Open("tutorial_step", 99, "money", 50);
        // Both the footer Back button and the back key leave tonic mode without the quit popup and
        // restore scale 1.
        foreach (string back in new[] { "tap FooterCanvas/Footer/Back", "back" })
        {
            string shown = Run(Tonic, "wait 2", back, "wait 2", "show");
            Assert.DoesNotContain("TonicMeter", shown);
            Assert.DoesNotContain("ConfirmPopup", shown);
            Assert.Contains("FooterCanvas/Footer/Aroma", shown);
            Assert.Equal(1f, Get<Transform>(Spine).localScale.x, 3);
        }
        // On the main screen, the key now asks to quit.
        Assert.Contains("ConfirmPopup(Clone)/Detail", Run("back", "show"));
    }

    [Fact]
    public void FullMeterGrowsThroughTheTelopsAndStartsTheCooldown()
    {
        Open("tutorial_step", 99, "money", 100);
        // Tonic3 adds 3 points per tap, so three taps reach 9 of 10.
        Run(Tonic, "wait 2", "tap BackGround/TonicMenu/Tonic3");
        Assert.Contains("Points \"9/10\"", Run(Meter + "Front", Meter + "Front", Meter + "Front", "show"));
        Open(); // a restart keeps the meter
        Assert.Contains("Points \"9/10\"", Run(Tonic, "wait 2", "show"));
        // The fourth tap fills the meter with all points on Front, so form 1 grows to form 4.
        string shown = Run(Meter + "Front", "show");
        Assert.Contains("Telop(Clone)/Text \"哦呀、男子的样子好像！？\"", shown);
        Assert.Contains("Points \"0/10\"", shown);
        Assert.Equal(4, Prefs("chara_evo_id"));
        // Chara 4, at index 3, is marked as got.
        Assert.Equal(1, DataManager.Instance.GetLoadTCharaAlbumData(3).get_flg);
        // The first lock tap leads to the white-out and the new form; the second returns to the
        // meter.
        Assert.Contains("WhiteOut(Clone)", Run("wait 3", Lock, "show"));
        shown = Run("wait 3", "show");
        Assert.Contains("sound: se_0000005", shown);
        Assert.Contains("HairFront [hair_4]", shown);
        Assert.Contains("Telop(Clone)/Text \"男子的样子发生了变化！\"", shown);
        shown = Run(Lock, "wait 2", "show");
        Assert.Contains("TonicMeter/Front", shown);
        Assert.DoesNotContain("Telop", shown);
        // Back on the main screen, the cooldown timer runs.
        Assert.Contains("TonicTimer/Time \"00:0", Run("tap FooterCanvas/Footer/Back", "wait 2", "show"));
    }

    /// <summary>
    /// Arguments are the starting form, the meter part, the saved banana and gold counts, the seed,
    /// the expected form and whether it is rare.
    /// </summary>
    [Theory]
    [InlineData(5, "Right", 5, 0, 1, 10, true)]   // 5 bananas
    [InlineData(5, "Right", 4, 0, 1, 8, false)]
    [InlineData(6, "Left", 0, 5, 130, 15, true)]  // 5 gold, roll 64
    [InlineData(6, "Left", 0, 5, 19, 11, false)]  // roll 65
    [InlineData(6, "Left", 0, 4, 1, 11, false)]   // 4 gold
    [InlineData(5, "Left", 0, 0, 101, 9, true)]   // roll 49
    [InlineData(5, "Left", 0, 0, 57, 7, false)]   // roll 50
    [InlineData(6, "Right", 0, 0, 1, 12, true)]   // always
    public void RareSwapsFollowBananasGoldAndRolls(int form, string part, int bananas, int gold, int seed, int grown, bool rare)
    {
        Open("tutorial_step", 99, "money", 100, "chara_evo_id", form, "banana_count", bananas, "gold_count", gold);
        Run(Tonic, "wait 2", "tap BackGround/TonicMenu/Tonic4", Meter + part);
        // The seed is set after the first tap, so it fixes only the rolls made during the growth.
        UnityEngine.Random.InitState(seed);
        string output = Run(Meter + part, "wait 3", Lock, "wait 3", Lock, "wait 2");
        Assert.Equal(grown, Prefs("chara_evo_id"));
        Assert.Contains(rare ? "sound: se_0000004" : "sound: se_0000005", output);
        // Forms 9 and up open the result scene, which prints its values; lower forms print no
        // result line.
        Assert.Equal(grown >= 9, output.Contains("result: mCharaEvoData_id=" + grown + " rareEvoFlg=" + rare + " normalFlg=True"));
    }

    [Fact]
    public void NextFormGoesByTheFullestPartFrontThenLeftThenRight()
    {
        DataManager data = DataManager.Instance;
        // Arguments are the form, then Front, Left and Right points. A tie goes to Front, then
        // Left, and the fullest part wins otherwise, so form 1 grows to 4, 2 or 3.
        Assert.Equal(4, data.GetMCharaEvo(1, 3, 3, 3).id);
        Assert.Equal(2, data.GetMCharaEvo(1, 2, 4, 4).id);
        Assert.Equal(3, data.GetMCharaEvo(1, 4, 2, 5).id);
        Assert.Null(data.GetMCharaEvo(14, 10, 0, 0));
    }

    [Fact]
    public void SavedFormComesBackAndAFinalOneOpensTheResult()
    {
        Open("tutorial_step", 99, "chara_evo_id", 5);
        Assert.Contains("HairFront [hair_5]", Run("show"));
        // A saved final form, 12, opens the result scene at once, with rareEvoFlg True and
        // normalFlg left empty.
        Open("tutorial_step", 99, "chara_evo_id", 12);
        SceneManager.Scene result = SceneManager.Instance.GetNowScene();
        Assert.Equal(SceneConfig.PATH_RESULT, result.GetScenePath());
        Assert.Equal("12", result.GetStringVal("mCharaEvoData_id", ""));
        Assert.Equal("True", result.GetStringVal("rareEvoFlg", ""));
        Assert.Equal("", result.GetStringVal("normalFlg", ""));
    }

    [Fact]
    public void CooldownPopupShowsMinutesLeftClosesAndItsAdEntersTonicMode()
    {
        // One minute into the five-minute cooldown.
        Open("tutorial_step", 99, "money", 50, "tonic_limit_start_time", Ago(60));
        Assert.Contains("TonicTimer/Time \"00:0", Run("show"));
        string shown = Run(Tonic, "wait 0.5", "show");
        Assert.Contains("ad: banner shown", shown);
        // About 4 minutes are left, shown as 4.
        Assert.Contains(Popup + "/Time \"要再培育需要4分", shown);
        // closed, opened again while still closing, closed
        shown = Run("tap " + Popup + "/NG", Tonic, "wait 0.5", "tap " + Popup + "/NG", "wait 0.5", "show");
        Assert.Contains("ad: banner hidden", shown);
        Assert.DoesNotContain(Popup, shown);
        shown = Run(Tonic, "wait 0.5", "tap " + Popup + "/OK", "wait 2", "show");
        Assert.Contains("ad: rewarded ad watched", shown);
        Assert.Contains("TonicMeter/Front", shown);
        Assert.DoesNotContain(Popup, shown);
        // Watching the ad clears the saved cooldown time, so tonic mode opens.
        Assert.Equal("", PlayerPrefs.GetString("tonic_limit_start_time"));
    }

    [Fact]
    public void CooldownPopupClosesItselfWhenTheFiveMinutesAreOver()
    {
        // 298 of the 300 seconds have passed; after 2.1 real seconds the popup must close itself.
        Open("tutorial_step", 99, "money", 50, "tonic_limit_start_time", Ago(298));
        Assert.Contains(Popup, Run(Tonic, "wait 0.5", "show"));
        Thread.Sleep(2100);
        string shown = Run("wait 0.5", "show");
        Assert.Contains("ad: banner hidden", shown);
        Assert.DoesNotContain(Popup, shown);
        Assert.DoesNotContain("TonicTimer", shown);
        // With the cooldown over, Tonic goes straight to loading tonic mode.
        Assert.Contains("FakeLoading(Clone)", Run(Tonic, "show"));
    }
}
