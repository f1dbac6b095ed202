/*
 * Splash screen: it loads the data tables, keeps the audio object off for five seconds, then picks
 * the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class StarScene : MonoBehaviour
{
    public GameObject m_AllAudioSource;
    private void Awake()
    {
    }
    void Start()
    {
        DataSetMgr.prePath = ExcelConfig.configDataOutPutPath;
        DataSetMgr.InitDataTab(() =>
        {
        });

        m_AllAudioSource.SetActive(false);
        StartCoroutine(GotoOtherScene());
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator GotoOtherScene()
    {
        yield return new WaitForSeconds(5f);
        m_AllAudioSource.SetActive(true);
        // A stored _hadactive key goes straight to the menu. Otherwise Judgment decides: a network
        // error goes to wwwError, isOnORoff true goes to the QR activation scene, and anything
        // else goes to the menu.
        if (PlayerPrefs.HasKey("_hadactive"))
        {
            //enter app
            SceneManager.LoadSceneAsync("MainMenu");
        }
        else
        {
            if (Judgment.Instaces.WWWError)
            {
                SceneManager.LoadSceneAsync("wwwError");
            }
            else if (Judgment.Instaces.isOnORoff) {
                SceneManager.LoadSceneAsync("QRAcitveScene");
            }
            else
            {
                SceneManager.LoadSceneAsync("MainMenu");
            }

        }

    }
}
