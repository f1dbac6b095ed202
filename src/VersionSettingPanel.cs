/*
 * Lets the player choose between the national and Shanghai versions, stored in PlayerPrefs under
 * VersionPanel and shown in Tip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VersionSettingPanel : MonoBehaviour
{
    public Button m_ok;
    public Toggle m_TheNative_t;
    public Toggle m_Shanghai_t;

    public Text Tip;
    void Start()
    {
        // Only "Shanghai" selects that toggle. Any other or missing value selects the national one
        // and is written back as "TheNational", so afterwards the key always holds one of the two
        // words.
        if (PlayerPrefs.GetString("VersionPanel") == "Shanghai")
        {
            m_Shanghai_t.isOn = true;
            Tip.text = "上海版";
        }
        else {
            m_TheNative_t.isOn = true;
            Tip.text = "全国版";
            PlayerPrefs.SetString("VersionPanel", "TheNational");
        }

        m_ok.onClick.AddListener(__ClickOkBtn);
    }

    void Update()
    {

    }

    private void __ClickOkBtn() {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        if (m_TheNative_t.isOn)
        {
            PlayerPrefs.SetString("VersionPanel", "TheNational");
            Tip.text = "全国版";
        }
        else {
            PlayerPrefs.SetString("VersionPanel", "Shanghai");
            Tip.text = "上海版";
        }
        transform.DOScale(Vector3.zero, 0.2f);
    }
}
