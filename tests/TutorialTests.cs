/*
 * xUnit tests that play the tutorial through the GameTest command runner. Open starts a session,
 * optionally seeding the saved preference keys named in its arguments. Run sends tap, wait and
 * show commands and returns the text they print. The assertions look for node paths, text labels
 * and sound lines in that output. Progress is judged by which telop text is on screen and by the
 * saved "tutorial_step" value.
 */
using Xunit;

/// <summary>
/// Issue 8: the tutorial, from the first hair to step 99.
/// </summary>
public class TutorialTests : GameTest
{
    /// <summary>
    /// Lock is the tap that advances the telop; Front is the tonic meter tap that the tutorial asks
    /// for.
    /// </summary>
    private const string Lock = "tap ButtonLock(Clone)", Front = "tap BackGround/TonicMeter/Front";

    /// <summary>
    /// Expected show line for a telop, taking its text from GameConstants; only the first telop
    /// object carries no "#n" suffix.
    /// </summary>
    private static string Telop(int index)
    {
        return "TutorialTelop(Clone)/Text \"" + GameConstants.TUTORIAL_TELOP[index] + "\"";
    }

    private string Show()
    {
        // Carriage returns are removed so that assertions ending in "\n" match whatever line
        // ending is printed.
        return Run("show").Replace("\r", "");
    }

    [Fact]
    public void UpdatingATelopNotYetMadeMakesIt()
    {
        Open();
        Get<Tutorial>("TutorialCanvas(Clone)/Tutorial").UpdateTutorialTelop(0, 540, 1, true, GameConstants.TUTORIAL_TELOP[2]);
        // A telop updated before one exists is created as a second clone, so its line carries
        // "#2".
        Assert.Contains("TutorialTelop(Clone)#2/Text \"" + GameConstants.TUTORIAL_TELOP[2] + "\"", Run("wait 1", "show"));
    }

    [Fact]
    public void NewPlayerIsWalkedThroughTheTutorialToStep99()
    {
        Open();
        Run("tap BackGround/UnwantedHair/Hair16", "tap BackGround/UnwantedHair/Hair17",
            "tap BackGround/UnwantedHair/Hair18", "tap BackGround/UnwantedHair/Hair19");
        string shown = Show();
        Assert.Contains("Header/Money \"40\"", shown);
        Assert.Contains(Telop(1), shown);
        Run("wait 1", Lock, "wait 1", Lock);
        shown = Show();
        Assert.Contains(Telop(3), shown);
        // A name followed directly by a newline means the node is active; "(off)" marks it
        // inactive.
        Assert.Contains("Footer/Aroma\n", shown);
        Assert.Contains("Footer/Tonic (off)", shown);
        Assert.Contains("Footer/Album (off)", shown);
        Run("tap FooterCanvas/Footer/Aroma", "wait 1", Lock, "wait 1", Lock, "tap AromaPopup(Clone)/OK", "wait 1");
        shown = Show();
        Assert.Contains("Header/Money \"25\"", shown);
        Assert.Contains(Telop(6), shown);
        Run("tap AromaLevelingPopup(Clone)/NG", "wait 1");
        shown = Show();
        Assert.Contains(Telop(7), shown);
        Assert.Contains("Footer/Tonic\n", shown);
        Assert.Contains("Footer/Aroma (off)", shown);
        Run("tap FooterCanvas/Footer/Tonic", "wait 2", Lock, "wait 1", Lock, "wait 1");
        shown = Show();
        Assert.Contains(Telop(10), shown);
        Assert.Contains("TonicMeter/Front\n", shown);
        Assert.Contains("TonicMeter/Left (off)", shown);
        Assert.Contains("TonicMenu/Tonic2 (off)", shown);
        for (int i = 0; i < 10; i++)
        {
            Run(Front);
        }
        // The sound line appears in the output of the waits and taps that follow the ten meter
        // taps.
        Assert.Contains("sound: se_0000005", Run("wait 3", Lock, "wait 3", Lock, "wait 2"));
        shown = Show();
        Assert.Contains("Spine/HairFront [hair_4]", shown);
        Assert.Contains(Telop(12), shown);
        Run(Lock, "wait 1", Lock, "wait 1");
        Assert.Contains("TutorialSummaryPopup(Clone)/Title \"总结\"", Show());
        Run("tap TutorialSummaryPopup(Clone)/OK", "wait 3");
        Assert.Contains(Telop(14), Show());
        Run(Lock, "wait 10");
        shown = Show();
        Assert.Equal(99, Prefs("tutorial_step"));
        Assert.DoesNotContain("TutorialTelop", shown);
        Assert.Contains("Header/Share\n", shown);
        Assert.Contains("Footer/Album\n", shown);
        Assert.Contains("Footer/Tonic\n", shown);
        // After step 99, hairs are listed on screen again.
        Assert.Matches("UnwantedHair/Hair\\d+ ", shown);
        Run("tap FooterCanvas/Footer/Tonic", "wait 2");
        Assert.Contains("TonicMeter/Right\n", Show());
    }

    [Fact]
    public void ALockTapMovesOnOnlyOnceTheTelopIsShown()
    {
        Open("tutorial_step", 2, "money", 40);
        // A Lock tap sent with no wait after the Aroma tap leaves telop 4 on screen.
        Run("tap FooterCanvas/Footer/Aroma", Lock);
        Assert.Contains(Telop(4), Show());
        Run("wait 1", Lock);
        Assert.Contains(Telop(5), Show());
    }

    [Fact]
    public void ARestartResumesFromTheLastSavedStep()
    {
        Open("tutorial_step", 2, "money", 40);
        Run("tap FooterCanvas/Footer/Aroma", "wait 1", Lock);
        // Open with no arguments restarts on the saved step, so telop 3 returns.
        Open();
        Assert.Contains(Telop(3), Show());
        Open("tutorial_step", 24);
        Assert.Contains(Telop(7), Show());
        Open("tutorial_step", 4, "chara_evo_id", 4);
        Run("wait 2");
        string shown = Show();
        Assert.Contains(Telop(12), shown);
        Assert.Contains("BackGround/TonicMeter", shown);
    }
}
