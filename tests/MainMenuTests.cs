/*
 * Plays MainMenu. Each AR button loads its scene with the click sound, and the settings strip
 * slides between y 600 and -267. The edition, music, language and time-limit choices are saved in
 * PlayerPrefs. UnLockGamePanel.unlockTime and SelfRote.IsRun are static fields, which the tests
 * set directly to shorten a wait or pause motion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : Play
{
    /// <summary>
    /// A y of 600 is the strip folded away, and -267 is the strip slid out.
    /// </summary>
    float StripY { get { return ((RectTransform)Obj("MaskUI").transform).anchoredPosition.y; } }

    [Fact]
    public void EachARButtonLoadsItsSceneWithAClick()
    {
        Begin("MainMenu");
        Do("wait 1");
        foreach (string name in new[] { "Logo", "ARCard_LeanBtn", "ARCard_QuesBtn", "AROneModelBtn", "ARFourModelBtn" })
            Assert.Equal(1, Obj(name).transform.localScale.x);
        Assert.Contains("ARFourModelBtn: 四桶闯关", Show());
        foreach (string scene in new[] { "ARCard_Lean", "ARCard_Ques", "AROneModel", "ARFourModel" })
        {
            Game.Load("MainMenu");
            // Clearing the clip first shows that the click sound comes from this click and was not
            // left over from earlier.
            Get<AudioSource>("Sound").clip = null;
            Do("click " + scene + "Btn");
            Assert.Equal(scene, Host.sceneName);
            Assert.Equal("Audio/click", Get<AudioSource>("Sound").clip.name);
        }
    }

    [Fact]
    public void SettingsStripSlidesOutAndBackAndExitFoldsIt()
    {
        Begin("MainMenu");
        Assert.Equal(600, StripY);
        Do("click SettingBtn");
        Assert.Equal(-267, StripY);
        Do("click SettingBtn");
        Assert.Equal(600, StripY);
        // ExitBtn folds an open strip back to 600, and the next SettingBtn then slides it out
        // again.
        Do("click SettingBtn", "click ExitBtn");
        Assert.Equal(600, StripY);
        Do("click SettingBtn");
        Assert.Equal(-267, StripY);
    }

    [Fact]
    public void AboutPanelOpensWithItsScrollListLaidOut()
    {
        Begin("MainMenu");
        Do("click ExplainBtn");
        Assert.True(Open("ExplainPanel"));
        Transform flow = Obj("ScrollFlow").transform;
        // The four pages sit 300 apart along x, starting at 0.
        Assert.Equal(new float[] { 0, 300, 600, 900 }, Enumerable.Range(0, 4).Select(i => flow.Find("Page" + i).localPosition.x));
    }

    [Fact]
    public void EditionChoiceIsSavedAndTextsFollowIt()
    {
        Begin("MainMenu");
        // An unset edition is saved as TheNational at start.
        Assert.Equal("TheNational", PlayerPrefs.GetString("VersionPanel"));
        Assert.Contains("SwitchVersionBtn: 全国版", Show());
        Do("click ExplainBtn");
        Assert.Contains("VersionText: 全国版：", Show());
        Do("click ExplainCloseBtn");
        Assert.False(Obj("ExplainPanel").activeSelf);
        Do("click SwitchVersionBtn");
        Assert.True(Open("VersionSettingPanel"));
        Do("click ShanghaiToggle", "click VersionOkBtn", "click ExplainBtn");
        Assert.Equal("Shanghai", PlayerPrefs.GetString("VersionPanel"));
        Assert.False(Open("VersionSettingPanel"));
        Assert.Contains("SwitchVersionBtn: 上海版", Show());
        Assert.Contains("VersionText: 上海版：", Show());
    }

    static GameObject Answer(bool right)
    {
        string[] q = Get<Text>("Question").text.Split(' ');
        // The question reads as three words split on spaces, so q[0] and q[2] are the factors: 6
        // and 7 give "42". Answer(false) picks the first of Answer1 to Answer6 whose text differs
        // from that product.
        string product = (int.Parse(q[0]) * int.Parse(q[2])).ToString();
        return Enumerable.Range(1, 6).Select(i => Obj("Answer" + i)).First(a => (a.GetComponentInChildren<Text>().text == product) == right);
    }

    [Fact]
    public void TimeLimitOpensAQuestionThatOnlyTheRightAnswerCloses()
    {
        Begin("MainMenu");
        Assert.True(Get<Toggle>("UnLimitToggle").isOn);
        Do("click TimeSettingBtn", "click Time15Toggle", "click TimeSureBtn");
        // Time15Toggle saves 900, which is 15 × 60.
        Assert.Equal(900, PlayerPrefs.GetInt("TimeLimit"));
        Assert.False(Open("TimeSettingPanel"));
        // Setting the static unlockTime to 2 makes the question panel open within the 3-second
        // wait.
        UnLockGamePanel.unlockTime = 2;
        Do("wait 3");
        Assert.True(Open("UnLockGamePanel"));
        Do("click UnLockBtn", "click " + Answer(false).name);
        // A wrong answer clears InputAnswer and keeps the panel up.
        Assert.Equal("", Get<Text>("InputAnswer").text);
        Assert.True(Open("UnLockGamePanel"));
        Do("click " + Answer(true).name);
        Assert.False(Open("UnLockGamePanel"));
        // After a right answer, unlockTime is back near the 900 limit, less what the following
        // steps used, hence the range of 890 to 900.
        Assert.InRange(UnLockGamePanel.unlockTime, 890, 900);
    }

    [Fact]
    public void MusicToggleIsSavedAndStopsTheMusic()
    {
        Begin("MainMenu");
        AudioSource music = Get<AudioSource>("BGMusic");
        Assert.True(music.isPlaying);
        Do("click BGMusicToggle");
        Assert.Equal("stop", PlayerPrefs.GetString("bgMusicSetting"));
        Assert.False(music.isPlaying);
        Do("click BGMusicToggle");
        Assert.Equal("open", PlayerPrefs.GetString("bgMusicSetting"));
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void SavedMusicOffKeepsItOffAtStart()
    {
        Begin("MainMenu", () => PlayerPrefs.SetString("bgMusicSetting", "stop"));
        Assert.False(Get<AudioSource>("BGMusic").isPlaying);
        Assert.False(Get<Toggle>("BGMusicToggle").isOn);
    }

    [Fact]
    public void LanguageChoiceIsSaved()
    {
        Begin("MainMenu");
        Do("click LanguageToggle");
        Assert.Equal("EN", PlayerPrefs.GetString("__Language"));
        Do("click LanguageToggle");
        Assert.Equal("CH", PlayerPrefs.GetString("__Language"));
    }

    [Fact]
    public void ExitAsksThenQuitsOnlyWhenConfirmed()
    {
        Begin("MainMenu");
        Do("click ExitBtn");
        Assert.True(Open("ExitGamePanel"));
        Do("click ExitCancelBtn");
        Assert.False(Open("ExitGamePanel"));
        Assert.False(Host.quit);
        Do("click ExitBtn", "click ExitSureBtn");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DecorTurnsOnlyWhileIsRun()
    {
        Begin("MainMenu");
        Transform earth = Obj("Earth").transform;
        float y = earth.localEulerAngles.y;
        Do("wait 1");
        Assert.True(earth.localEulerAngles.y > y);
        SelfRote.IsRun = false;
        y = earth.localEulerAngles.y;
        Do("wait 1");
        // IsRun is static and shared, so it is set back before the assert; a failure must not
        // leave the decor stopped for other tests.
        SelfRote.IsRun = true;
        Assert.Equal(y, earth.localEulerAngles.y);
    }
}
