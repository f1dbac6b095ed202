/*
 * Shows a recognized card's garbage record on screen and reads it aloud. Each RecognizedTarget
 * event looks up the record by target name, then shows its Chinese description and its icon from
 * Resources. It loads Chinese and English voice clips into two AudioSources and plays the Chinese
 * one. The sources are found by name in Awake, so they exist before Start subscribes to the event.
 * Two buttons switch which language plays, and the back button stops both before loading MainMenu.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public class ARCardLeanScene : MonoBehaviour
{
    public GameObject m_BackBack;
    public Text m_GarbageIntro;
    public RawImage m_GarbageIcon;
    public GameObject GarbageIconParent;
    public Button m_Toggle_CH;
    public Button m_Toggle_En;
    public GameObject m_ScanLine;
    private Texture2D GarbageTex;
    private AudioSource m_GarbagedescAudio_CH;
    private AudioSource m_GarbagedescAudio_EN;
    void Awake()
    {
        m_GarbagedescAudio_CH = GameObject.Find("GarbageDescCh").GetComponent<AudioSource>();
        m_GarbagedescAudio_EN = GameObject.Find("GarbageDescEN").GetComponent<AudioSource>();
    }
    void Start()
    {
        // Narrow screens match the canvas to height: 1600x1080 gives 1.48 and sets 1, while
        // 1920x1080 gives 1.78 and keeps the scene's setting.
        if ((float)Screen.height / Screen.width < 1.6)
        {
            GameObject.Find("UICanvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        GarbageIconParent.SetActive(false);
        m_GarbageIntro.text = "";
        EventTriggerListener.Get(m_BackBack).onClick = __ClickBack;
        EventCenter.AddListener<string>(EventsType.RecognizedTarget, __PlayRusult);
        m_Toggle_CH.onClick.AddListener(__Toggle_CH);
        m_Toggle_En.onClick.AddListener(__Toggle_En);
    }

    void __PlayRusult(string targetName)
    {
        // The name "disPlay" is handled apart from real targets: it only shows the scan line and
        // leaves the current record on screen.
        if (targetName == "disPlay")
        {
            m_ScanLine.SetActive(true);
            return;
        }
        m_ScanLine.SetActive(false);
        // Frees assets nothing references any more before this target's texture and clips are
        // loaded.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        GarbageIconParent.SetActive(true);
        GarbageInfoListBean bean = ExcelParser.DataMgrBase<GarbageInfoListMgr>.instance.GetDataById(targetName);
        Debug.Log(targetName);
        Debug.Log(bean.DescCH);
        m_GarbageIntro.text = bean.DescCH;
        GarbageTex = Resources.Load<Texture2D>("ARGarbage/" + bean.NameEN);
        m_GarbageIcon.texture = GarbageTex;
        Debug.Log(targetName);
        // The Chinese clip path uses the record's GarbageVoiceCH field, while the English clip
        // path reuses NameEN.
        m_GarbagedescAudio_CH.clip = Resources.Load<AudioClip>("ARGarbage_Voice/CH/" + bean.GarbageVoiceCH);
        m_GarbagedescAudio_EN.clip = Resources.Load<AudioClip>("ARGarbage_Voice/EN/" + bean.NameEN);
        m_GarbagedescAudio_CH.Play();
    }
    void OnDestroy()
    {
        EventCenter.RemoveListener<string>(EventsType.RecognizedTarget, __PlayRusult);
    }
    void Update()
    {
    }
    void __Toggle_En()
    {
        // Only one language plays at a time: starting one stops the other.
        m_GarbagedescAudio_EN.Play();
        m_GarbagedescAudio_CH.Stop();
    }
    void __Toggle_CH()
    {
        m_GarbagedescAudio_EN.Stop();
        m_GarbagedescAudio_CH.Play();
    }
    void __ClickBack(GameObject o)
    {
        m_GarbagedescAudio_EN.Stop();
        m_GarbagedescAudio_CH.Stop();
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
