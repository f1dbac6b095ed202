/*
 * Drives one level button in the level grid; its GameObject name is its level number. Start shows
 * the lock when the level is more than one past LastPlayLV. It also shows the stars saved under LV
 * plus the level, and picks a wish button by whether a WishChild key exists for the level.
 * Clicking a locked item opens a tip panel, while clicking an open one stores currentLV and
 * broadcasts SelectLevel. The wish buttons either open the wish well panel or explain what is
 * still needed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelItem : MonoBehaviour
{
    GameObject m_Item;
    GameObject m_ShowNotWishBtn;
    GameObject m_ShowWishBtn;
    int lv;
    int lastLv;
    Text m_Label;
    Transform m_LvLock;
    Transform m_Tip;
    GameObject star1, star2, star3;
    Transform m_Checkmark;
    // Use this for initialization
    void Awake()
    {
        // PlayerPrefs.GetInt yields 0 when LastPlayLV has never been saved, which leaves only
        // level 1 unlocked.
        lastLv = PlayerPrefs.GetInt("LastPlayLV");
        // int.Parse throws FormatException if the object is not named with a whole number.
        lv = int.Parse(gameObject.name);
        m_Item = transform.gameObject;
        m_Label = transform.Find("Text").GetComponent<Text>();
        m_LvLock = transform.Find("Lock");
        m_Checkmark = transform.Find("currentTip");
        star1 = transform.Find("stars/star1/star").gameObject;
        star2 = transform.Find("stars/star2/star").gameObject;
        star3 = transform.Find("stars/star3/star").gameObject;
        m_ShowNotWishBtn = transform.Find("WishContain/ShowNotWishBtn").gameObject;
        m_ShowWishBtn = transform.Find("WishContain/ShowWishBtn").gameObject;
    }
    void Start()
    {
        InitStar();
        m_Label.text = gameObject.name;
        Debug.Log(lv + "--" + lastLv);
        // Example: with lastLv 3, levels up to 4 are open, and level 5 onward is locked with its
        // stars hidden.
        if (lv > lastLv + 1)
        {
            m_LvLock.gameObject.SetActive(true);
            transform.Find("stars").gameObject.SetActive(false);
        }
        else
        {
            m_LvLock.gameObject.SetActive(false);
            transform.Find("stars").gameObject.SetActive(true);
        }
        if (PlayerPrefs.HasKey("WishChild" + lv))
        {
            m_ShowWishBtn.SetActive(true);
            m_ShowNotWishBtn.SetActive(false);
        }
        else
        {
            m_ShowNotWishBtn.SetActive(true);
            m_ShowWishBtn.SetActive(false);
        }
        EventTriggerListener.Get(m_Item).onClick = __OnClickItem;
        EventTriggerListener.Get(m_ShowNotWishBtn).onClick = __ShowNotWishBtn;
        EventTriggerListener.Get(m_ShowWishBtn).onClick = __ShowWishBtn;

    }

    void __OnClickItem(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        // The lock state set in Start decides the click; LevelPanel.__InitLvStar can also hide the
        // Lock child of the next level's item.
        if (m_LvLock.gameObject.activeSelf)
        {
            string str = "至少获得两颗星\n才能解锁下一关！";
            string str2 = string.Format("第 {0} 关", lv);
            EventCenter.Broadcast<System.Action, System.Action, string, string, string>(EventsType.ShowTipPanel, ActionOK, null, str, "再玩一次", str2);
            return;
        }
        // Only this item's mark is turned on here; LevelPanel.__ChallengePanel is what clears
        // every other item's mark.
        m_Checkmark.gameObject.SetActive(true);
        PlayerPrefs.SetInt("currentLV", lv);
        EventCenter.Broadcast(EventsType.SelectLevel);
    }
    void InitStar()
    {
        // Star counts outside 0 to 3 match no branch and leave the three stars as they were.
        int starNumber = PlayerPrefs.GetInt("LV" + lv);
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
        }
        else if (starNumber == 3)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }

        if (PlayerPrefs.HasKey("WishChild" + lv))
        {
            m_ShowWishBtn.SetActive(true);
            m_ShowNotWishBtn.SetActive(false);
        }
        else
        {
            m_ShowNotWishBtn.SetActive(true);
            m_ShowWishBtn.SetActive(false);
        }

    }

    void __ShowNotWishBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        // Three stars allow a wish, so the confirm callback is GotoWishAction; otherwise the
        // confirm callback is the empty ActionOK.
        if (PlayerPrefs.GetInt("LV" + lv) == 3)
        {
            string str = "还没有选择愿望！赶快去选择吧！";
            EventCenter.Broadcast<System.Action, System.Action, string, string, string>(EventsType.ShowTipPanel, GotoWishAction, ActionClose, str, "确定", "提示");
        }
        else
        {
            string str = "还没有获得3颗星哦！";
            EventCenter.Broadcast<System.Action, System.Action, string, string, string>(EventsType.ShowTipPanel, ActionOK, ActionClose, str, "确定", "提示");
        }
    }
    void __ShowWishBtn(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        EventCenter.Broadcast<int>(EventsType.ShowWishWellPanel, lv);
    }
    void ActionOK()
    {

    }
    void GotoWishAction()
    {
        // Called from the tip panel's confirm; sets currentLV to this level ahead of the
        // WishWellPanel broadcast.
        PlayerPrefs.SetInt("currentLV", lv);
        EventCenter.Broadcast<bool>(EventsType.WishWellPanel, true);
    }
    void ActionClose()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
