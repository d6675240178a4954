/*
 * Keeps the game's audio players. Awake adds four Unity AudioSources for background, ambient,
 * effects and footsteps, restores their volumes from PlayerPrefs, and creates two FMOD event
 * instances. The volume properties read and write those sources directly, so they only work after
 * Awake has run. Clip-based methods load clips from Resources by the given name. Background and
 * ambient each hold one looping clip and report the previous one, while effects and footsteps play
 * one-shots at a pitch matched to Time.timeScale. The ambient volume is mirrored into the FMOD
 * ambient event.
 */
using UnityEngine;

public class Sound : Singleton<Sound>
{
    private AudioSource m_bgSound, m_effectSound;
    private AudioSource m_moveSound,am_ambintSound;
    private FMOD.Studio.EventInstance musicEvent;
    private FMOD.Studio.EventInstance ambEvent;

    //音频资源目录，为空时不载入任何音频
    private string ResourceDir = "Sound";

    #region 属性

    /// <summary>
    /// 背景音乐大小
    /// </summary>
    public float BgSound
    {
        get { return m_bgSound.volume; }
        set { m_bgSound.volume = value; }
    }

    /// <summary>
    /// 游戏音效音量大小
    /// </summary>
    public float EffectSound
    {
        get { return m_effectSound.volume; }
        set { m_effectSound.volume = value; }
    }

    /// <summary>
    /// 游戏移动步伐大小
    /// </summary>
    public float MoveSound
    {
        get { return m_moveSound.volume; }
        set { m_moveSound.volume = value; }
    }

    /// <summary>
    /// 环境声音
    /// </summary>
    public float AmbintSound
    {
        get { return am_ambintSound.volume; }
        set {
            // Writes both the AudioSource and the FMOD event so the two ambient outputs stay at
            // one level; nothing is saved to PlayerPrefs here.
            am_ambintSound.volume = value;
            ambEvent.setVolume(value);
        }
    }
    #endregion

    #region 事件
    /// <summary>
    /// 载入场景
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Each AddComponent gives a separate AudioSource on this object, so the channels play and
        // change volume independently.
        m_bgSound = gameObject.AddComponent<AudioSource>();

        m_bgSound.playOnAwake = false;
        m_bgSound.loop = true;
        // With no saved value, the volume defaults to 1.0, which is full.
        m_bgSound.volume = PlayerPrefs.GetFloat("bgvolume", 1.0f);

        am_ambintSound = gameObject.AddComponent<AudioSource>();

        am_ambintSound.playOnAwake = false;
        am_ambintSound.loop = true;
        am_ambintSound.volume = PlayerPrefs.GetFloat("amvolume", 1.0f);

        m_effectSound = gameObject.AddComponent<AudioSource>();
        m_effectSound.volume = PlayerPrefs.GetFloat("effectvolume", 1.0f);

        m_moveSound = gameObject.AddComponent<AudioSource>();
        // Footsteps share the "effectvolume" key with effects, so both start at the same saved
        // level.
        m_moveSound.volume = PlayerPrefs.GetFloat("effectvolume", 1.0f);

        musicEvent = FMODUnity.RuntimeManager.CreateInstance("event:/music/bgm");
        ambEvent = FMODUnity.RuntimeManager.CreateInstance("event:/ambient/amb");

        // The FMOD ambient event starts at the same volume as the ambient AudioSource.
        ambEvent.setVolume(am_ambintSound.volume);
    }


    #endregion

    #region 方法

    public void FmodPlayBg(int param)
    {
    }

    public void FmodPlayAmb(int param)
    {
        // Sets the parameter at index 0, then stops immediately and starts again, so the event
        // replays from the start with the new value even if it was already playing.
        ambEvent.setParameterValueByIndex(0, param);
        ambEvent.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        ambEvent.start();
    }

    public void FmodPlayStopAmb()
    {
        ambEvent.stop();
    }

    public void FmodPlayEffect(string eventpath)
    {
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName">文件名</param>
    public void PlayMusic(string audioName)
    {
        // Despite its name, this plays a one-shot on the effect channel. A missing clip is
        // silently ignored.
        string ResourcePath = string.IsNullOrEmpty(ResourceDir) ? string.Empty : audioName;
        AudioClip _as = Resources.Load(ResourcePath, typeof(AudioClip)) as AudioClip;
 
        if (_as != null)
        {
            // The pitch follows game speed; for example, a timeScale of 0.5 plays at half pitch.
            m_effectSound.pitch = Time.timeScale;
            m_effectSound.PlayOneShot(_as); 
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioName">文件名</param>
    public string PlayBgMusic(string audioName)
    {
        // Returns the previous clip name, or empty if none. Requesting "town" while "town" plays
        // returns "town" without restarting. Requesting "battle" loads it and still returns
        // "town". If the load fails, the old clip keeps playing.
        string m_lastmusicname = m_bgSound.clip == null ? string.Empty : m_bgSound.clip.name;

        if (m_lastmusicname != audioName)
        {

            string ResourcePath = string.IsNullOrEmpty(ResourceDir) ? string.Empty : audioName;

            AudioClip _as = Resources.Load(ResourcePath, typeof(AudioClip)) as AudioClip;

            if (_as != null)
            {
                m_bgSound.clip = _as;
                
                m_bgSound.Play();
            }

        }
        return m_lastmusicname;
    }


    /// <summary>
    /// 播放环境音乐
    /// </summary>
    /// <param name="audioName">文件名</param>
    public string PlayAmbintMusic(string audioName)
    {
        // Same flow as PlayBgMusic, on the ambient source.
        string m_lastmusicname = am_ambintSound.clip == null ? string.Empty : am_ambintSound.clip.name;

        if (m_lastmusicname != audioName)
        {

            string ResourcePath = string.IsNullOrEmpty(ResourceDir) ? string.Empty : audioName;

            AudioClip _as = Resources.Load(ResourcePath, typeof(AudioClip)) as AudioClip;

            if (_as != null)
            {
                am_ambintSound.clip = _as;

                am_ambintSound.Play();
            }

        }
        return m_lastmusicname;
    }


    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioName">文件名</param>
    public string PlayBg(string audioName)
    {
        return string.Empty;
    }


    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void StopBg()
    {
        m_bgSound.Stop();
        // Clearing the clip makes the next PlayBgMusic with the same name reload and restart
        // instead of being skipped by the name comparison.
        m_bgSound.clip = null;
    }

    /// <summary>
    /// 停止播放环境音乐
    /// </summary>
    public void StopAm()
    {
        am_ambintSound.Stop();
        // Clearing the clip lets PlayAmbintMusic restart the same name later.
        am_ambintSound.clip = null;
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName">文件名</param>
    public void PlayEffect(string audioName)
    {
    }

    /// <summary>
    /// 给船员发号司令
    /// </summary>
    /// <param name="audioName"></param>
    public void PlayAloneEffect(string audioName)
    {
    }

    public void PlayerMove(string audioName)
    {
        string ResourcePath = string.IsNullOrEmpty(ResourceDir) ? string.Empty : audioName;
        // A new step is dropped while the footstep source reports it is still playing.
        if (m_moveSound.isPlaying)
            return;
        AudioClip _as = Resources.Load(ResourcePath, typeof(AudioClip)) as AudioClip;

        m_moveSound.pitch = Time.timeScale;
        m_moveSound.PlayOneShot(_as);
    }

    /// <summary>
    /// 停止播放音效
    /// </summary>
    public void StopEffect()
    {
        // Only the effect source stops; background, ambient and footstep sources continue.
        m_effectSound.Stop();
    }
    #endregion
}
