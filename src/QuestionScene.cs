/*
 * Runs a ten-question quiz. StarBtn draws ten distinct random questions from the loaded table, and
 * SetQuestion shows them in order, each with a ten-second countdown. Each answer click is checked
 * and then moves on to the next question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExcelParser;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class QuestionScene : MonoBehaviour
{
    public GameObject m_BackBack;
    public GameObject m_AnswerA_Btn;
    public GameObject m_AnswerB_Btn;
    public GameObject m_AnswerC_Btn;
    public GameObject m_AnswerD_Btn;
    //题目
    public Text m_QuestionDesc;
    public Text m_AnswerA;
    public Text m_AnswerB;
    public Text m_AnswerC;
    public Text m_AnswerD;
    public Text m_Time;
    public Image m_DowmTime;
    private int QuestionIndex = 0;

    string RightAnswer = "";//正确答案


    Dictionary<int, QuestionListBean> m_QuestionList = new Dictionary<int, QuestionListBean>();
    /// <summary>
    /// Points the data manager at the exported table path and loads the tables. StarBtn reads
    /// QuestionListMgr, so these tables must be loaded before it runs.
    /// </summary>
    private void Awake()
    {
        DataSetMgr.prePath = ExcelConfig.configDataOutPutPath;
        DataSetMgr.InitDataTab(() =>
        {
        });
    }
    void Start()
    {
        EventTriggerListener.Get(m_BackBack).onClick = __ClickBack;
        EventTriggerListener.Get(m_AnswerA_Btn).onClick = __ClickAnswerA;
        EventTriggerListener.Get(m_AnswerB_Btn).onClick = __ClickAnswerB;
        EventTriggerListener.Get(m_AnswerC_Btn).onClick = __ClickAnswerC;
        EventTriggerListener.Get(m_AnswerD_Btn).onClick = __ClickAnswerD;
    }

    public void StarBtn() {
        QuestionIndex = 0;
        int index = 0;
        m_QuestionList.Clear();
        // Keys run 0 to 9 in pick order. A draw whose question is already held is rejected without
        // advancing index, so the loop repeats until ten different questions are stored.
        while (m_QuestionList.Count < 10)
        {
            int a = Random.Range(0, QuestionListMgr.instance.idDataDic.Count);
            if (m_QuestionList.ContainsValue(QuestionListMgr.instance.GetDataById(a)) == false)
            {
                m_QuestionList.Add(index, QuestionListMgr.instance.GetDataById(a));
                index++;
            }
        }
        SetQuestion();
    }


    // Update is called once per frame
    void Update()
    {

    }

    void SetQuestion() {
        Debug.LogError(m_QuestionList.Count);
        var data = m_QuestionList[QuestionIndex];
        m_Time.text = 10.ToString();
        m_DowmTime.fillAmount = 1;
        // Stopping first ends the previous question's countdown, so only one timer writes to
        // m_Time.
        StopAllCoroutines();
        StartCoroutine(PlayDownTime());
        m_QuestionDesc.text = data.QuestionDesc;
        m_AnswerA.text = data.Answer_A;
        m_AnswerB.text = data.Answer_B;
        m_AnswerC.text = data.Answer_C;
        m_AnswerD.text = data.Answer_D;
        RightAnswer = data.RightAnswer;
        // QuestionIndex now points at the next question, and PlayRusult compares it with the
        // count.
        QuestionIndex++;
    }


    void __ClickBack(GameObject o)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        SceneManager.LoadSceneAsync("MainMenu");
    }
    void __ClickAnswerA(GameObject o) {
        PlayRusult(o.name);
        //匹配 A
    }
    void __ClickAnswerB(GameObject o)
    {
        PlayRusult(o.name);
        //匹配 B
    }
    void __ClickAnswerC(GameObject o)
    {
        PlayRusult(o.name);
        //匹配 C
    }
    void __ClickAnswerD(GameObject o)
    {
        PlayRusult(o.name);
        //匹配 D
    }

    /// <summary>
    /// The clicked object's name is compared with RightAnswer, so each answer button must be named
    /// exactly as the answer column stores it. After the tenth question, QuestionIndex equals the
    /// count and no new question is shown.
    /// </summary>
    void PlayRusult(string ClickName) {
        if (ClickName == RightAnswer){
            Debug.Log("答对了");
        }
        else{
            Debug.Log("答错了");
        }
        if (QuestionIndex < m_QuestionList.Count)
        {
            SetQuestion();
        }
    }


    /// <summary>
    /// After each second it shows the remaining seconds and shrinks the bar. After 3 s the text
    /// reads 7 and fillAmount is 0.7, and it stops at 0.
    /// </summary>
    IEnumerator PlayDownTime()
    {
        for (int i = 9; i >= 0; i--)
        {
            yield return new WaitForSeconds(1f);
            m_Time.text = i.ToString();
            m_DowmTime.fillAmount = i / 10f;
        }
    }
}
