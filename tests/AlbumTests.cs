/*
 * Drives the album screen for the player that OpenPlayer sets up. Each test taps footer and album
 * buttons by path through Run, then checks three things: the printed sound, scene and album lines,
 * the "show" dump of objects, and the current scene reported by SceneManager. OpenPlayer's saved
 * records for chara 4 and chara 9 decide which icons, frames and NEW labels the album shows.
 */
using Evolve.Util;
using UnityEngine;
using Xunit;

public class AlbumTests : PlayerTest
{
    [Fact]
    public void AlbumOpensWithTheCharaTabAndItsBackReturnsToTheMainScreen()
    {
        OpenPlayer();
        // EndsWith lets the tap print other lines before these three, while the last of them must
        // be the default chara tab.
        Assert.EndsWith("sound: se_0000001\nscene: Album\nalbum: chara tab\n", Run("tap FooterCanvas/Footer/Album"));
        Assert.Contains("sound: se_0000002\nscene: Game\n", Run("tap FooterCanvas/Footer/Back", "wait 0.5"));
        // Back must land on the game scene with mode set to the empty string; the "unset" default
        // would come back if the value were missing.
        SceneManager.Scene scene = SceneManager.Instance.GetNowScene();
        Assert.Equal(SceneConfig.PATH_GAME, scene.GetScenePath());
        Assert.Equal("", scene.GetStringVal("mode", "unset"));
        Assert.Contains("FooterCanvas/Footer/Album\n", Run("show"));
    }

    [Fact]
    public void AlbumTabsLockThePressedOneAndFreeTheOther()
    {
        OpenPlayer();
        Run("tap FooterCanvas/Footer/Album");
        string shown = Run("tap FooterCanvas/Footer/HairTab", "show");
        Assert.StartsWith("sound: se_0000001\nalbum: unwanted hair tab\n", shown);
        Assert.Contains("FooterCanvas/Footer/HairTab (off)", shown);
        Assert.Contains("FooterCanvas/Footer/CharaTab\n", shown);
        shown = Run("tap FooterCanvas/Footer/CharaTab", "show");
        Assert.StartsWith("sound: se_0000001\nalbum: chara tab\n", shown);
        Assert.Contains("FooterCanvas/Footer/CharaTab (off)", shown);
        Assert.Contains("FooterCanvas/Footer/HairTab\n", shown);
    }

    [Fact]
    public void AlbumButtonsShowTheSavedRecordsAndReportTaps()
    {
        OpenPlayer();
        Run("tap FooterCanvas/Footer/Album");
        string shown = Run("show");
        // Chara 4 was got but has present_flg 0, so it shows its icon and a NEW label. Chara 9 has
        // present_flg 1, so no NEW sits between its frame and Chara10.
        Assert.Contains("Album/Chara4/Icon [chara_4]\nAlbum/Chara4/Frame [frame_normal]\nAlbum/Chara4/New \"NEW\"\n", shown);
        Assert.Contains("Album/Chara9/Icon [chara_9]\nAlbum/Chara9/Frame [frame_rare]\nAlbum/Chara10\n", shown);
        // Charas that were not got show the hatena icon, but each still keeps its own frame
        // sprite.
        Assert.Contains("Album/Chara10/Icon [hatena]\nAlbum/Chara10/Frame [frame_rare]\nAlbum/Chara11\n", shown);
        Assert.Contains("Album/Chara2/Icon [hatena]\nAlbum/Chara2/Frame [frame_normal]\nAlbum/Chara3\n", shown);
        // Tapping any chara, got or not, prints its id and the name from master data.
        Assert.Equal("sound: se_0000001\nalbum: chara 4 " + DataManager.Instance.GetMChara(4).name + "\n", Run("tap Album/Chara4"));
        Assert.Equal("sound: se_0000001\nalbum: chara 2 " + DataManager.Instance.GetMChara(2).name + "\n", Run("tap Album/Chara2"));
    }

    [Fact]
    public void FooterPressesAreIgnoredWhileASceneLoads()
    {
        OpenPlayer();
        Run("press FooterCanvas/Footer/Album");
        // The PointerUp outside Run completes the Album tap, so its sound is not in the text Run
        // returns. Release then shows only the load finishing, and the Aroma press made during the
        // load adds nothing.
        Engine.PointerUp();
        Engine.PointerDown(Program.Find("FooterCanvas/Footer/Aroma"));
        Assert.Equal("scene: Album\nalbum: chara tab\n", Run("release"));
    }
}
