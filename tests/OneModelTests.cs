/*
 * Tests for the AR one-model scene, driven through the Play harness: each test reaches the scene
 * behind the splash, issues player commands or broadcasts PlayRusult directly, then reads the
 * scene's fields. Scored adds the right and wrong counters parsed from their labels, and Items
 * maps each spawned garbage object to its data bean by object name, keeping the order of
 * m_Garbagelist.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OneModelTests : Play
{
    static AROneModelScene Scene { get { return Get<AROneModelScene>("AROneModelScene"); } }
    /// <summary>
    /// int.Parse throws if either label holds anything but a whole number, so the counters must
    /// always show digits.
    /// </summary>
    static int Scored { get { return int.Parse(Scene.m_Right.text) + int.Parse(Scene.m_Wrong.text); } }

    static GarbageInfoListBean[] Items()
    {
        // Each object's name is used as the data id, and the result keeps the same indexes as
        // m_Garbagelist, which the wet-item lookup below relies on.
        return Scene.m_Garbagelist.Select(g => GarbageInfoListMgr.instance.GetDataById(g.name)).ToArray();
    }

    [Fact]
    public void ChosenBinGetsFourItemsAndTheFirstPickScores()
    {
        Begin("MainMenu");
        Do("click AROneModelBtn", "scan rubbishONE");
        Assert.True(Open("SetTrashPanel"));
        Do("click WetToggle");
        Assert.False(Open("SetTrashPanel"));
        Assert.Equal(Scene.m_Trash_tex[4], Scene.m_Trash_ma.mainTexture);
        // Sorting makes the check independent of spawn order: exactly one item of each of the four
        // types must be placed.
        Assert.Equal(new[] { "dry", "harmful", "recycle", "wet" }, Items().Select(b => b.GarbageType).OrderBy(t => t));
        Vector3 wet = Scene.m_Garbagelist[Items().ToList().FindIndex(b => b.GarbageType == "wet")].transform.position;
        // A moved touch at the wet item must not count as a pick; Input.Clear stops it from
        // carrying into the tap that follows.
        Input.touches = new[] { new Touch { position = wet, phase = TouchPhase.Moved } };
        Host.Step();
        Input.Clear();
        Assert.Equal(0, Scored);
        Do("tap " + wet.x + " " + wet.y);
        Assert.Equal("1", Scene.m_Right.text);
        Assert.Equal("Right", Scene.mAction.state);
        // The tap already scored one, and these two broadcasts bring the total only to two, so
        // exactly one of them is expected to count.
        EventCenter.Broadcast(EventsType.PlayRusult, Items()[0].GarbageID);
        EventCenter.Broadcast(EventsType.PlayRusult, Items()[1].GarbageID);
        Assert.Equal(2, Scored);
    }

    [Fact]
    public void LostTargetShowsTheItemsBelowToClickIntoTheBin()
    {
        Begin("AROneModel");
        Do("scan rubbishONE", "click DryToggle", "lose rubbishONE");
        Assert.Equal(320, Scene.m_LostTargePanel.anchoredPosition.y);
        // Losing the target raises the lost-target panel to y 320 and hides the 3D items.
        Assert.False(Scene.m_AllGarbage.activeSelf);
        int results = 0;
        Action<string> count = name => results++;
        Button item = Scene.m_GarbageUIlist[0].GetComponent<Button>();
        // EventCenter is called statically, so the finally block removes the counter to keep it
        // from firing in later tests.
        EventCenter.AddListener(EventsType.PlayRusult, count);
        try
        {
            item.OnPointerClick(null);
            Host.Step();
            // A second click one step after the first is expected to produce no further result.
            item.OnPointerClick(null);
            Do("wait 1");
        }
        finally { EventCenter.RemoveListener(EventsType.PlayRusult, count); }
        Assert.Equal(1, results);
        Assert.Equal(1, Scored);
        Assert.Equal(320, Scene.m_LostTargePanel.anchoredPosition.y);
        Do("click SwitchTrashBtn");
        Assert.True(Open("SetTrashPanel"));
    }

    [Fact]
    public void ThirtyScoredPicksShowTheResultAndClosingResets()
    {
        Begin("AROneModel");
        Do("scan rubbishONE", "click HarmfulToggle");
        // Each pass waits 3 seconds so the pick can settle; the result panel must stay shut until
        // the total reaches 30.
        while (Scored < 30)
        {
            Assert.False(Open("ResultPanel"));
            EventCenter.Broadcast(EventsType.PlayRusult, Items()[0].GarbageID);
            Do("wait 3");
        }
        Assert.True(Open("ResultPanel"));
        Do("click ResultCloseBtn");
        // Closing the result panel resets both counters to zero.
        Assert.Equal(0, Scored);
    }
}
