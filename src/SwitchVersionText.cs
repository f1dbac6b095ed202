/*
 * Each time it is enabled, sets its Text to the label for the stored version. Only "TheNational"
 * picks TheNational, and any other or missing value picks ShangHai.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchVersionText : MonoBehaviour
{
    public string TheNational;
    public string ShangHai;
    private Text m_text;
    void Awake()
    {
        m_text = GetComponent<Text>();
    }
    private void OnEnable()
    {
        __SwitchVersion();
    }

    void __SwitchVersion() {
        string version =   PlayerPrefs.GetString("VersionPanel");
        Debug.Log("------------"+version);
        if (version == "TheNational")
        {
            m_text.text = TheNational;
        }
        else {
            m_text.text = ShangHai;
        }
    }

    void Update()
    {
    }
}
