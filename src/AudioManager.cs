using UnityEngine;

/// <summary>
/// Plays the background music and the sounds ("click", "right", "wrong", from Resources/Audio). It
/// lives on the splash scene's audio object and is kept across scenes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource m_BGMusic;  //背景音乐
    public AudioSource m_Sound;    //音效

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        EventCenter.AddListener<string>(EventsType.PlayAudio, __PlayAudio);
        EventCenter.AddListener<bool>(EventsType.BGMusicSetting, __BGMusicSetting);
    }

    void Start()
    {
        // Saved as "open" or "stop" by the main menu's music toggle.
        __BGMusicSetting(PlayerPrefs.GetString("bgMusicSetting") != "stop");
    }

    void __PlayAudio(string audioName)
    {
        m_Sound.clip = Resources.Load<AudioClip>("Audio/" + audioName);
        m_Sound.Play();
    }

    void __BGMusicSetting(bool isOn)
    {
        if (isOn)
        {
            m_BGMusic.Play();
        }
        else
        {
            m_BGMusic.Stop();
        }
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<string>(EventsType.PlayAudio, __PlayAudio);
        EventCenter.RemoveListener<bool>(EventsType.BGMusicSetting, __BGMusicSetting);
    }
}
