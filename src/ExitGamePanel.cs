/*
 * Shows and hides the panel by tweening its scale to one or to zero over 0.2 seconds, and both
 * buttons broadcast PlayAudio with "click" before acting. Start registers the event listener and
 * OnDestroy removes it, so a destroyed panel stops answering the event.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before leaving the game: opened by the ExitGamePanel event; confirming quits, cancelling closes.
/// </summary>
public class ExitGamePanel : MonoBehaviour
{
    public Button m_SureBtn;
    public Button m_CancelBtn;

    void Start()
    {
        EventCenter.AddListener(EventsType.ExitGamePanel, __ExitGamePanel);
        m_SureBtn.onClick.AddListener(__SureBtn);
        m_CancelBtn.onClick.AddListener(__CancelBtn);
    }

    void __ExitGamePanel()
    {
        transform.DOScale(Vector3.one, 0.2f);
    }

    void __SureBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        Application.Quit();
    }

    void __CancelBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        transform.DOScale(Vector3.zero, 0.2f);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener(EventsType.ExitGamePanel, __ExitGamePanel);
    }
}
