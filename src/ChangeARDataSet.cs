using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class ChangeARDataSet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OneRubbish()
    {
        // The other set is removed first, so only one of the two rubbish sets is active at a time.
        LoadAndUpDataSet.DeactivateDataset("rubbishFour"); //先关闭之前的数据标记
        LoadAndUpDataSet.LoadDataSet("rubbishONE");         //再打开现在的数据标记
    }

    public void FourRubbish()
    {
        LoadAndUpDataSet.DeactivateDataset("rubbishONE"); //先关闭之前的数据标记
        LoadAndUpDataSet.LoadDataSet("rubbishFour");  
    }

    // Update is called once per frame
    void Update()
    {
        // Releasing Fire1 reapplies continuous autofocus.
        if (Input.GetButtonUp("Fire1"))
        {
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }

    }
}
