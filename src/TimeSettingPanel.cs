/*
 * Panel for choosing the unlock time limit. It scales in when SettingPanel is broadcast with true
 * and restores the saved choice into its toggles. On confirm it stores the limit in seconds both
 * in PlayerPrefs and in UnLockGamePanel's static countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TimeSettingPanel : MonoBehaviour
{
    public Button m_SureBtn;
    public Button m_CloseBtn;
    public Toggle m_UnLimit;
    public Toggle m_Time15;
    public Toggle m_Time30;
    public Toggle m_Time45;
    void Awake()
    {

    }
    void Start()
    {
        EventCenter.AddListener<bool>(EventsType.SettingPanel, __SettingPanel);
        m_CloseBtn.onClick.AddListener(__CloseBtn);
        m_SureBtn.onClick.AddListener(__SureBtn);
        int i = PlayerPrefs.GetInt("TimeLimit");
        // Stored seconds 900, 1800 and 2700 are 15, 30 and 45 minutes. Both 999999 and the 0
        // returned when no key is saved select unlimited, and any other value leaves the toggles
        // untouched.
        if (i == 999999 || i == 0) {
            m_UnLimit.isOn = true;
        }
        else if (i == 900) {
            m_Time15.isOn = true;
        }
        else if (i == 1800) {
            m_Time30.isOn = true;
        }
        else if (i == 2700) {
            m_Time45.isOn = true;
        }
    }

    void __SureBtn()
    {
        if (m_UnLimit.isOn)
        {
            PlayerPrefs.SetInt("TimeLimit", 999999);
            // Setting the static as well lets a running UnLockGamePanel countdown continue from
            // the new limit at once.
            UnLockGamePanel.unlockTime = 999999;
        }
        else if (m_Time15.isOn)
        {
            PlayerPrefs.SetInt("TimeLimit", 900);
            UnLockGamePanel.unlockTime = 900;
        }
        else if (m_Time30.isOn)
        {
            PlayerPrefs.SetInt("TimeLimit", 1800);
            UnLockGamePanel.unlockTime = 1800;
        }
        else if (m_Time45.isOn)
        {
            PlayerPrefs.SetInt("TimeLimit", 2700);
            UnLockGamePanel.unlockTime = 2700;
        }
        // If no toggle is on, nothing is saved, but the panel still closes.
        __SettingPanel(false);
    }

    void __CloseBtn() {
        __SettingPanel(false);
    }

    void __SettingPanel(bool isActive) {
        if (isActive)
        {
            transform.DOScale(Vector3.one, 0.2f);
        }
        else {
            transform.DOScale(Vector3.zero, 0.2f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventsType.SettingPanel, __SettingPanel);
    }
}
