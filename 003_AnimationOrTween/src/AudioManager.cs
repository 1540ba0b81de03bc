/*
 * A single shared audio service: Init creates a background-music AudioSource that survives scene
 * loads, and static methods play clips loaded through ResourceMgr by resource ID. Volume and
 * on/off settings live in PlayerPrefs. Each property getter rereads PlayerPrefs, and each setter
 * writes only when the value changes. The 2D overloads all end in the general PlaySound, which
 * sets up a caller-supplied source. The 3D overload instead builds a short-lived source under a
 * transform. Call Init before PlayMusic or before changing MusicEnabled, because both use
 * BackGroundMusic, which Init assigns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioManager 
{
    /// <summary>
    /// 音乐源
    /// </summary>
    public static AudioSource BackGroundMusic; 
    //音效值
    public static List<AudioSource> MusicEffectList = new List<AudioSource>(); 
    private static float mSoundVolume = 1f;                                      //音效
    private static bool mSoundEnabled = true;
    private static float mMusicVolume = 1f;                                     //音量
    private static bool mMusicEnabled = true;
    /// <summary>
    /// Instance creates this lazily on first access. Every other member is static, so the instance
    /// is only needed to reach Init.
    /// </summary>
    private static AudioManager m_self;
    public static AudioManager Instance
    {
            get
            {
                if (m_self == null)
                {
                    m_self = new AudioManager();
                }
                return m_self;
            }
    }
    public void Init()
    {
        // Asset 20016 is loaded as a prefab and instantiated; its AudioSource becomes
        // BackGroundMusic, and DontDestroyOnLoad keeps the object alive across scene changes.
        GameObject obj =ResourceMgr.LoadAsset(20016, typeof(GameObject), true) as GameObject;

        GameObject gameObj = GameObject.Instantiate(obj) as GameObject;
        BackGroundMusic = gameObj.GetComponent<AudioSource>();

        GameObject.DontDestroyOnLoad(gameObj);

        // These writes go through the setters, so every Init call replaces whatever volumes an
        // earlier session stored in PlayerPrefs with 0.5 and 1.
        MusicVolume = 0.5f;                                 //设置"背景音乐"音量
        SoundVolume = 1f;                                   //设置"音效"音量
    }

    #region
    /// <summary>
    /// 声音音量
    /// </summary>
    public static float SoundVolume
    {
        get
        {
            // The getter reads the stored value every time, defaulting to 1 when the key is
            // missing; the field is only the cache the setter compares against.
            mSoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
            return mSoundVolume;
        }
        set
        {
            // A write happens only when the value differs from the cached field, so assigning the
            // current value touches neither the field nor PlayerPrefs.
            if (mSoundVolume != value)
            {
                mSoundVolume = value;
                PlayerPrefs.SetFloat("SoundVolume", value);
            }
        }
    }

    /// <summary>
    /// 声音是否开启
    /// </summary>
    public static bool SoundEnabled
    {
        get
        {
            mSoundEnabled = PlayerPrefs.GetInt("SoundEnabled", 1) == 1;
            return mSoundEnabled;
        }
        set
        {
            if (mSoundEnabled != value)
            {
                mSoundEnabled = value;
                PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// 音乐音量
    /// </summary>
    public static float MusicVolume
    {
        get
        {
            mMusicVolume =PlayerPrefs.GetFloat("MusicVolume", 1f);
            return mMusicVolume;
        }
        set
        {
            if (mMusicVolume != value)
            {
                mMusicVolume = value;               
                PlayerPrefs.SetFloat("MusicVolume", value);
            }
        }
    }


    /// <summary>
    /// 音乐是否开启
    /// </summary>
    public static bool MusicEnabled                                             
    {
        get
        {
            mMusicEnabled = (PlayerPrefs.GetInt("MusicEnabled", 1) == 1);
            return mMusicEnabled;
        }
        set
        {
            if (mMusicEnabled != value)
            {
                mMusicEnabled = value;                
                PlayerPrefs.SetInt("MusicEnabled", value ? 1 : 0);     
                // Changing the flag also drives BackGroundMusic directly: true resumes or starts
                // it, false pauses it, so the clip position is kept between toggles.
                if (mMusicEnabled)
                {
                       BackGroundMusic.Play();
                }
                else
                {
                    BackGroundMusic.Pause();
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 播放背景音乐(2D)
    /// </summary> 
    /// <param name="ae">音乐资源表ID</param>
    /// <param name="loop">是否循环</param>
    /// <returns>音频源</returns>
    public static AudioSource PlayMusic(AudioEnum ae, bool loop = true)
    {
        // MusicEnabled is passed as isPlay, so with music off the clip is still loaded and
        // configured but left stopped; a later MusicEnabled = true then starts it through Play.
        return PlaySound(BackGroundMusic, (int)ae, 0, MusicVolume, loop, 1f, MusicEnabled);
    }

    /// <summary>
    /// 播放音效(2D)
    /// </summary>
    /// <param name="source">音频源</param>
    /// <param name="ae">音效资源表ID</param>
    /// <param name="loop">是否循环</param>
    /// <returns>音频源</returns>
    public static AudioSource PlaySound(AudioSource source, AudioEnum ae, bool loop = false)
    {
        return PlaySound(source, (int)ae, 0, SoundVolume, loop, 1f, SoundEnabled);
    }

    /// <summary>
    /// 播放声音(2D)
    /// </summary>
    /// <param name="source">音频源</param>
    /// <param name="resourceID">资源表ID</param>
    /// <param name="delay">延时</param>
    /// <param name="volume">音量</param>
    /// <param name="loop">是否循环</param>
    /// <param name="pitch">音调</param>
    /// <param name="isPlay">是否播放</param>
    /// <returns>音频源</returns>
    public static AudioSource PlaySound(AudioSource source,int resourceID, float delay = 0, float volume = 1f, bool loop = false, float pitch = 1f,bool isPlay=true)
    {
        UnityEngine.Object go = ResourceMgr.LoadAsset(resourceID, RegularResType.Sound, false, true);
        AudioClip clip = null;
        if (go != null)
            clip = go as AudioClip;

        // Nothing is configured and null is returned unless there is a source and a clip and the
        // volume exceeds 0.01; for example, a stored volume of 0 yields null.
        if (source != null&&clip!=null&&volume>0.01f)
        {
            source.clip = clip;
            source.loop = loop;
            source.volume = volume;
            source.pitch = pitch;
            // Stopping first means a source that is already playing restarts from the beginning
            // with the new clip instead of carrying on.
            source.Stop();
            source.playOnAwake = false;

            // With isPlay false the source keeps the new clip and settings but stays stopped, and
            // the caller still receives it.
            if (!isPlay)
                return source;

            if (delay > 0)                                                   //延时开始播放
            {
                source.PlayDelayed(delay);
            }
            else
            {
                // An inactive or disabled source is not started here but is still returned,
                // configured, to the caller.
                if (source.isActiveAndEnabled)
                {
                    source.Play();
                }
            }
            return source;
        }

        return null;
    }

    /// <summary>
    /// 播放SE(3D)
    /// </summary>
    /// <param name="ae"></param>
    /// <param name="transform"></param>
    /// <param name="volume"></param>
    /// <returns></returns>
    public static AudioSource PlaySound(AudioEnum ae, Transform transform, float volume = 1)
    {
        if (!SoundEnabled)
        {
            return null;
        }

        // The caller's volume is scaled by the stored sound volume; for example, 0.5 × 0.8 gives
        // 0.4, while 0.02 × 0.4 gives 0.008, which falls below the 0.01 cutoff and plays nothing.
        volume *= SoundVolume;
        UnityEngine.Object go = ResourceMgr.LoadAsset((int)ae, RegularResType.Sound, false, true);
        AudioClip clip = null;
        if (go != null)
            clip = go as AudioClip;

        if (clip!=null&&volume > 0.01f)
        {
            // A new object per call carries the source; it is placed at the transform's position
            // and then parented, so it follows the transform while the clip plays.
            GameObject tmpGo = new GameObject("Audio: " + (int)ae);
            tmpGo.transform.position = transform.position;
            tmpGo.transform.parent = transform;

            AudioSource source = tmpGo.AddComponent<AudioSource>();

            source.clip = clip;
            source.volume = volume;
            source.pitch = 1.0f;
            source.Play();
            
            // The object is destroyed once the clip's length in seconds has passed, so the
            // returned source is only usable until then.
            GameObject.Destroy(tmpGo, clip.length);

            return source;
        }
        return null;
    }
}
