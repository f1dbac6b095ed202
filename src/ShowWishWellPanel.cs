/*
 * Shows the child and parent wishes stored for a level. The ShowWishWellPanel event fills both
 * texts from WishChild and WishParent plus the level number and scales the panel up, and the OK
 * button scales it back to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ShowWishWellPanel : MonoBehaviour
{
    public Button m_BtnOk;
    public Text m_ChildWish;
    public Text m_ParentWish;
    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        EventCenter.AddListener<int>(EventsType.ShowWishWellPanel, __ShowWishWellPanel);
        m_BtnOk.onClick.AddListener(__m_BtnOk);
    }

    void __ShowWishWellPanel(int LV)
    {

        m_ChildWish.text = PlayerPrefs.GetString("WishChild" + LV);
        m_ParentWish.text = PlayerPrefs.GetString("WishParent" + LV);
        transform.DOScale(Vector3.one, 0.2f);
    }
    // Update is called once per frame
    void Update()
    {

    }

    void __m_BtnOk()
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        transform.DOScale(Vector2.zero, 0.2f);
    }
    void OnDestroy()
    {
        // Pairs with the AddListener in Start.
        EventCenter.RemoveListener<int>(EventsType.ShowWishWellPanel, __ShowWishWellPanel);
    }
}
