/*
 * Covers the header's share button. It opens SnsPopup with a capture and disables the header
 * button and the footer. OK writes the picture into the data folder and prints a share line, while
 * NG or the back key close the popup without posting.
 */
using System.IO;
using Xunit;

public class ShareTests : PlayerTest
{
    [Fact]
    public void ShareWithOkPostsThePictureAndGivesTheHeaderBack()
    {
        OpenPlayer();
        string shown = Run("tap HeaderCanvas/Header/Share", "wait 0.5", "show");
        Assert.Contains("SnsPopup(Clone)/Capture [sns_capture]", shown);
        Assert.Contains("HeaderCanvas/Header/Share (off)", shown);
        // The ad bar is hidden while sharing.
        Assert.DoesNotContain("BackGround/AdBar", shown);
        // album, tonic and aroma do nothing while sharing
        Assert.Equal("", Run("tap FooterCanvas/Footer/Album", "tap FooterCanvas/Footer/Tonic", "tap FooterCanvas/Footer/Aroma", "wait 0.5"));

        // The picture is written into this test's data folder, under
        // ResourcesConfig.SNS_PICTURE_NAME.
        string picture = Path.Combine(dir, ResourcesConfig.SNS_PICTURE_NAME);
        Assert.Contains("share: " + StringConstants.SNS_TEXT_ANDROID + " " + picture + "\n", Run("tap SnsPopup(Clone)/OK"));
        // The file must exist after OK, not just the printed line.
        Assert.True(File.Exists(picture));
        shown = Run("wait 0.5", "show");
        Assert.DoesNotContain("SnsPopup", shown);
        Assert.Contains("HeaderCanvas/Header/Share\n", shown);
    }

    [Theory]
    [InlineData("tap SnsPopup(Clone)/NG")]
    [InlineData("back")]
    public void CancelOrBackClosesTheShareWithoutPosting(string close)
    {
        OpenPlayer();
        Run("tap HeaderCanvas/Header/Share", "wait 0.5");
        string output = Run(close, "wait 0.5", "show");
        // Closing plays the close sound whichever way it is done.
        Assert.Contains("sound: se_0000002", output);
        Assert.DoesNotContain("share:", output);
        Assert.DoesNotContain("SnsPopup", output);
        // Cancelling makes no screen capture.
        Assert.DoesNotContain("ScreenCapture", output);
        Assert.Contains("HeaderCanvas/Header/Share\n", output);
        // After closing, the footer works again, so Album opens.
        Assert.Contains("scene: Album", Run("tap FooterCanvas/Footer/Album"));
    }
}
