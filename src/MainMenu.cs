/*
 * Drives the portrait main menu. It pops in the logo and four entry buttons, and each entry button
 * leads to a scene load. A slide-out settings strip holds buttons that open other panels or save
 * options. Unity UI clicks and toggle changes are bound in Start, while the entry buttons use
 * EventTriggerListener callbacks. Options are saved in PlayerPrefs and also broadcast through
 * EventCenter, so other panels, such as the time settings panel, react without direct references.
 * Awake must zero the scales before Start tweens them back to one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject m_ARCard_LeanBtn; //卡片学习按钮对象
    public GameObject m_ARCard_QuesBtn; //卡片收集按钮对象
    public GameObject m_AROneModelBtn; //模型单人拼搭按钮对象
    public GameObject m_ARFourModelBtn;//模型多人拼搭按钮对象

    //UI部分
    public GameObject m_ExplainPanel;   //说明界面
    public Transform m_VersionSettingPanel; //版本设置界面
    public Transform m_Logo;           //LOGO显示位置;
    public Toggle m_BGMusicCtrl;
    public Toggle m_LanguageSelect;    //切换语言开关
    public Button m_SettingBtn;
    public Button m_SwitchVersionBtn;   //切换界面版本按钮
    public Button m_ExplainBtn;         //关于说明
    public Button m_ExitBtn;            //退出游戏
    public Button m_TimeSetting;        //时间设置

    public RectTransform m_maskUI;      //靠边UI

    private bool isStretch;

    public CanvasScaler m_CanvasScaler;

    private void Awake()
    {
        isStretch = false;
        Screen.orientation = ScreenOrientation.Portrait;
        // The logo and the four entry buttons start at zero scale; Start pops them in.
        m_Logo.transform.localScale = Vector3.zero;
        m_ARCard_LeanBtn.transform.localScale = Vector3.zero;
        m_ARCard_QuesBtn.transform.localScale = Vector3.zero;
        m_AROneModelBtn.transform.localScale = Vector3.zero;
        m_ARFourModelBtn.transform.localScale = Vector3.zero;

        // The settings strip starts out of view. isStretch starts false, so this position must
        // match the hidden state that __SettingBtn toggles between (600 hidden, -267 shown).
        m_maskUI.anchoredPosition = new Vector2(0, 600);
    }

    void Start()
    {
        // Height over width: a 768x1024 portrait tablet gives 1.33, below 1.6, so the scaler
        // matches height. A 1080x2340 phone gives 2.17 and keeps the configured match. The float
        // cast keeps the ratio fractional, since integer division would turn 1.33 into 1.
        if ((float)Screen.height / Screen.width < 1.6f)
        {
            m_CanvasScaler.matchWidthOrHeight = 1;
        }
        //UI事件绑定
        m_SettingBtn.onClick.AddListener(__SettingBtn);
        m_ExplainBtn.onClick.AddListener(__ExplainBtn);
        m_ExitBtn.onClick.AddListener(__ExitBtn);
        m_TimeSetting.onClick.AddListener(__TimeSetting);
        m_SwitchVersionBtn.onClick.AddListener(__SwitchVersionBtn);
        m_BGMusicCtrl.onValueChanged.AddListener(__SettingBgMusic);
        m_LanguageSelect.onValueChanged.AddListener(__LanguageSelect);
        //游戏事件绑定
        EventTriggerListener.Get(m_ARCard_LeanBtn).onClick = __ARCard_LeanBtn;
        EventTriggerListener.Get(m_ARCard_QuesBtn).onClick = __ARCard_QuesBtn;
        EventTriggerListener.Get(m_AROneModelBtn).onClick = __ARModelOneBtn;
        EventTriggerListener.Get(m_ARFourModelBtn).onClick = __ARModelFourBtn;
        //LOGO和入口按钮依次弹出
        m_Logo.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic);
        // Every tween lasts 0.3 s. The logo starts at once and the buttons start at 0.3, 0.45, 0.6
        // and 0.75 s, so they appear one after another, 0.15 s apart.
        m_ARCard_LeanBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.3f);
        m_ARCard_QuesBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.45f);
        m_AROneModelBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.6f);
        m_ARFourModelBtn.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutElastic).SetDelay(0.75f);

        //初始化设置
        if (PlayerPrefs.GetString("bgMusicSetting") == "stop")
        {
            m_BGMusicCtrl.isOn = false;
        }
        else
        {
            m_BGMusicCtrl.isOn = true;
        }

        // Toggle on means Chinese, and only a stored "EN" turns it off, so a missing key starts in
        // Chinese. As with music, a changed value runs __LanguageSelect.
        if (PlayerPrefs.GetString("__Language") == "EN")
        {
            m_LanguageSelect.isOn = false;
        }
        else
        {
            m_LanguageSelect.isOn = true;
        }
    }


    IEnumerator SetCanvasScaler() {
        yield return new WaitForSeconds(2f);
        if ((float)Screen.height / Screen.width < 1.6f) {
            m_CanvasScaler.matchWidthOrHeight = 1;
        }
        else {
            m_CanvasScaler.matchWidthOrHeight = 0;
        }

    }
   


    void Update()
    {

    }

    /// <summary>
    /// The four entry handlers differ only in the scene name. Each plays the click sound, sets the
    /// shared SelfRote.IsRun flag so rotating objects turn, and hands the name to AsyncLoad.
    /// </summary>
    private void __ARCard_LeanBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SelfRote.IsRun = true;
        AsyncLoad.AsyncLoading("ARCard_Lean");
    }
    private void __ARCard_QuesBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SelfRote.IsRun = true;
        AsyncLoad.AsyncLoading("ARCard_Ques");
    }
    private void __ARModelOneBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SelfRote.IsRun = true;
        AsyncLoad.AsyncLoading("AROneModel");
    }
    private void __ARModelFourBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SelfRote.IsRun = true;
        AsyncLoad.AsyncLoading("ARFourModel");
    }
    IEnumerator Load(string sceneName)
    {
        float progressValue = 0.0f;
        AsyncOperation ao = SceneManager.LoadSceneAsync(sceneName);
        ao.allowSceneActivation = false;
        while (ao.isDone == false)
        {

            if (ao.progress >= 0.9f)
            {
                break;
            }
            if (progressValue < 0.9f)
            {
                progressValue += 0.04f;
                yield return new WaitForEndOfFrame();
            }


        }
        while (progressValue < 0.97)
        {

            progressValue += 0.04f;
            yield return new WaitForEndOfFrame();
        }

        ao.allowSceneActivation = true;
    }

    private void __SettingBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        // isStretch records whether the strip is out. Any other code that hides the strip must
        // clear it too, as __ExitBtn does.
        if (isStretch)
        {
            isStretch = false;
            m_maskUI.DOAnchorPosY(600, 0.3f);
        }
        else
        {
            isStretch = true;
            m_maskUI.DOAnchorPosY(-267, 0.3f).SetEase(Ease.OutElastic);
        }
    }

    private void __ExplainBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        m_ExplainPanel.SetActive(true);
        m_ExplainPanel.transform.DOScale(Vector3.one, 0.2f);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    private void __ExitBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        isStretch = false;
        m_maskUI.DOAnchorPosY(600, 0.3f);
        EventCenter.Broadcast(EventsType.ExitGamePanel);
    }

    /// <summary>
    /// TimeSettingPanel listens for SettingPanel and scales itself in when it receives true.
    /// </summary>
    private void __TimeSetting() {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        EventCenter.Broadcast<bool>(EventsType.SettingPanel, true);
        
    }

    /// <summary>
    /// "open" and "stop" are the words Start reads back, and only "stop" counts as off. The
    /// broadcast lets listeners apply the change at once.
    /// </summary>
    private void __SettingBgMusic(bool isOn)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        if (isOn)
        {
            PlayerPrefs.SetString("bgMusicSetting", "open");
        }
        else
        {
            PlayerPrefs.SetString("bgMusicSetting", "stop");
        }
        EventCenter.Broadcast<bool>(EventsType.BGMusicSetting, isOn);
    }

    /// <summary>
    /// On maps to "CH" and off to "EN", matching the check in Start. Nothing is broadcast, so the
    /// choice is only stored.
    /// </summary>
    private void __LanguageSelect(bool isOn)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        if (isOn)
        {
            PlayerPrefs.SetString("__Language", "CH");
        }
        else
        {
            PlayerPrefs.SetString("__Language", "EN");
        }
    }

    //版本界面
    private void __SwitchVersionBtn()
    {
        // VersionSettingPanel's OK button scales this panel back to zero.
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        m_VersionSettingPanel.DOScale(Vector3.one, 0.2f);
    }

}
