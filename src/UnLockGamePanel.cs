/*
 * Time-limit lock. A coroutine counts unlockTime down once a second, and when it reaches zero it
 * scales the panel in with a random multiplication question. Picking the correct one of six
 * shuffled options hides the panel and restarts the count from the saved limit, while a wrong pick
 * brings a new question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UnLockGamePanel : MonoBehaviour
{

    public GameObject[] answer;
    public Text inputAnswer;//玩家输出的答案
    public Transform RightResult;
    public Transform WrongResult;
    public Text question;
    public Button m_UnLockBtn;
    public Button m_CloseBtn;

    public Transform m_UnLockPanel;

    private int rightAnswer;//正确答案

    public static int unlockTime = 999999;
    // Start is called before the first frame update
    void Start()
    {
        m_UnLockBtn.onClick.AddListener(__UnLockBtn);
        m_CloseBtn.onClick.AddListener(__CloseBtn);
        for (int i = 0; i < 6; i++)
        {
            EventTriggerListener.Get(answer[i]).onClick = Answer;
        }

        // The first tick waits one second, so the limit read below is in place before it is
        // checked.
        StartCoroutine(DownTime());

        int timeLimit = PlayerPrefs.GetInt("TimeLimit");
        if (timeLimit == 999999 || timeLimit == 0)
        {
            unlockTime = 999999;
        }
        else
        {
            unlockTime = PlayerPrefs.GetInt("TimeLimit");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Checks before decrementing. Starting from 900, the checks see 900, 899 and so on, and hit 0
    /// on the 901st second. The count then goes negative, so the panel is raised only once until a
    /// right answer resets it. Each call starts the next, giving one tick per second.
    /// </summary>
    IEnumerator DownTime()
    {
        yield return new WaitForSeconds(1f);
        if (unlockTime == 0)
        {
            CreateQuestion();
            transform.DOScale(Vector3.one, 0.2f);
        }
        unlockTime--;
        StartCoroutine(DownTime());
    }

    private void __UnLockBtn()
    {
        m_UnLockPanel.DOScale(Vector3.one, 0.2f);
    }
    private void __CloseBtn()
    {
        m_UnLockPanel.DOScale(Vector3.zero, 0.2f);
    }

    public void CreateQuestion()
    {
        inputAnswer.text = "";
        // Integer Random.Range excludes the maximum, so both factors run from 10 to 19 and the
        // product from 100 to 361.
        int left = UnityEngine.Random.Range(10, 20);
        int right = UnityEngine.Random.Range(10, 20);
        rightAnswer = left * right;
        question.text = left + " X " + right + " = ?";
        List<int> answers = new List<int>();

        // The offset ranges -1..-2, +1..+3, +5..+9, -5..-9 and +10..+11 never overlap, so all six
        // options differ. For example, 12 X 15 = 180 could give 178, 180, 182, 187, 173 and 190.
        answers.Add(rightAnswer - UnityEngine.Random.Range(1, 3));
        answers.Add(rightAnswer);
        answers.Add(rightAnswer + UnityEngine.Random.Range(1, 4));
        answers.Add(rightAnswer + UnityEngine.Random.Range(5, 10));
        answers.Add(rightAnswer - UnityEngine.Random.Range(5, 10));
        answers.Add(rightAnswer + UnityEngine.Random.Range(10, 12));
        // Each button takes a random remaining option, which is then removed, so no value repeats.
        // This needs no more than six buttons.
        for (int i = 0; i < answer.Length; i++)
        {
            int index = UnityEngine.Random.Range(0, answers.Count);
            answer[i].transform.GetChild(0).GetComponent<Text>().text = answers[index].ToString();
            answers.RemoveAt(index);
        }
    }

    void Answer(GameObject go)
    {
        EventCenter.Broadcast<string>(EventsType.PlayAudio, "click");
        inputAnswer.text = go.GetComponentInChildren<Text>().text;
        // The label text is parsed back to an int and compared with the product.
        if (int.Parse(go.GetComponentInChildren<Text>().text) == rightAnswer)
        {
            Debug.LogError("正确");
            RightResult.DOScale(1, 0.2f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                RightResult.DOScale(1, 1f).OnComplete(() =>
                {
                    // After the one-second hold, a correct answer restarts the countdown from the
                    // saved limit and hides the result and the panel instantly.
                    unlockTime = PlayerPrefs.GetInt("TimeLimit");
                    RightResult.DOScale(0, 0);
                    transform.DOScale(0, 0);
                });
            });
        }
        else
        {
            Debug.LogError("错误");
            WrongResult.DOScale(1, 0.2f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
                WrongResult.DOScale(1, 1f).OnComplete(() =>
                {
                    WrongResult.DOScale(0, 0.2f);
                    CreateQuestion();
                });
            });
        }
    }
}
