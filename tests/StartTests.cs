/*
 * Starts a fresh game with no saved prefs and checks the first screen: zero coins, Tonic off, the
 * character, the first tutorial hair and the first telop, plus the message printed for a path that
 * does not exist.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewPlayerSeesTheGameScreenAndTheFirstTelop()
    {
        Open();
        string shown = Run("show");
        Assert.Contains("HeaderCanvas/Header/Money \"0\"", shown);
        Assert.Contains("FooterCanvas/Footer/Tonic (off)", shown);
        Assert.Contains("BackGround/Chara/CharaSpine(Clone)", shown);
        Assert.Contains("BackGround/UnwantedHair/Hair16 [unwanted_1]", shown);
        Assert.Contains("Tutorial/TutorialTelop(Clone)/Text \"" + GameConstants.TUTORIAL_TELOP[0] + "\"", shown);
        // Carriage returns are stripped so the comparison works with either line ending.
        Assert.Equal("no such object: Nowhere\n", Run("tap Nowhere").Replace("\r", ""));
    }
}
