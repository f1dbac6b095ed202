/*
 * Plays the ARFourModel level game. LabelBins first labels the four bins by dragging, and then
 * cards are dropped at the bins' x positions. The tests check scoring, the stars and wishes saved
 * in PlayerPrefs, level locks and the help tip. The setup actions passed to Begin preset
 * PlayerPrefs for the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FourModelTests : Play
{
    /// <summary>
    /// Order matters here. types[k] belongs to bin k, which is the object lajitong(k+1) at
    /// BinAt(k), so harmful (k = 2) ends up on lajitong3.
    /// </summary>
    static readonly string[] types = { "dry", "wet", "harmful", "recycle" };
    static ARFourModelScene Scene { get { return Get<ARFourModelScene>("ARFourModelScene"); } }
    static Transform Level(int lv) { return Obj("AllLevels").transform.Find(lv.ToString()); }
    static string Card(int i) { return Get<GarbageUIItemInfo>(i.ToString()).garbageType; }
    /// <summary>
    /// The bins' x positions step by 300 from -450: bin 0 is "-450 0", bin 2 is "150 0" and bin 3
    /// is "450 0".
    /// </summary>
    static string BinAt(int bin) { return (-450 + 300 * bin) + " 0"; }

    /// <summary>Picks level 1, finds the bins and drags the labels in order onto them.</summary>
    static void LabelBins()
    {
        Do("click 1", "scan rubbishFour");
        Assert.Contains("TipMsg: 请把下列图标拖动到对应的垃圾桶", Show());
        // Dragging dryLabel to 0, 800 hits no bin, so lajitong1 stays unset and the label goes
        // back to x -450.
        Do("click TipOkBtn", "drag dryLabel 0 800");
        Assert.False(Obj("lajitong1").GetComponent<TranshInfo>().m_HadSetting);
        Assert.Equal(-450, Obj("dryLabel").transform.localPosition.x);
        // The first card stays at scale 0 until all four bins are labelled, and then it grows to
        // 14.
        for (int k = 0; k < 4; k++)
        {
            Assert.Equal(0, Scene.m_Garbagelist[0].transform.localScale.x);
            Do("drag " + types[k] + "Label " + BinAt(k));
        }
        Assert.Equal(14, Scene.m_Garbagelist[0].transform.localScale.x);
        Assert.Equal("harmful", Obj("lajitong3").GetComponent<TranshInfo>().m_TranshType);
    }

    [Fact]
    public void LocksFollowTheLastLevelPlayedAndAnOpenLevelStartsARound()
    {
        Begin("ARFourModel", () => PlayerPrefs.SetInt("LastPlayLV", 2));
        Assert.True(Obj("HelpTipPanel").activeSelf);
        Do("click CloseTipBtn2", "click CloseTipBtn1");
        Assert.False(Open("HelpTipPanel"));
        // With LastPlayLV at 2, level 3 (one past it) is open and level 4 is locked.
        Assert.False(Level(3).Find("Lock").gameObject.activeSelf);
        Assert.True(Level(4).Find("Lock").gameObject.activeSelf);
        Do("click 4");
        Assert.Contains("TipTitle: 第 4 关", Show());
        // Clicking locked level 4 only shows its tip. Clicking open level 3 saves currentLV 3 and
        // deals ten cards of the four types.
        Do("click TipOkBtn", "click 3");
        Assert.Equal(3, PlayerPrefs.GetInt("currentLV"));
        Assert.True(Level(3).Find("currentTip").gameObject.activeSelf);
        Assert.False(Open("LevelPanel"));
        Assert.All(Enumerable.Range(0, 10), i => Assert.Contains(Card(i), types));
        Game.Load("ARFourModel");
        Assert.False(Obj("HelpTipPanel").activeSelf);
    }

    [Fact]
    public void PerfectRoundSavesThreeStarsOpensTheWishPanelAndUnlocksTheNextLevel()
    {
        Begin("ARFourModel");
        LabelBins();
        for (int i = 0; i < 10; i++)
        {
            int bin = Array.IndexOf(types, Card(i));
            Do("drag " + i + " " + BinAt(bin));
            Assert.Equal("Open", Obj("lajitong" + (bin + 1)).GetComponent<Animator>().state);
            Assert.True(Scene.m_AnswerTipList[i].Find("Right_tip").gameObject.activeSelf);
        }
        // Ten right answers save 3 stars for LV1 and open the wish panel instead of the result.
        Assert.Equal(3, PlayerPrefs.GetInt("LV1"));
        Assert.True(Open("WishWellPanel"));
        Assert.False(Open("ResultPanel"));
        Do("click WishCloseBtn");
        Assert.True(Level(1).Find("stars/star3/star").gameObject.activeSelf);
        Assert.False(Level(2).Find("Lock").gameObject.activeSelf);
    }

    [Fact]
    public void WrongDropShowsTheRightBinAndTheRoundEndsInTheResult()
    {
        Begin("ARFourModel");
        LabelBins();
        int right = Array.IndexOf(types, Card(0));
        // (right + 1) % 4 is always another bin; for example, right 3 drops on bin 0 at -450.
        // Stepping frames by hand lets the right-bin tip and WallPanel be seen before the wait
        // hides the wall.
        Game.Drag("0", -450 + 300 * ((right + 1) % 4), 0);
        for (int frame = 0; frame < 25; frame++) Host.Step();
        Assert.True(Open("RightTip" + (right + 1)));
        Assert.True(Obj("WallPanel").activeSelf);
        Do("wait 1");
        Assert.False(Obj("WallPanel").activeSelf);
        Assert.True(Scene.m_AnswerTipList[0].Find("wrong_Tip").gameObject.activeSelf);
        for (int i = 1; i < 10; i++) Do("drag " + i + " " + BinAt(Array.IndexOf(types, Card(i))));
        Assert.Contains("RightResult: 答对：9\nWrongResult: 答错：1", Show());
        // A round with 9 right and 1 wrong saves no stars, so no LV1 key exists.
        Assert.False(PlayerPrefs.HasKey("LV1"));
        Do("click BackBtn");
        Assert.True(Open("LevelPanel"));
    }

    [Fact]
    public void WishesAreSavedForTheLevelAndShownByItsButton()
    {
        Begin("ARFourModel", () => { PlayerPrefs.SetInt("LV1", 3); PlayerPrefs.SetInt("LV2", 3); PlayerPrefs.SetInt("LastPlayLV", 2); PlayerPrefs.SetInt("currentLV", 1); });
        Do("click 1/WishContain/ShowNotWishBtn");
        Assert.Contains("TipMsg: 还没有选择愿望！赶快去选择吧！", Show());
        Do("click TipOkBtn");
        Assert.True(Open("WishWellPanel"));
        // Index 26 is the last of the 27 entries per type. Cancelling the custom input leaves the
        // first wish of each type to be saved.
        Do("pick ChildWishDropdown 26", "click CancelCustomBtn", "pick ParentWishDropdown 26", "click CancelCustomBtn", "click WishOkBtn");
        string first = WishWellListMgr.instance.idDataDic[0].WishWell;
        Assert.Equal(first, PlayerPrefs.GetString("WishChild1"));
        Assert.Equal(WishWellListMgr.instance.idDataDic.Values.First(b => b.WishType == "2").WishWell, PlayerPrefs.GetString("WishParent1"));
        Do("click 2/WishContain/ShowNotWishBtn", "click TipOkBtn");
        Do("pick ChildWishDropdown 3", "pick ParentWishDropdown 26", "type CustomText 一起去看海", "click SureCustomBtn", "click WishOkBtn");
        // This assumes the child wish at dropdown index n is idDataDic[n]. The typed text replaces
        // the parent wish.
        string child = WishWellListMgr.instance.idDataDic[3].WishWell;
        Assert.Equal(child, PlayerPrefs.GetString("WishChild2"));
        Assert.Equal("一起去看海", PlayerPrefs.GetString("WishParent2"));
        Assert.Equal(first, PlayerPrefs.GetString("WishChild1"));
        Assert.True(Level(2).Find("WishContain/ShowWishBtn").gameObject.activeSelf);
        Do("click 2/WishContain/ShowWishBtn");
        Assert.Contains("ChildWish: " + child + "\nParentWish: 一起去看海", Show());
        Do("click ShowWishOkBtn", "click 3/WishContain/ShowNotWishBtn");
        Assert.Contains("TipMsg: 还没有获得3颗星哦！", Show());
    }
}
