// The MainMenu scene: the four AR entries, the settings strip with its panels, the about panel, the
// play-time lock and the exit panel.
using UnityEngine;
using UnityEngine.UI;
using static Build;

static partial class Scenes
{
    /// <summary>
    /// Creates the menu hierarchy under one UICanvas and hands the pieces to the fields of the
    /// MainMenu, panel and lock components. The only behaviour wired in this builder is the about
    /// panel's close button.
    /// </summary>
    static void BuildMainMenu()
    {
        GameObject canvas = Ui("UICanvas");
        MainMenu m = Go("MainMenu").Add<MainMenu>();
        m.m_CanvasScaler = canvas.Add<CanvasScaler>();
        m.m_Logo = Ui("Logo", canvas).transform;
        // The four entry buttons are stored as GameObjects, while the settings button and the
        // strip's buttons are stored as Button components.
        m.m_ARCard_LeanBtn = Btn("ARCard_LeanBtn", canvas, "卡片学习").gameObject;
        m.m_ARCard_QuesBtn = Btn("ARCard_QuesBtn", canvas, "卡片问答").gameObject;
        m.m_AROneModelBtn = Btn("AROneModelBtn", canvas, "单桶分类").gameObject;
        m.m_ARFourModelBtn = Btn("ARFourModelBtn", canvas, "四桶闯关").gameObject;
        m.m_SettingBtn = Btn("SettingBtn", canvas, "设置");
        GameObject strip = Ui("MaskUI", canvas);
        m.m_maskUI = Rect(strip);
        // No label is made here. Its Text child is created further down, when the version panel is
        // built, and becomes that panel's Tip.
        m.m_SwitchVersionBtn = Btn("SwitchVersionBtn", strip);
        m.m_ExplainBtn = Btn("ExplainBtn", strip, "关于");
        m.m_ExitBtn = Btn("ExitBtn", strip, "退出");
        m.m_TimeSetting = Btn("TimeSettingBtn", strip, "时间");
        // Both toggles start on and belong to no group, so each switches independently of the
        // other.
        m.m_BGMusicCtrl = Tog("BGMusicToggle", strip, "音乐", null, true);
        m.m_LanguageSelect = Tog("LanguageToggle", strip, "中文", null, true);
        Go("Earth").Add<SelfRote>().roteY = true;

        // Hide sets the scale to zero and SetActive(false) also deactivates the panel. The close
        // button wired below only deactivates it again.
        m.m_ExplainPanel = Hide(Ui("ExplainPanel", canvas));
        m.m_ExplainPanel.SetActive(false);
        SwitchVersionText sv = Txt("VersionText", m.m_ExplainPanel).gameObject.Add<SwitchVersionText>();
        sv.TheNational = "全国版：可回收物、有害垃圾、厨余垃圾、其他垃圾";
        sv.ShangHai = "上海版：可回收物、有害垃圾、湿垃圾、干垃圾";
        GameObject flow = Ui("ScrollFlow", m.m_ExplainPanel);
        // Four empty pages named Page0 to Page3 are placed under the scroll flow.
        for (int i = 0; i < 4; i++) Ui("Page" + i, flow);
        m.m_ExplainPanel.Add<testrefsh>()._ScrollFlow = flow.Add<UI_Control_ScrollFlow>();
        Btn("ExplainCloseBtn", m.m_ExplainPanel, "关闭").onClick.AddListener(() => m.m_ExplainPanel.SetActive(false));

        GameObject vp = Hide(Ui("VersionSettingPanel", canvas));
        m.m_VersionSettingPanel = vp.transform;
        VersionSettingPanel v = vp.Add<VersionSettingPanel>();
        // Toggles that share a ToggleGroup are mutually exclusive. Since Tog defaults isOn to
        // false, neither version toggle starts on.
        ToggleGroup vg = vp.Add<ToggleGroup>();
        v.m_TheNative_t = Tog("TheNationalToggle", vp, "全国版", vg);
        v.m_Shanghai_t = Tog("ShanghaiToggle", vp, "上海版", vg);
        v.m_ok = Btn("VersionOkBtn", vp, "确定");
        // This Text is a child of the strip's SwitchVersionBtn and carries the same name, which is
        // exactly the label Btn would have made for that button.
        v.Tip = Txt("SwitchVersionBtn", m.m_SwitchVersionBtn.gameObject);

        GameObject tp = Hide(Ui("TimeSettingPanel", canvas));
        TimeSettingPanel t = tp.Add<TimeSettingPanel>();
        ToggleGroup tg = tp.Add<ToggleGroup>();
        // The four time toggles share tg and all start off.
        t.m_UnLimit = Tog("UnLimitToggle", tp, "不限时", tg);
        t.m_Time15 = Tog("Time15Toggle", tp, "15分钟", tg);
        t.m_Time30 = Tog("Time30Toggle", tp, "30分钟", tg);
        t.m_Time45 = Tog("Time45Toggle", tp, "45分钟", tg);
        t.m_SureBtn = Btn("TimeSureBtn", tp, "确定");
        t.m_CloseBtn = Btn("TimeCloseBtn", tp, "关闭");

        GameObject up = Hide(Ui("UnLockGamePanel", canvas));
        UnLockGamePanel u = up.Add<UnLockGamePanel>();
        Txt("LockTip", up, "游戏时间到了，休息一下吧！");
        u.m_UnLockBtn = Btn("UnLockBtn", up, "家长解锁");
        // The question panel is a hidden child of the hidden lock panel, so it needs its own scale
        // restored as well as its parent's.
        GameObject q = Hide(Ui("UnLockPanel", up));
        u.m_UnLockPanel = q.transform;
        u.m_CloseBtn = Btn("UnLockCloseBtn", q, "关闭");
        u.question = Txt("Question", q);
        u.inputAnswer = Txt("InputAnswer", q);
        // The two result Texts are hidden right away but stored as Transforms, not as Text.
        u.RightResult = Hide(Txt("RightResult", q, "回答正确").gameObject).transform;
        u.WrongResult = Hide(Txt("WrongResult", q, "回答错误").gameObject).transform;
        // The array length and the loop bound are both six. Slot i is named Answer(i+1) and holds
        // a Text child of the same name.
        u.answer = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            u.answer[i] = Ui("Answer" + (i + 1), q);
            Txt("Answer" + (i + 1), u.answer[i]);
        }

        GameObject ep = Hide(Ui("ExitGamePanel", canvas));
        ExitGamePanel e = ep.Add<ExitGamePanel>();
        Txt("ExitTip", ep, "确定要退出游戏吗？");
        e.m_SureBtn = Btn("ExitSureBtn", ep, "确定");
        e.m_CancelBtn = Btn("ExitCancelBtn", ep, "取消");
    }
}
