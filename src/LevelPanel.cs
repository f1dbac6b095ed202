/*
 * Runs the level select screen over twenty level items, found as children of m_AllLevels named 1
 * to 20. It highlights the saved current level and shows or hides itself through the LevelPanel
 * event. On the InitLvStar event it redraws one level's stars and wish buttons, raises LastPlayLV
 * when that level has two or more stars, and unlocks the level after it. A help panel shows until
 * its first close button saves FistTimeOpen, and the back button fades m_Loading in before loading
 * MainMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LevelPanel : MonoBehaviour
{
    public Button m_btnBack;

    public Transform m_AllLevels;
    Dictionary<int, Transform> m_LVItem = new Dictionary<int, Transform>();
    public static Transform m_NextLevelItem;

    public GameObject m_HelpTipPanel;
    public GameObject m_hepTip1;
    public GameObject m_hepTip2;
    public Button m_CloseTipBtn1;
    public Button m_CloseTipBtn2;
    public Image m_Loading;
    void Awake()
    {
        // A zero-length fade sets m_Loading fully opaque at once.
        m_Loading.DOFade(1, 0);
        for (int i = 1; i < 21; i++)
        {
            Transform t = m_AllLevels.Find(i.ToString());
            // Transform.Find returns null for a missing child and that null is still stored, so
            // later use of that level would throw.
            m_LVItem.Add(i, t);
        }
        __ChallengePanel(true);
    }

    void Start()
    {
        m_btnBack.onClick.AddListener(__ClickBackBtn);
        m_CloseTipBtn1.onClick.AddListener(__Clickm_CloseTipBtn1);
        m_CloseTipBtn2.onClick.AddListener(__Clickm_CloseTipBtn2);
        EventCenter.AddListener<bool>(EventsType.LevelPanel, __ChallengePanel);
        EventCenter.AddListener<int>(EventsType.InitLvStar, __InitLvStar);
        int currentLV = PlayerPrefs.GetInt("currentLV");
        // currentLV reads as 0 when never saved, so level 1 is used instead.
        if (currentLV == 0)
        {
            currentLV = 1;
        }
        __InitLvStar(currentLV);
        if (PlayerPrefs.HasKey("FistTimeOpen"))
        {
            m_HelpTipPanel.SetActive(false);
        }
        else
        {
            m_HelpTipPanel.SetActive(true);
        }
    }

    void __ClickBackBtn()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        // The scene loads only once the cover is fully opaque, one second later, while the
        // orientation below changes at once.
        m_Loading.DOFade(1, 1.0f).OnComplete(() =>
        {
            SceneManager.LoadSceneAsync("MainMenu");
        });
        Screen.orientation = ScreenOrientation.Portrait;
    }
    void __Clickm_CloseTipBtn1()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        PlayerPrefs.SetString("FistTimeOpen", "first");
        m_HelpTipPanel.transform.DOScale(Vector2.zero, 0.2f);
    }
    void __Clickm_CloseTipBtn2()
    {
        Debug.Log("eeeeeeeee");
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        m_hepTip1.SetActive(false);
        m_hepTip2.SetActive(true);
    }
    void __ChallengePanel(bool isActive)
    {
        int selectValue = PlayerPrefs.GetInt("currentLV");
        if (selectValue == 0)
        {
            selectValue = 1;
        }
        for (int i = 1; i < 21; i++)
        {
            m_LVItem[i].Find("currentTip").gameObject.SetActive(false);
        }
        // selectValue must be a key from 1 to 20; any other saved currentLV makes this dictionary
        // lookup throw KeyNotFoundException.
        m_LVItem[selectValue].Find("currentTip").gameObject.SetActive(true);

        if (isActive)
        {
            transform.DOScale(Vector3.one, 0.2f);
        }
        else
        {
            transform.DOScale(Vector3.zero, 0.2f);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
    //事件方法使用的都是传回来的level
    void __InitLvStar(int _LV)
    {
        GameObject star1 = m_LVItem[_LV].Find("stars/star1/star").gameObject;
        GameObject star2 = m_LVItem[_LV].Find("stars/star2/star").gameObject;
        GameObject star3 = m_LVItem[_LV].Find("stars/star3/star").gameObject;
        if (PlayerPrefs.HasKey("WishChild" + _LV))
        {
            m_LVItem[_LV].Find("WishContain/ShowNotWishBtn").gameObject.SetActive(false);
            m_LVItem[_LV].Find("WishContain/ShowWishBtn").gameObject.SetActive(true);
        }
        else
        {
            m_LVItem[_LV].Find("WishContain/ShowNotWishBtn").gameObject.SetActive(true);
            m_LVItem[_LV].Find("WishContain/ShowWishBtn").gameObject.SetActive(false);
        }

        int starNumber = PlayerPrefs.GetInt("LV" + _LV);
        int lastLV = PlayerPrefs.GetInt("LastPlayLV");
        if (starNumber == 0)
        {
            star1.SetActive(false);
            star2.SetActive(false);
            star3.SetActive(false);
        }
        else if (starNumber == 1)
        {
            star1.SetActive(true);
            star2.SetActive(false);
            star3.SetActive(false);
        }
        else if (starNumber == 2)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(false);
            // Worked case: LastPlayLV is 4 and level 5 earns 2 stars, so LastPlayLV becomes 5 and
            // the block below unlocks item 6; a lower level never lowers it.
            if (_LV > lastLV)
            {
                PlayerPrefs.SetInt("LastPlayLV", _LV);
            }
        }
        else if (starNumber == 3)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
            if (_LV > lastLV)
            {
                PlayerPrefs.SetInt("LastPlayLV", _LV);
            }
        }

        // At 20 there is no next item to unlock, so the lookup is skipped.
        if (PlayerPrefs.GetInt("LastPlayLV") != 20)
        {
            // Being static, m_NextLevelItem keeps the most recently unlocked item and is shared
            // across all LevelPanel instances.
            m_NextLevelItem = m_AllLevels.Find((PlayerPrefs.GetInt("LastPlayLV") + 1).ToString());
            m_NextLevelItem.Find("Lock").gameObject.SetActive(false);
        m_NextLevelItem.Find("stars").gameObject.SetActive(true);
        }

        
    }

    void OnDestroy()
    {
        // Undoes the two AddListener calls in Start so EventCenter stops calling this destroyed
        // panel.
        EventCenter.RemoveListener<int>(EventsType.InitLvStar, __InitLvStar);
        EventCenter.RemoveListener<bool>(EventsType.LevelPanel, __ChallengePanel);
    }
}
