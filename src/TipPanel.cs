using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip panel opened by ShowTipPanel (OK action, close action, message, button text, title).
/// OK runs the first action, close the second; either may be null, and both hide the panel.
/// </summary>
public class TipPanel : MonoBehaviour
{
    public Text m_Title;
    public Text m_Msg;
    public Text m_BtnText;
    public Button m_OkBtn;
    public Button m_CloseBtn;

    private Action m_OkAction;
    private Action m_CloseAction;

    void Start()
    {
        EventCenter.AddListener<Action, Action, string, string, string>(EventsType.ShowTipPanel, __ShowTipPanel);
        m_OkBtn.onClick.AddListener(__OkBtn);
        m_CloseBtn.onClick.AddListener(__CloseBtn);
    }

    void __ShowTipPanel(Action okAction, Action closeAction, string msg, string btnText, string title)
    {
        m_OkAction = okAction;
        m_CloseAction = closeAction;
        m_Msg.text = msg;
        m_BtnText.text = btnText;
        m_Title.text = title;
        transform.DOScale(Vector3.one, 0.2f);
    }

    void __OkBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        transform.DOScale(Vector3.zero, 0.2f);
        if (m_OkAction != null)
        {
            m_OkAction();
        }
    }

    void __CloseBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        transform.DOScale(Vector3.zero, 0.2f);
        if (m_CloseAction != null)
        {
            m_CloseAction();
        }
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<Action, Action, string, string, string>(EventsType.ShowTipPanel, __ShowTipPanel);
    }
}
