using UnityEngine;
using UnityEngine.EventSystems;
using Vuforia;

public class SetAutoFocus : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
    }

    // Update is called once per frame
    void Update()
    {
        // Taps on UI elements are ignored, so button presses do not refocus.
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch in its Began phase refocuses, once per tap.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                }
            }
        }
    }
}
