/*
 * Plays the camera scenes and checks what the player sees and hears. In ARCard_Lean that is a
 * scanned card's entry and voice, and in ARCard_Ques it is scoring against the tapped bin up to
 * thirty answers. In the model scenes it is Vuforia data-set swaps and the EventCenter tracking
 * broadcasts. The tracker and EventCenter are static, so the listener a test adds is removed
 * before its asserts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class CardTests : Play
{
    [Fact]
    public void ScannedCardShowsItsItemAndSpeaks()
    {
        Begin("ARCard_Lean");
        Do("scan D01");
        Assert.Contains("GarbageIntro: " + GarbageInfoListMgr.instance.GetDataById("D01").DescCH, Show());
        Assert.Equal("ARGarbage/Tissue", Get<RawImage>("GarbageIcon").texture.name);
        AudioSource ch = Get<AudioSource>("GarbageDescCh"), en = Get<AudioSource>("GarbageDescEN");
        Assert.Equal("ARGarbage_Voice/CH/D01", ch.clip.name);
        Assert.True(ch.isPlaying);
        Assert.False(Obj("ScanLine").activeSelf);
        Do("click EN");
        Assert.True(en.isPlaying);
        Assert.False(ch.isPlaying);
        Do("lose D01");
        Assert.True(Obj("ScanLine").activeSelf);
        Do("click BackBtn");
        Assert.Equal("MainMenu", Host.sceneName);
    }

    [Fact]
    public void CardQuizScoresAgainstTheChosenBinAndResetsAfterThirty()
    {
        Begin("ARCard_Ques");
        Text right = Get<Text>("RightScore"), wrong = Get<Text>("WrongScore");
        Assert.Equal("Trash/dry_Shanghai", Get<MeshRenderer>("dryBin").sharedMaterial.mainTexture.name);
        // The repeat scan of D01 after losing it does not add a second point.
        Do("scan D01", "lose D01", "scan D01");
        Assert.Equal("1", right.text);
        Assert.Equal("Audio/right", Get<AudioSource>("Sound").clip.name);
        // W01 is scored wrong while the dry bin is chosen, and the dry bin's animator ends in
        // Close.
        Do("scan W01");
        Assert.Equal("1", wrong.text);
        Assert.Equal("Audio/wrong", Get<AudioSource>("Sound").clip.name);
        Assert.Equal("Close", Get<Animator>("dryBin").state);
        // The tap at -100, -600 moves the choice to the wet bin, so W02 scores right and the wet
        // bin closes instead.
        Do("tap -100 -600", "scan W02");
        Assert.Equal("2", right.text);
        Assert.Equal("Close", Get<Animator>("wetBin").state);
        // So far there are 2 right and 1 wrong. W03 to W28 add 26 rights, giving 29 answers, which
        // keeps the result closed; W29 is the thirtieth answer and opens it.
        for (int i = 3; i < 29; i++) Do("scan W" + i.ToString("00"));
        Assert.False(Open("ResultPanel"));
        Do("scan W29");
        Assert.Contains("RightResult: 答对：29\nWrongResult: 答错：1", Show());
        Do("click ResultCloseBtn");
        Assert.False(Open("ResultPanel"));
        Assert.Equal("0", right.text);
        Assert.Equal("0", wrong.text);
    }

    [Fact]
    public void TrackingBroadcastsAndDataSetsSwap()
    {
        Begin("MainMenu");
        Do("click AROneModelBtn");
        ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
        // Distinct collapses several active sets that come from one file, so this passes as long
        // as every active set comes from rubbishONE.xml.
        Assert.Equal(new[] { "rubbishONE.xml" }, tracker.GetActiveDataSets().Select(d => Path.GetFileName(d.Path)).Distinct());
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_NORMAL);
        Do("tap 0 0");
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);

        Do("click BackBtn", "wait 1", "click ARFourModelBtn");
        Assert.Equal("ARFourModel", Host.sceneName);
        Assert.Equal("rubbishFour.xml", Path.GetFileName(tracker.GetActiveDataSets().Single().Path));
        GameObject four = Obj("1:DynamicImageTarget-rubbishFour");
        Assert.NotNull(four.GetComponent<TurnOffBehaviour>());

        List<string> heard = new List<string>();
        Action<string> listener = heard.Add;
        EventCenter.AddListener(EventsType.RecognizedTarget, listener);
        // The expected broadcasts are "ModelTarget" for the rubbishFour scan, then the image
        // target's own name when it is found and "disPlay" when it is lost.
        Do("scan rubbishFour", "scan " + four.name, "lose " + four.name);
        EventCenter.RemoveListener(EventsType.RecognizedTarget, listener);
        Assert.Equal(new[] { "ModelTarget", four.name, "disPlay" }, heard);

        Get<ChangeARDataSet>("ARCamera").OneRubbish();
        Do("wait 0.1");
        Assert.Equal("rubbishONE.xml", Path.GetFileName(tracker.GetActiveDataSets().Single().Path));
        Assert.Null(four.GetComponent<TrackableBehaviour>());
    }
}
