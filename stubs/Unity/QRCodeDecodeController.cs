// Stand-in for the camera QR scanner plug-in's QRCodeDecodeController. The host is the camera: it
// hands the controller each code read (the player's `qr TEXT` command).
using UnityEngine;

public class QRCodeDecodeController : MonoBehaviour
{
    public delegate void QRScanFinished(string str);
    public event QRScanFinished onQRScanFinished;
    bool stopped;

    public void Reset() { stopped = false; }
    public void StopWork() { stopped = true; }

    /// <summary>Host side: the camera read a code; raised unless the scanner was stopped.</summary>
    public void Read(string text) { if (!stopped) onQRScanFinished?.Invoke(text); }
}
