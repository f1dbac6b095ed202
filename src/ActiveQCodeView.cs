/*
 * Activates the app from a QR code that is either scanned by the decode controller or typed into a
 * manual-input panel. Both paths trim the text and pass it to the verify coroutine, which posts it
 * to the activation service. A network error, a "no_data" reply or a "0" reply shows a timed tip
 * and re-arms the scanner through Reset. Any other reply is read as JSON, and the code saves an
 * activation flag and broadcasts a tip panel whose confirm action loads the MainMenu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ActiveQCodeView : MonoBehaviour
{
    public QRCodeDecodeController e_qrController;
    public Text tipText;
    public GameObject scanLineObj;

    public static string sceneName;

    public Transform m_WriteQRcodePanel;
    public GameObject m_ManualInputBtn;
    public GameObject m_CloseBtn;
    public GameObject m_SureBtn;
    public InputField m_InputQRcodeNo; //输入框 输入卡号
    /// <summary>
    /// Handle of the pending hide timer started by ShowTip, kept so a newer tip can cancel it and
    /// not be shrunk early by an older timer.
    /// </summary>
    Coroutine m_DisableTip;


    void Start()
    {
        EventTriggerListener.Get(m_ManualInputBtn).onClick = ClickManualInput;
        EventTriggerListener.Get(m_CloseBtn).onClick = ClickCloseManualInput;
        EventTriggerListener.Get(m_SureBtn).onClick = ClickSureManualInput;

        if (e_qrController != null)
        {
            e_qrController.onQRScanFinished += qrScanFinished;
        }
    }

    //点击手动输入二维码
    void ClickManualInput(GameObject o)
    {
        // The panel is shown and hidden by scaling between zero and one, not by deactivating it.
        m_WriteQRcodePanel.DOScale(Vector3.one, 0.3f);
    }

    //点击关闭手动输入二维码
    void ClickCloseManualInput(GameObject o)
    {
        m_WriteQRcodePanel.DOScale(Vector3.zero, 0.2f);
    }

    //点击确定手动输入二维码
    void ClickSureManualInput(GameObject o)
    {
        // Whitespace-only text passes this check but is trimmed to an empty code before it is
        // sent.
        if (m_InputQRcodeNo.text == null || m_InputQRcodeNo.text == "")
            return;

        StartCoroutine(verify(m_InputQRcodeNo.text.Trim()));
    }

    private void qrScanFinished(string dataText)
    {
        Debug.Log("二维码：" + dataText);

        // A null scan result is dropped without resetting the scanner.
        if (dataText != null)
        {
            StartCoroutine(verify(dataText.Trim()));
            return;
        }
    }

    /// <summary>
    /// Re-arms the controller and shows the scan line again after a failed attempt, undoing the
    /// hide done on success.
    /// </summary>
    public void Reset()
    {
        if (e_qrController != null)
        {
            e_qrController.Reset();
        }
        if (scanLineObj != null)
        {
            scanLineObj.SetActive(true);
        }

    }


    //二维码信息查询
    IEnumerator verify(string str)
    {
        WWWForm aForm = new WWWForm();
        aForm.AddField("table_id", "ar_garbage");
        aForm.AddField("qrCodeNo", str);
        // The path is appended straight to the base, so the base returned by GetServiceIP must end
        // with a slash.
        string url = GetServiceIP() + "QRcodeActive/api/qrcode/GetQRCodeInfo";
        WWW w = new WWW(url, aForm);
        yield return w;
        Debug.Log(w.text);
        // Transport errors are checked first, so the body is only interpreted when the request
        // completed.
        if (w.error != null)
        {
            Reset();
            ShowTip("网络连接失败");
            print(w.error);
        }
        else
        {
            // Exact string replies mark the failure cases, and anything else is treated as a
            // success payload.
            if ("no_data" == w.text)
            {
                //验证失败
                ShowTip("激活失败，二维码无效");
                Reset();
            }
            else if (w.text == "0")
            {
                //使用次数超过允许次数
                ShowTip("激活码使用次数超过使用次数");
                Reset();
            }
            else
            {
                //验证成功
                //保持已激活
                JsonData data = LitJson.JsonMapper.ToObject(w.text);
                Debug.LogError("使用次数"+ data["alreadyUseNumber"] + "总次数"+ data["totalNumber"]);
                // Counts the current activation as used, so with a total of 5 and 2 already used,
                // num is 5 - 2 - 1 = 2.
                int num = int.Parse(data["totalNumber"].ToString()) - int.Parse(data["alreadyUseNumber"].ToString())-1;

                // Judgment.Awake checks this key and skips its activation-state query on later
                // launches.
                PlayerPrefs.SetString("_hadactive", "_active");


                if (scanLineObj != null)
                {
                    scanLineObj.SetActive(false);
                }
                string msg = "激活成功,剩余次数"+ num;
                // The arguments are the confirm callback, no cancel callback, the message, the
                // button label and the title.
                EventCenter.Broadcast<Action, Action, string, string, string>(EventsType.ShowTipPanel,
                    GotoNextScene, null, msg, "确定", "提示");
            }


        }
        w.Dispose();
    }

    void ShowTip(string str)
    {
        tipText.text = str;
        tipText.transform.DOScale(Vector3.one, 0.5f);
        if (m_DisableTip != null)
        {
            StopCoroutine(m_DisableTip);
        }
        // Restarting the timer keeps the tip visible for a full 5 seconds after the latest
        // message.
        m_DisableTip = StartCoroutine(DisableTip());
    }

    IEnumerator DisableTip()
    {
        yield return new WaitForSeconds(5f);
        tipText.transform.DOScale(Vector3.zero, 0.5f);
    }

    //转入主场景
    public void GotoNextScene()
    {
        if (e_qrController != null)
        {
            // Scanning is stopped before the scene switch starts.
            e_qrController.StopWork();
        }
        SceneManager.LoadSceneAsync("MainMenu");
    }

    //获取服务器IP
    public string GetServiceIP()
    {
        //返回服务器IP
        return System.Environment.GetEnvironmentVariable("ARGARBAGE_SERVICE_IP") ?? "https://activation.example:8403/";
    }

}
