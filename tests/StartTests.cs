using System;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void SplashWaitsFiveSecondsThenAsksForActivation()
    {
        StandIn();
        Game.Load("Start");
        Assert.False(Obj("AllAudioSource").activeSelf);
        Game.Do("wait 4.9");
        // At 4.9 seconds the splash is still up; 0.2 seconds later it has moved on.
        Assert.Equal("Start", Host.sceneName);
        Game.Do("wait 0.2");
        Assert.Equal("QRAcitveScene", Host.sceneName);
        Assert.True(Obj("AllAudioSource").activeSelf);
    }

    [Fact]
    public void SplashGoesToWwwErrorWhenNoServerAnswers()
    {
        // Without StandIn the constructor's NoServer address points at a free port nobody listens
        // on.
        Game.Load("Start");
        Game.Do("wait 5.1");
        Assert.Equal("wwwError", Host.sceneName);
    }

    [Fact]
    public void CodesAreRefusedAndNoActivationIsSaved()
    {
        StandIn();
        Game.Load("Start");
        Do("wait 5.1", "click ManualInputBtn");
        Assert.True(Open("WriteQRcodePanel"));
        Do("click SureBtn");
        // An empty code shows no tip.
        Assert.False(Open("TipText"));
        Do("type InputQRcodeNo ABC-123", "click SureBtn");
        Assert.Contains("TipText: 激活失败，二维码无效", Show());
        Do("wait 5");
        Assert.DoesNotContain("TipText", Show());
        Do("qr XYZ");
        Assert.Contains("TipText: 激活失败，二维码无效", Show());
        // Switching to an unanswered address mid-test turns the refusal into a network failure
        // message.
        NoServer();
        Do("wait 5", "qr XYZ");
        Assert.Contains("TipText: 网络连接失败", Show());
        Assert.False(PlayerPrefs.HasKey("_hadactive"));
        Do("click CloseBtn");
        Assert.False(Open("WriteQRcodePanel"));
    }

    [Fact]
    public void TipPanelRunsItsOwnActionAndHides()
    {
        Begin("QRAcitveScene");
        string ran = "";
        foreach (string button in new[] { "TipOkBtn", "TipCloseBtn" })
        {
            // Arguments are the OK action, close action, message, OK label and title, as the shown
            // text confirms.
            EventCenter.Broadcast<Action, Action, string, string, string>(EventsType.ShowTipPanel, () => ran += "ok", () => ran += "close", "消息", "好的", "标题");
            Do("wait 0.3");
            Assert.Contains("TipTitle: 标题\nTipMsg: 消息\nTipOkBtn: 好的", Show());
            Do("click " + button);
            Assert.False(Open("TipPanel"));
        }
        Assert.Equal("okclose", ran);
        // Null actions and empty texts must still let OK hide the panel; Dispose fails the test on
        // any exception.
        EventCenter.Broadcast<Action, Action, string, string, string>(EventsType.ShowTipPanel, null, null, "", "", "");
        Do("click TipOkBtn");
        Assert.False(Open("TipPanel"));
    }
}
