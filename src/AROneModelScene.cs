/*
 * Runs the AR sorting game: once a model target is recognized the player picks a bin type, then
 * each round deals four garbage items, one each of dry, wet, harmful and recycle, in random slots.
 * Start sorts the table rows by type, stores every item's home position and registers event and UI
 * listeners. Picks come in as PlayRusult events carrying an item name, which is checked against
 * the chosen bin type, scored, and followed by a new SetData round. RecognizedTarget events move
 * the bin model between the tracked parent and a fallback parent with an on-screen panel, so play
 * can continue without tracking.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public class AROneModelScene : MonoBehaviour
{
    public GameObject m_BackBack;
    public Animator mAction;

    /// <summary>
    /// 设置自定义垃圾桶的面板
    /// </summary>
    public TranshInfo m_Trash1;
    public GameObject dui;
    public GameObject cuo;
    public Text m_Right;
    public Text m_Wrong;
    //目标次数
    int m_RightScore;
    /// <summary>
    /// Only the first pick of each round adds to these; isFirstChoice is cleared by SetData and set
    /// after the first result.
    /// </summary>
    int m_WrongScore;

    public Camera m_Show3DCamera;
    /// <summary>
    /// 跟随目标
    /// </summary>
    public Transform TargetRubbish;
    /// <summary>
    /// 识别到目标后，跟随的父物体
    /// </summary>
    public Transform Rubbish_FoundParent;
    /// <summary>
    /// 丢失目标后，跟随的父物体
    /// </summary>
    public Transform Rubbish_LostParent;
    /// <summary>
    /// 判断此次显示是识别到目标还是丢失目标
    /// </summary>
    bool founding = true;
    /// <summary>
    /// 判断是否识别到目标，只有识别到目标时才能再次识别到目标
    /// </summary>
    bool hadFound;

    //生成的Prefabs生成的父节点
    public GameObject m_AllGarbage;

    //界面上
    public RectTransform m_SetTrashPanel;
    public Toggle m_Recycle_t;
    public Toggle m_Harmful_t;
    public Toggle m_Wet_t;
    public Toggle m_Dry_t;
    //modelTarget
    public ModelTargetBehaviour m_ModelTargetBehaviour;
    public Texture2D m_ModelTargetView;

    public Button m_SwitehcTranshBtn;
    public RectTransform m_LostTargePanel;

    /// <summary>
    /// Filled once in Start by GarbageType; SetData takes the same row index r from each list, so
    /// the four lists are read in step.
    /// </summary>
    List<GarbageInfoListBean> DryBeanList = new List<GarbageInfoListBean>();
    List<GarbageInfoListBean> WetBeanList = new List<GarbageInfoListBean>();
    List<GarbageInfoListBean> HarmfulBeanList = new List<GarbageInfoListBean>();
    List<GarbageInfoListBean> RecycleBeanList = new List<GarbageInfoListBean>();

    /// <summary>
    /// Keyed by slot 0 to 3 and captured in Start, before any item moves, so InitGarbage can put a
    /// flown or shrunk item back in place.
    /// </summary>
    Dictionary<int, Vector3> mGarbageOriginList = new Dictionary<int, Vector3>();
    /// <summary>
    /// UI上的4个垃圾
    /// </summary>
    Dictionary<int, Vector3> mGarbageOriginUIList = new Dictionary<int, Vector3>();
    /// <summary>
    /// 生成在3D模型展示下的垃圾
    /// </summary>
    public List<GameObject> m_Garbagelist;
    /// <summary>
    /// 生成在底部UI上的垃圾
    /// </summary>
    public List<GameObject> m_GarbageUIlist;

    public Material m_Trash_ma;
    public Texture2D[] m_Trash_tex;
    public GameObject m_Wall;

    /// <summary>
    /// 版本
    /// </summary>
    string version = "";

    /// <summary>
    /// 判断是否为首选
    /// </summary>
    bool isFirstChoice;

    /// <summary>
    /// 垃圾出现的延迟时间
    /// </summary>
    float delayTime;

    // Start is called before the first frame update
    void Start()
    {
        //初始化状态
        hadFound = false;
        founding = true;
        // The bin model stays invisible until the first recognition scales it up.
        TargetRubbish.localScale = Vector3.zero;

        //针对不同屏占比的电子设备，微调UI偏移
        if ((float)Screen.height / Screen.width < 1.7)
        {
            // A 2048x1536 screen gives about 1.33 and gets 0.75, while 1920x1080 gives about 1.78
            // and keeps the scaler's own value.
            GameObject.Find("UICanvas").GetComponent<CanvasScaler>().matchWidthOrHeight = 0.75f;
        }
       
        // These three are removed again in OnDestroy.
        EventCenter.AddListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
        EventCenter.AddListener<string>(EventsType.PlayRusult, __PlayRusult);
        EventCenter.AddListener<GameObject, GameObject, Texture2D>(EventsType.SetTrash, __SetTrash);

        EventTriggerListener.Get(m_BackBack).onClick = __ClickBack;

        m_SwitehcTranshBtn.onClick.AddListener(__SwitehcTranshBtn);

        // Needs at least four entries in both item lists, one per slot.
        mGarbageOriginList.Add(0, m_Garbagelist[0].transform.localPosition);
        mGarbageOriginList.Add(1, m_Garbagelist[1].transform.localPosition);
        mGarbageOriginList.Add(2, m_Garbagelist[2].transform.localPosition);
        mGarbageOriginList.Add(3, m_Garbagelist[3].transform.localPosition);

        mGarbageOriginUIList.Add(0, m_GarbageUIlist[0].transform.localPosition);
        mGarbageOriginUIList.Add(1, m_GarbageUIlist[1].transform.localPosition);
        mGarbageOriginUIList.Add(2, m_GarbageUIlist[2].transform.localPosition);
        mGarbageOriginUIList.Add(3, m_GarbageUIlist[3].transform.localPosition);

        // Rows whose type matches none of the four strings are not added to any list.
        foreach(GarbageInfoListBean bean in ExcelParser.DataMgrBase<GarbageInfoListMgr>.instance.idDataDic.Values)
        {

            if (bean.GarbageType == "dry")
            {
                DryBeanList.Add(bean);
            }
            else if (bean.GarbageType == "wet")
            {
                WetBeanList.Add(bean);
            }
            else if(bean.GarbageType=="harmful")
            {
                HarmfulBeanList.Add(bean);
            }
            else if(bean.GarbageType=="recycle")
            {
                RecycleBeanList.Add(bean);
            }
        }
        //初始化垃圾桶小姐姐
        m_Trash_ma.mainTexture = null;

        //设置初始化垃圾显示
        m_AllGarbage.SetActive(false);
        //初始化下方UI显示
        m_LostTargePanel.anchoredPosition = new Vector2(0, -400);

        m_Recycle_t.onValueChanged.AddListener(__Recycle_t);
        m_Harmful_t.onValueChanged.AddListener(__Harmful_t);
        m_Wet_t.onValueChanged.AddListener(__Wet_t);
        m_Dry_t.onValueChanged.AddListener(__Dry_t);

        // Read once here; "TheNational" picks the other wet and dry bin textures in the toggle
        // handlers.
        version = PlayerPrefs.GetString("VersionPanel");
        //初始化垃圾桶
        m_Trash_ma.mainTexture = null;
        //初始化模型目标指导图
        m_ModelTargetBehaviour.m2DGuideViewImage = m_ModelTargetView;
    }

    public void InitData()
    {
        // Resets both counters and their labels; nothing in Start calls it.
        m_RightScore = 0;
        m_WrongScore = 0;

        m_Right.text = m_RightScore.ToString();
        m_Wrong.text = m_WrongScore.ToString();
    }

    /// <summary>
    /// 初始化垃圾信息
    /// </summary>
    void SetData()
    {
        //4种垃圾信息分别抽取一个,根据垃圾桶种类来判断
        int r = UnityEngine.Random.Range(0, 50);
        // Each round restarts the spawn stagger and reopens first-pick scoring.
        delayTime = 0;
        isFirstChoice = false;
        List<int> indexList = new List<int>();
        indexList.Add(0);
        indexList.Add(1);
        indexList.Add(2);
        indexList.Add(3);
        // Each type takes a slot from the remaining ones, choosing among 4, then 3, 2 and 1, so
        // the four types always land in different slots.
        int r_Index = UnityEngine.Random.Range(0, indexList.Count);
        
        // In lost-target mode the bottom panel slides down to -400 first, the slots are refilled
        // out of view, then it slides back up to 320; the lambda runs later and works on the
        // indexList and r_Index captured here.
        if (!founding)
        {
            m_AllGarbage.SetActive(false);
            m_LostTargePanel.DOAnchorPosY(-400, 0.2f).OnComplete(() =>
            {
                InitGarbage(indexList[r_Index], DryBeanList[r]);
                indexList.RemoveAt(r_Index);

                r_Index = UnityEngine.Random.Range(0, indexList.Count);
                InitGarbage(indexList[r_Index], WetBeanList[r]);
                indexList.RemoveAt(r_Index);

                r_Index = UnityEngine.Random.Range(0, indexList.Count);
                InitGarbage(indexList[r_Index], HarmfulBeanList[r]);
                indexList.RemoveAt(r_Index);

                r_Index = UnityEngine.Random.Range(0, indexList.Count);
                InitGarbage(indexList[r_Index], RecycleBeanList[r]);
                indexList.RemoveAt(r_Index);

                m_LostTargePanel.DOAnchorPosY(320, 0.2f);

                // The wall that ClickGarbageItem switches on for a flight is switched off here
                // once the panel is refilled.
                m_Wall.SetActive(false);
            });
        }
        else
        {
            // In found mode the 3D items are refilled at once, with no panel movement.
            InitGarbage(indexList[r_Index], DryBeanList[r]);
            indexList.RemoveAt(r_Index);

            r_Index = UnityEngine.Random.Range(0, indexList.Count);
            InitGarbage(indexList[r_Index], WetBeanList[r]);
            indexList.RemoveAt(r_Index);

            r_Index = UnityEngine.Random.Range(0, indexList.Count);
            InitGarbage(indexList[r_Index], HarmfulBeanList[r]);
            indexList.RemoveAt(r_Index);

            r_Index = UnityEngine.Random.Range(0, indexList.Count);
            InitGarbage(indexList[r_Index], RecycleBeanList[r]);
            indexList.RemoveAt(r_Index);
        }
    }

    /// <summary>
    /// 设置垃圾
    /// </summary>
    /// <param name="index"></param>
    /// <param name="bean"></param>
    void InitGarbage(int index, GarbageInfoListBean bean)
    {
        // Both copies get GarbageID as their name, because the click scripts broadcast the object
        // name and __PlayRusult looks the row up by that id.
        m_Garbagelist[index].transform.localScale = Vector3.zero;
        //初始化名字
        m_Garbagelist[index].name = bean.GarbageID;
        //初始化界面与贴图
        Texture2D GarbageTex = Resources.Load<Texture2D>("ARGarbage/" + bean.NameEN);
        Transform ChinaName = m_Garbagelist[index].transform.Find("GarbageName");
        ChinaName.GetComponent<TextMesh>().text = bean.NameCH;
        ChinaName.localEulerAngles = new Vector3(-90, -180, 0);
        m_Garbagelist[index].transform.localEulerAngles = new Vector3(-90, 0, 0);
        // The texture loaded from Resources by NameEN is used for both the 3D item and the UI
        // icon.
        m_Garbagelist[index].transform.Find("tietupian").GetComponent<MeshRenderer>().material.mainTexture = GarbageTex;

        m_Garbagelist[index].transform.localPosition = mGarbageOriginList[index];
        // Items grow from 0 to 13 after delays of 0, 0.2, 0.4 and 0.6 seconds in the order dealt.
        m_Garbagelist[index].transform.DOScale(Vector3.one * 13, 0.5f).SetDelay(delayTime);
        delayTime += 0.2f;

        // Undoes the shrink and move that ClickGarbageItem applied to the UI copy.
        m_GarbageUIlist[index].transform.localScale = Vector3.one;
        m_GarbageUIlist[index].name = bean.GarbageID;
        m_GarbageUIlist[index].transform.Find("garbageIcon").GetComponent<RawImage>().texture = GarbageTex;
        m_GarbageUIlist[index].transform.Find("garbageIcon/Image/Text").GetComponent<Text>().text = bean.NameCH;
        m_GarbageUIlist[index].transform.localPosition = mGarbageOriginUIList[index];
    }

    /// <summary>
    /// Each toggle acts only when switched on; switching off does nothing, so __RecognizedTarget
    /// can clear all four without side effects.
    /// </summary>
    void __Recycle_t(bool isOn)
    {
        if (isOn)
        {
            m_Trash1.m_HadSetting = true;
            m_Trash1.m_TranshType = "recycle";
            // Texture slots 0 and 1 serve both versions; wet uses 2 or 4 and dry 3 or 5.
            m_Trash_ma.mainTexture = m_Trash_tex[0];
            __ClickSetTrashSure();
        }
    }
    void __Harmful_t(bool isOn)
    {
        if (isOn)
        {
            m_Trash1.m_HadSetting = true;
            m_Trash1.m_TranshType = "harmful";
            m_Trash_ma.mainTexture = m_Trash_tex[1];
            __ClickSetTrashSure();
        }
    }
    void __Wet_t(bool isOn)
    {
        if (isOn)
        {
            m_Trash1.m_HadSetting = true;
            m_Trash1.m_TranshType = "wet";
            if (version == "TheNational")
            {
                m_Trash_ma.mainTexture = m_Trash_tex[4];
            }
            else
            {
                m_Trash_ma.mainTexture = m_Trash_tex[2];
            }
            __ClickSetTrashSure();
        }
    }
    void __Dry_t(bool isOn)
    {
        if (isOn)
        {
            m_Trash1.m_HadSetting = true;
            m_Trash1.m_TranshType = "dry";
            if (version == "TheNational")
            {
                m_Trash_ma.mainTexture = m_Trash_tex[5];
            }
            else
            {
                m_Trash_ma.mainTexture = m_Trash_tex[3];
            }
            __ClickSetTrashSure();
        }
    }

    void __ClickSetTrashSure()
    {
        // Garbage is shown only if the target is still tracked when the panel finishes closing;
        // the lost path shows the bottom panel instead.
        m_SetTrashPanel.DOScale(Vector3.zero, 0.2f).OnComplete(() =>
        {
            if (founding)
            {
                m_AllGarbage.SetActive(true);
            }
        });
        // Starts the round right away, without waiting for the panel tween.
        SetData();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void __ClickBack(GameObject o)
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");
        // Only the click sound is broadcast before the menu scene starts loading; no state is
        // saved here.
        SceneManager.LoadSceneAsync("MainMenu");
    }

    /// <summary>
    /// 游戏结果
    /// </summary>
    /// <param name="targetName"></param>
    void __PlayRusult(string targetName)
    {
        bool result = false;

        // Right when the row's GarbageType equals the chosen bin type string, for example "wet"
        // against "wet".
        if (ExcelParser.DataMgrBase<GarbageInfoListMgr>.instance.GetDataById(targetName).GarbageType == m_Trash1.m_TranshType)
        {
            result = true;
        }
        else
        {
            result = false;
        }

        if (result)
        {
            EventCenter.Broadcast(EventsType.PlayAudio, "right");
            mAction.Play("Right");

            // Later picks in the same round still play sound and animation but leave the score
            // alone.
            if (!isFirstChoice)
            {
                m_RightScore++;
            }

            //动画
            dui.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
            {
                // The mark grows for 0.5 s, holds 1 s and shrinks for 0.5 s, so the next round
                // starts about 2 s after the pick.
                dui.transform.DOScale(Vector3.zero, 0.5f).SetDelay(1f).OnComplete(() =>
                {
                    SetData();
                });
            });
        }
        else
        {
            EventCenter.Broadcast(EventsType.PlayAudio, "wrong");


            if (!isFirstChoice)
            {
                m_WrongScore++;
            }
            //动画
            cuo.transform.DOScale(Vector3.one, 0.5f).OnComplete(() =>
            {
                cuo.transform.DOScale(Vector3.zero, 0.5f).SetDelay(1f).OnComplete(() =>
                {
                    SetData();
                });
            });
        }

        // Labels change now, before the next round is dealt.
        m_Right.text = m_RightScore.ToString();
        m_Wrong.text = m_WrongScore.ToString();

        //进行结束判断
        if (m_RightScore + m_WrongScore == 30)
        {
            // Fires when the counted picks reach exactly 30, for example 22 right and 8 wrong.
            EventCenter.Broadcast(EventsType.ShowResultPanel, m_RightScore, m_WrongScore);
        }

        // Set after the check, so the first pick of the round is the only one counted.
        isFirstChoice = true;
    }

    void __RecognizedTarget(string targetName)
    {
        // "disPlay" marks the lost case; before any real recognition it is ignored.
        if (targetName == "disPlay")
        {
            if (!hadFound)
            {
                return;
            }
            founding = false;
            m_ModelTargetBehaviour.GuideViewMode=ModelTargetBehaviour.GuideViewDisplayMode.NoGuideView;
            TargetRubbish.SetParent(Rubbish_LostParent);
            // A depth of 10 makes the 3D camera draw over the AR view while the target is lost; -1
            // puts it back behind.
            m_Show3DCamera.depth = 10;
            TargetRubbish.localScale = Vector3.one;
            TargetRubbish.localPosition = Vector3.zero;
            TargetRubbish.localEulerAngles = Vector3.zero;
            m_AllGarbage.SetActive(false);
            m_LostTargePanel.DOAnchorPosY(320, 0.2f);
        }
        else
        {
            
            // Any other name counts as found: the bin pops in on the tracked parent with an
            // elastic 0.2 s scale.
            founding = true;
            m_Show3DCamera.depth = -1;
            m_LostTargePanel.DOAnchorPosY(-400, 0.2f);
            TargetRubbish.SetParent(Rubbish_FoundParent);

            TargetRubbish.localScale = Vector3.zero;
            TargetRubbish.localPosition = Vector3.zero;
            TargetRubbish.localEulerAngles = Vector3.zero;
            TargetRubbish.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutElastic).OnComplete(() =>
            {
                // After the pop, an earlier bin choice deals a round at once; otherwise the bin
                // choice panel opens first.
                if (m_Trash1.m_HadSetting)
                {

                    m_AllGarbage.SetActive(true);
                    SetData();
                }
                else
                {
                    m_SetTrashPanel.DOScale(Vector3.one, 0.2f);
                }
            });

            hadFound = true;
        }

        // Clearing the toggles lets the same bin type be chosen again with a fresh change event.
        m_Recycle_t.isOn = false;
        m_Harmful_t.isOn = false;
        m_Wet_t.isOn = false;
        m_Dry_t.isOn = false;



    }

    void __SetTrash(GameObject UI, GameObject trash, Texture2D tex)
    {
        // Reacts only when the trash object carries this name, and then shows every 3D item.
        if(trash.name== "lajitong_an")
        {
            m_Trash_ma.mainTexture = tex;
            for (int i = 0; i < m_Garbagelist.Count; i++)
            {
                m_Garbagelist[i].SetActive(true);
            }
        }
    }

    void __SwitehcTranshBtn()
    {
        // Reopens the bin choice panel; picking a toggle then calls __ClickSetTrashSure, which
        // deals a new round.
        m_SetTrashPanel.DOScale(Vector3.one,0.2f);
    }


    void OnDestroy()
    {
        EventCenter.RemoveListener<GameObject, GameObject, Texture2D>(EventsType.SetTrash, __SetTrash);
        EventCenter.RemoveListener<string>(EventsType.PlayRusult, __PlayRusult);
        EventCenter.RemoveListener<string>(EventsType.RecognizedTarget, __RecognizedTarget);
    }
}
