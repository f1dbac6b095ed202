/*
 * Plays the quiz through the player: the countdown is checked first, then ten questions are
 * answered and the game's stderr output is counted to confirm each answer was judged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestionTests : Play
{
    [Fact]
    public void TenDifferentQuestionsOneAfterAnotherAreCheckedRightOrWrong()
    {
        Begin("Question");
        Do("click StartBtn", "wait 2.5");
        // The countdown starts at 10, so after 2.5 seconds it reads 8 and the bar is 8/10 full.
        Assert.Equal("8", Get<Text>("Time").text);
        Assert.Equal(0.8f, Get<Image>("DownTime").fillAmount);
        // Pressing StartBtn again restarts the countdown from 10.
        Do("click StartBtn", "wait 0.5");
        Assert.Equal("10", Get<Text>("Time").text);
        Do("wait 0.6");
        Assert.Equal("9", Get<Text>("Time").text);
        List<string> shown = new List<string>();
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        for (int i = 0; i < 10; i++)
        {
            string desc = Get<Text>("QuestionDesc").text;
            QuestionListBean bean = QuestionListMgr.instance.idDataDic.Values.Single(q => q.QuestionDesc == desc);
            shown.Add(desc);
            // Any other letter is wrong: with right answer "C", "ABCD" becomes "ABD" and "A" is
            // picked.
            string wrong = "ABCD".Replace(bean.RightAnswer, "").Substring(0, 1);
            Do("click " + (i == 0 ? wrong : bean.RightAnswer));
            Assert.Equal("10", Get<Text>("Time").text);
        }
        Console.SetError(stderr);
        Do("wait 11");
        Assert.Equal("0", Get<Text>("Time").text);
        Assert.Equal(10, shown.Distinct().Count());
        // Splitting on a phrase and subtracting one counts its occurrences: one wrong answer and
        // nine right ones.
        Assert.Equal(1, log.ToString().Split("答错了").Length - 1);
        Assert.Equal(9, log.ToString().Split("答对了").Length - 1);
    }
}
