/*
 * Checks the Android back key, sent by the "back" command. On the main screen it opens a quit
 * confirmation, it closes popups from the topmost down, and it is ignored in the tutorial, during
 * a screen change and during a growth.
 */
using UnityEngine;
using Xunit;

public class BackKeyTests : PlayerTest
{
    [Fact]
    public void BackOnTheMainScreenAsksToQuit()
    {
        OpenPlayer();
        Assert.Contains("ConfirmPopup(Clone)/Title \"" + StringConstants.POPUP_CLOSE_TITLE + "\"", Run("back", "wait 0.5", "show"));
        Assert.DoesNotContain("ConfirmPopup", Run("tap ConfirmPopup(Clone)/NG", "wait 0.5", "show"));
        // NG closes the popup without quitting; only OK sets Engine.quitRequested.
        Assert.False(Engine.quitRequested);
        Assert.Contains("quit\n", Run("back", "wait 0.5", "tap ConfirmPopup(Clone)/OK"));
        Assert.True(Engine.quitRequested);
    }

    [Theory]
    [InlineData(1, "")]
    [InlineData(99, "tap FooterCanvas/Footer/Tonic")]
    [InlineData(99, "tap FooterCanvas/Footer/Tonic;wait 2;tap BackGround/TonicMenu/Tonic4;tap BackGround/TonicMeter/Front;tap BackGround/TonicMeter/Front")]
    public void BackDoesNothingInTheTutorialAScreenChangeOrAGrowth(int step, string setup)
    {
        Open("tutorial_step", step, "money", 500);
        // Each setup is a semicolon-separated list of commands; the third one enters tonic mode
        // and fills the meter to start a growth.
        Run(setup.Split(';'));
        string shown = Run("back", "wait 2", "show");
        Assert.DoesNotContain("ConfirmPopup", shown);
        // Only the step-99 setups entered tonic mode, so only they still show TonicMenu after back
        // is ignored.
        Assert.Equal(step == 99, shown.Contains("BackGround/TonicMenu"));
    }

    [Fact]
    public void BackGoesToTheTopPopupThenTheOneBelowThenTheScreen()
    {
        OpenPlayer();
        // Back opens the quit popup, then the aroma popup opens over it.
        Run("back", "wait 0.5", "tap FooterCanvas/Footer/Aroma", "wait 0.5");
        // The first back closes AromaPopup, the second closes ConfirmPopup, and a third, on the
        // bare screen, asks to quit again.
        string shown = Run("back", "wait 0.5", "show");
        Assert.DoesNotContain("AromaPopup", shown);
        Assert.Contains("ConfirmPopup", shown);
        Assert.DoesNotContain("ConfirmPopup", Run("back", "wait 0.5", "show"));
        Assert.Contains("ConfirmPopup", Run("back", "wait 0.5", "show"));
    }
}
