/*
 * Keeps a static reference to the most recently awakened instance. When no activation flag is
 * stored, it asks the service whether activation is switched on for the project. The reply sets
 * isOnORoff to false only on an exact "off", and any other successful reply sets it to true. A
 * failed request sets WWWError and leaves the switch at its current value, which starts as true.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Judgment : MonoBehaviour
{
    [HideInInspector]
    public bool WWWError;

    private static Judgment _Instances;
    public static Judgment Instaces
    {
        get { return _Instances; }
    }

    [HideInInspector]
    public bool isOnORoff = true;

    private Judgment() { ; }

	// Use this for initialization
	void Awake ()
    {
        // The instance is assigned before the flag check, so Instaces is set even when the query
        // is skipped.
        _Instances = this;
        if (!PlayerPrefs.HasKey("_hadactive"))
        {
            StartCoroutine(ScanIsTrue());
        }
	}

    //验证激活开关
    IEnumerator ScanIsTrue()
    {
        Debug.LogError("eeeee");
        // Cleared before the request so that WWWError reflects only this attempt.
        WWWError = false;
        WWWForm aForm = new WWWForm();
        aForm.AddField("project_id", "ar_garbage");
        string url = GetServiceIP() + "QRcodeActive/api/qrcode/queryActivatedState";
        Debug.Log(url);
        WWW w = new WWW(url, aForm);
        yield return w;
        if (w.error != null)
        {
            WWWError = true;
            Debug.LogError(w.error);
        }
        else
        {
            WWWError = false;
            // The comparison is exact and case-sensitive.
            if (w.text == "off")
            {
                isOnORoff = false;
            }
            else
            {
                Debug.Log("没有激活数据");
                isOnORoff = true;
            }
        }
    }
	// Update is called once per frame
	void Update ()
    {
		
	}

    ///获取服务器IP
    public string GetServiceIP()
    {
        //返回服务器IP
        return System.Environment.GetEnvironmentVariable("ARGARBAGE_SERVICE_IP") ?? "https://activation.example:8403/";
    }
}
