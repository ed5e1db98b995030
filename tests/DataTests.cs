/*
 * Tests what survives a restart and how DataManager looks up and stores data. The first two tests
 * play a session, call Open again with no new prefs, and check coins, form, tutorial step, aroma
 * level and album. The rest call DataManager directly: they check null for out-of-range ids, and
 * the defaults and immediate writing of album records and prefs.
 */
using Evolve.Util;
using UnityEngine;
using Xunit;

public class DataTests : PlayerTest
{
    [Fact]
    public void SecondStartCarriesOnCoinsAromaFormAndAlbum()
    {
        Open("tutorial_step", 99, "money", 500);
        // 500 coins, minus 15 for the aroma and 20 for each of two Tonic4 uses, leaves the 445
        // checked after the restart; the lock taps carry the growth through.
        Run("tap FooterCanvas/Footer/Aroma", "wait 0.5", "tap AromaPopup(Clone)/OK", "wait 0.5",
            "tap AromaLevelingPopup(Clone)/Ad", "wait 0.5", "tap AromaLevelingPopup(Clone)/OK", "wait 0.5",
            "tap FooterCanvas/Footer/Tonic", "wait 2", "tap BackGround/TonicMenu/Tonic4",
            "tap BackGround/TonicMeter/Front", "tap BackGround/TonicMeter/Front", "wait 3",
            "tap ButtonLock(Clone)", "wait 5", "tap ButtonLock(Clone)", "wait 3");
        Open();
        string shown = Run("show");
        Assert.Contains("HeaderCanvas/Header/Money \"445\"", shown);
        // The growth reached form 4, and it is restored on the next start.
        Assert.Contains("BackGround/Chara/Spine/HairFront [hair_4]", shown);
        Assert.DoesNotContain("Tutorial/", shown);
        // The aroma level reached before the restart shows in the popup as Lv3.
        Assert.Contains("AromaPopup(Clone)/Detail \"Lv3 ", Run("tap FooterCanvas/Footer/Aroma", "wait 0.5", "show"));
        Assert.Contains("Album/Chara4/Icon [chara_4]", Run("tap AromaPopup(Clone)/NG", "wait 0.5", "tap FooterCanvas/Footer/Album", "show"));
    }

    [Fact]
    public void SecondStartCarriesOnTheTutorial()
    {
        Open();
        // Plucking the four tutorial hairs pays 10 each, giving the 40 checked after the restart,
        // and moves the tutorial on to its second telop.
        Run("tap BackGround/UnwantedHair/Hair16", "tap BackGround/UnwantedHair/Hair17",
            "tap BackGround/UnwantedHair/Hair18", "tap BackGround/UnwantedHair/Hair19", "wait 1");
        Open();
        string shown = Run("show");
        Assert.Contains("HeaderCanvas/Header/Money \"40\"", shown);
        Assert.Contains("TutorialTelop(Clone)/Text \"" + GameConstants.TUTORIAL_TELOP[1] + "\"", shown);
    }

    [Fact]
    public void LookupsAreNullForUnknownIds()
    {
        DataManager data = DataManager.Instance;
        Assert.Null(data.GetMChara(0));
        Assert.Null(data.GetMCharaEvoById(16));
        Assert.Null(data.GetMHair(0));
        Assert.Null(data.GetMTonic(5));
        Assert.Null(data.GetMAroma(6));
        Assert.Null(data.GetMCharaEvo(99, 10, 0, 0));
        Assert.Null(data.GetMCharaEvo(9, 10, 0, 0)); // a final form grows no further
        // Album indexes run from 0 to GetMCharaCount() minus 1, so -1 and the count itself are
        // both out of range.
        Assert.Null(data.GetLoadTCharaAlbumData(-1));
        Assert.Null(data.GetLoadTCharaAlbumData(data.GetMCharaCount()));
    }

    [Fact]
    public void SavedDataDefaultsAndIsWrittenAtOnce()
    {
        // The folder is set before DataManager.Instance first loads; the constructor cleared the
        // instance for this.
        Application.persistentDataPath = dir;
        DataManager data = DataManager.Instance;
        TCharaAlbumData album = data.GetLoadTCharaAlbumData(0);
        // Index 0 defaults to chara 1, neither got nor presented, so the index is the chara id
        // minus 1.
        Assert.Equal(new[] { 1, 0, 0 }, new[] { album.chara_id, album.get_flg, album.present_flg });
        Assert.Equal(1, data.GetTutorialStep());
        Assert.Equal("", PlayerPrefsUtil.LoadString(PlayerPrefsConfig.PREFS_KEY_AROMA_TIME));
        // The default 3 comes back, so no aroma level is stored yet.
        Assert.Equal(3, PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_AROMA_LV, 3));

        album.get_flg = 1;
        // SetTCharaAlbumData takes the chara id (1) while GetLoadTCharaAlbumData takes the index
        // (0), which the checks after the reset rely on.
        data.SetTCharaAlbumData(1, album.GetJson());
        PlayerPrefsUtil.SaveInt(PlayerPrefsConfig.PREFS_KEY_MONEY, 7);
        Engine.Reset(); // unsaved prefs are lost
        Application.persistentDataPath = dir;
        // Both values outlive the Reset, so the album setter and SaveInt each write at once,
        // without a separate save.
        Assert.Equal(1, data.GetLoadTCharaAlbumData(0).get_flg);
        Assert.Equal(0, data.GetLoadTCharaAlbumData(1).get_flg);
        Assert.Equal(7, PlayerPrefsUtil.LoadInt(PlayerPrefsConfig.PREFS_KEY_MONEY, 0));
    }
}
