/*
 * Drives the wish panel: Start fills the child and parent dropdowns from the wish table, putting
 * WishType "1" rows into the child list and "2" into the parent list. Option 26 in either dropdown
 * opens a shared custom-text panel, and settype records which side confirm or cancel then updates.
 * The WishWellPanel event resets both sides and scales the panel open or shut. OK stores both
 * wishes and a star value under the current level in PlayerPrefs and hands control back to the
 * level panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WishWellPanel : MonoBehaviour
{
    /// <summary>
    /// 相关下拉菜单
    /// </summary>
    public Dropdown m_ChildrenWishDropdown;
    public Dropdown m_ParentWishDropdown;
    public Button m_BtnOk;
    public Button m_CloseBtn;
    /// <summary>
    /// 选项Label
    /// </summary>
    public Text ChildrenWishDropdown_Label;
    public Text ChildrenCustom_Label;
    public Text ParentWishDropdown_Label;
    public Text ParentCustom_Label;


    /// <summary>
    /// 自定义相关
    /// </summary>
    public Transform m_CustomPanel;
    public InputField m_CustomText;
    public Button m_SureCustomBtn;
    public Button m_CancelstomBtn;

    string settype="";
    private bool ChildIsCustom;
    private bool ParentIsCustom;

    void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        //注册面板打开关闭的监听
        EventCenter.AddListener<bool>(EventsType.WishWellPanel, __WishWellPanel);
        m_BtnOk.onClick.AddListener(__m_BtnOk);
        m_CloseBtn.onClick.AddListener(__CloseBtn);
        m_SureCustomBtn.onClick.AddListener(__SureCustomBtn);
        m_CancelstomBtn.onClick.AddListener(__CancelstomBtn);
        //调用全部数据
        foreach (WishWellListBean bean in ExcelParser.DataMgrBase<WishWellListMgr>.instance.idDataDic.Values)
        {
            Dropdown.OptionData op = new Dropdown.OptionData();
            op.text = bean.WishWell;
            // Rows with any other WishType are left out of both dropdowns.
            if (bean.WishType == "1")
            {
                SetDropDownDataOption(m_ChildrenWishDropdown, op);
            }
            else if (bean.WishType == "2")
            {
                SetDropDownDataOption(m_ParentWishDropdown, op);
            }
        }

        //设置下拉框在一开始的选项,并且Label只有在value改变调用事件时才会发生改变
        m_ParentWishDropdown.value = 0;

        //对下拉菜单进行选择监听
        m_ChildrenWishDropdown.onValueChanged.AddListener(__ClickChildrenWishDropdown);
        m_ParentWishDropdown.onValueChanged.AddListener(__ClickParentWishDropdown);

        ChildIsCustom = false;
        ParentIsCustom = false;
    }

    private void __ClickChildrenWishDropdown(int v)
    {
        // Any other index restores the dropdown caption and drops the custom flag, so choosing a
        // normal option after a custom one discards the custom text.
        if(v==26)
        {
            settype = "child";
            ChildIsCustom = true;
            m_CustomPanel.DOScale(Vector2.one, 0.2f);
            // The input starts empty each time the custom panel opens.
            m_CustomText.text = null;
        }
        else
        {
            ChildrenWishDropdown_Label.gameObject.SetActive(true);
            ChildrenCustom_Label.gameObject.SetActive(false);
            ChildIsCustom = false;
        }
        Debug.Log(v);
    }

    private void __ClickParentWishDropdown(int v)
    {
        if(v == 26)
        {
            settype = "parent";
            ParentIsCustom = true;
            m_CustomPanel.DOScale(Vector2.one, 0.2f);
            m_CustomText.text = null;
        }
        else
        {
            ParentWishDropdown_Label.gameObject.SetActive(true);
            ParentCustom_Label.gameObject.SetActive(false);
            ParentIsCustom = false;
        }
        Debug.Log(v);
    }

    private void __SureCustomBtn()
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");
        //进行UI修改,改为显示自定义的文本
        if (settype == "child")
        {
            ChildrenWishDropdown_Label.gameObject.SetActive(false);
            ChildrenCustom_Label.gameObject.SetActive(true);
            ChildrenCustom_Label.text = m_CustomText.text;
        }
        else
        {
            ParentWishDropdown_Label.gameObject.SetActive(false);
            ParentCustom_Label.gameObject.SetActive(true);
            // Any settype other than "child", including the empty start value, updates the parent
            // side.
            ParentCustom_Label.text = m_CustomText.text;
        }
        m_CustomPanel.DOScale(Vector2.zero, 0.2f);
    }
    private void __CancelstomBtn()
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");
        // Cancelling puts the dropdown that opened the panel back to option 0, so its listener
        // clears the custom flag and shows the dropdown caption again.
        if (settype == "child")
        {
            m_ChildrenWishDropdown.value = 0;
        }
        else
        {
            m_ParentWishDropdown.value = 0;
        }
        m_CustomPanel.DOScale(Vector2.zero, 0.2f);
    }

    private void __WishWellPanel(bool isActive)
    {
        // Flags and labels are reset here directly because setting value to 0 raises no change
        // event when a dropdown already sits at 0.
        ChildIsCustom = false;
        ParentIsCustom = false;

        ChildrenWishDropdown_Label.gameObject.SetActive(true);
        ChildrenCustom_Label.gameObject.SetActive(false);
        ParentWishDropdown_Label.gameObject.SetActive(true);
        ParentCustom_Label.gameObject.SetActive(false);
        //初始化UI
        m_ChildrenWishDropdown.value = 0;
        m_ParentWishDropdown.value = 0;
        if (isActive)
        {
            transform.DOScale(Vector3.one, 0.2f);
        }
        else
        {
            transform.DOScale(Vector3.zero, 0.2f);
        }
        
    }

    private void Update()
    {

    }


    private void __m_BtnOk()
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");

        // A missing key reads as 0 and is treated as level 1, so that case writes "LV1",
        // "WishChild1" and "WishParent1".
        int lv = PlayerPrefs.GetInt("currentLV");
        if(lv==0)
        {
            lv = 1;
        }
        // The star value for this level is always set to 3 here.
        PlayerPrefs.SetInt("LV" + lv, 3);

        // Custom text is saved from the label filled by __SureCustomBtn; otherwise the caption of
        // the selected option is saved.
        if (ChildIsCustom)
        {
            PlayerPrefs.SetString("WishChild" + lv, ChildrenCustom_Label.text);
        }
        else
        {
            //将下拉菜单的选择存储下来
            PlayerPrefs.SetString("WishChild" + lv, m_ChildrenWishDropdown.captionText.text);
        }

        if (ParentIsCustom)
        {
            PlayerPrefs.SetString("WishParent" + lv, ParentCustom_Label.text);
        }
        else
        {
            //将下拉菜单的选择存储下来
            PlayerPrefs.SetString("WishParent" + lv, m_ParentWishDropdown.captionText.text);
        }
        //引发包含心愿井在内的间接与直接的星级改变
        EventCenter.Broadcast(EventsType.InitLvStar, lv);

        // Hidden at once rather than tweened, before the level panel is asked to show.
        transform.localScale = Vector3.zero;
        EventCenter.Broadcast(EventsType.LevelPanel, true);
    }
    private void __CloseBtn()
    {
        EventCenter.Broadcast(EventsType.PlayAudio, "click");
        // Closes without writing anything to PlayerPrefs.
        transform.localScale = Vector3.zero;
        EventCenter.Broadcast(EventsType.LevelPanel, true);
    }

    void SetDropDownDataOption(Dropdown dropdown, Dropdown.OptionData op)
    {
        dropdown.options.Add(op);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<bool>(EventsType.WishWellPanel, __WishWellPanel);
    }
}
