/*
 * Checks the shared pieces that sit outside any one scene: EventCenter's typed listeners,
 * EventTriggerListener clicks, the tables loaded by the Start and Question scenes, and Utility's
 * URL check. EventCenter is static, so each listener a test adds is removed again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests : Play
{
    [Fact]
    public void ListenerGetsItsArgumentsUntilRemoved()
    {
        string got = null;
        // Concatenation builds the expected text: 1 + "x" gives "1x", and True, 2 and 'z' then
        // follow to give "1xTrue2z".
        Action<int, string, bool, int, char> listener = (a, b, c, d, e) => got = a + b + c + d + e;
        EventCenter.AddListener(EventsType.InitLvStar, listener);
        EventCenter.Broadcast(EventsType.InitLvStar, 1, "x", true, 2, 'z');
        Assert.Equal("1xTrue2z", got);
        EventCenter.RemoveListener(EventsType.InitLvStar, listener);
        got = null;
        EventCenter.Broadcast(EventsType.InitLvStar, 1, "x", true, 2, 'z');
        Assert.Null(got);
    }

    [Fact]
    public void SecondSignatureForOneEventIsRefused()
    {
        Action<int> listener = i => { };
        EventCenter.AddListener(EventsType.InitLvStar, listener);
        // With an Action<int> registered for InitLvStar, adding an Action<string> for the same
        // event must throw.
        Assert.ThrowsAny<Exception>(() => EventCenter.AddListener<string>(EventsType.InitLvStar, s => { }));
        EventCenter.RemoveListener(EventsType.InitLvStar, listener);
    }

    [Fact]
    public void EventTriggerListenerClickCallsOnClickWithTheObject()
    {
        GameObject go = new GameObject("Card");
        Assert.Same(EventTriggerListener.Get(go), EventTriggerListener.Get(go));
        GameObject clicked = null;
        EventTriggerListener.Get(go).onClick = o => clicked = o;
        Game.Do("click Card");
        Assert.Same(go, clicked);
    }

    [Fact]
    public void StarSceneAndQuestionSceneLoadTheTablesWithoutDuplicates()
    {
        foreach (string scene in new[] { "Start", "Question" })
        {
            Game.Load(scene);
            var items = GarbageInfoListMgr.instance.idDataDic.Values;
            // Loading Start and then Question must still leave 50 items per type, so a second load
            // does not duplicate entries.
            foreach (string type in new[] { "dry", "wet", "harmful", "recycle" }) Assert.Equal(50, items.Count(b => b.GarbageType == type));
            Assert.Equal("Tissue", GarbageInfoListMgr.instance.GetDataById("D01").NameEN);
            foreach (string type in new[] { "1", "2" })
            {
                var wishes = WishWellListMgr.instance.idDataDic.Values.Where(b => b.WishType == type).ToList();
                Assert.Equal(27, wishes.Count);
                // Each wish type has 27 entries, and its last entry is the same fixed text.
                Assert.Equal("自定义", wishes.Last().WishWell);
            }
            Assert.InRange(QuestionListMgr.instance.idDataDic.Count, 10, 100);
        }
    }

    [Fact]
    public void UrlFormatCheck()
    {
        Assert.True(Utility.CheckIsUrlFormat("http://www.example.com/a?b=1"));
        Assert.False(Utility.CheckIsUrlFormat("no url here"));
        Assert.False(Utility.CheckIsUrlFormat(""));
    }
}
